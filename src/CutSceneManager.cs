using UnityEngine;
using System.Collections;

using System;


public class CutSceneManager : MonoBehaviour
{
	public int movieIdEnd = 1; //ver extras
	public float backgroundMovie_x, backgroundMovie_y;
	public bool showAllDebug=true;//para ver no la camiseta
	public AudioSource audio;
	public TextAsset[] XMLCutScene; // deserealizablease

	private Transform player;
	private Transform camera;
	private MusicManager musicManager;
	private SoundController soundController;
	private GameManager gameManager;
	public PlayerController playerController;
	private PlayerAnimation playerAnimation;
	private CameraController cameraController;
	private CheckPointManager checkPointManager;
	private CutScene[] _cutScene;
	//estado del CutScene
	private CutScenePlaying[] _csp;
	private bool _playingStatic;
	private int _cutScenePlayingId;
	//State-------------------
	private GameManager.State _oldState;
	private bool _endStatic;
	private int _playState; // state a mostrar
	//State-------------------

	private static CutSceneManager _instance;


	//extras----------------------------------------------
	//movie
	public Texture2D movieBackground;
	public MovieTexture[] movieTexture;
	private bool _moviePlay;
	private MovieTexture _currentMovieTexture;
	private int _movieId;
	private GUIStyle _backgroundStyle;
	private Texture2D _dummyTex;
	//deserealize
	int _deserializeid; //deserealizable
	//objetos en partida
	public NpcLipsync[] npc;
	public Material[] materials;
	public ParticlePrefab[] particles;
	private int _particles_indexPlaying;//particle
	public GameObject[] gamePlayObject;
	public GameObject[] prefab;//son prefabs que se instancian

	public static CutSceneManager GetInstance()
	{
		return _instance;
	}
	
	void Awake ()
	{
		_moviePlay = false;
		_instance = this;
		_playState=-1;
		_endStatic = false;
		_playingStatic = false;
		_csp = new CutScenePlaying[0];
		_cutScenePlayingId = 0;
		_particles_indexPlaying = -1;
		int cutSceneLength = XMLCutScene.Length;
		_cutScene = new CutScene[cutSceneLength];	
	}

	void Start ()
	{
		//deserializo xml
		_deserializeid = 0;
		StartCoroutine(DeserializeCoroutine());
	

		_dummyTex= new Texture2D(1,1);
		_dummyTex.SetPixel(0,0, Color.clear);
		_dummyTex.Apply();
		_backgroundStyle = new GUIStyle();
		_backgroundStyle.normal.background=movieBackground;

		gameManager=GameManager.GetInstance();
		player=gameManager.playerTransform;
		camera=gameManager.cameraTransform;
		playerController=gameManager.playerController;
		playerAnimation=gameManager.playerAnimation;
		cameraController = gameManager.cameraController;
		soundController=GetComponent(typeof(SoundController)) as SoundController;
		musicManager=MusicManager.GetInstance();
		checkPointManager=CheckPointManager.GetInstance();
		
	
	}

	IEnumerator DeserializeCoroutine()
	{
		yield return new WaitForEndOfFrame();
		while(_deserializeid<XMLCutScene.Length)
		{
			_cutScene[_deserializeid]=XMLOADER.DeserializeObject(XMLCutScene[_deserializeid].text,typeof(CutScene)) as CutScene;
			_deserializeid++;
			yield return new WaitForEndOfFrame();
		}
	}
	
	/**
	 * Busca el ide de un cutScene por su nombre, es reribidro con -1 si no existe
	 */
	int GetIdByName(string cutSceneName)
	{
		int pos = 0;
		bool found = false;
		while( !found && pos < _cutScene.Length)
		{
			if(_cutScene[pos].name == cutSceneName)
			{
				found = true;
			}
			else
			{
				pos++;
			}
		}
		if(found)
		{
			return pos;
		}
		else
		{
			return -1;
		}
	
	}
	
	
	/**
	 * Reproduce la cut con el nombre :D
	 * el spectador espectador seran informado cuando termine la cutscene de forma individual
	 */
	public bool Play(string cutSceneName, ICutOnComplete cutSpectator)
	{
		int cutSceneId = GetIdByName(cutSceneName);
		
		if(cutSceneId == -1)
		{
			_playState =-1;
			Debug.LogError("!!! CutSceneManager:: La CutScene #"+cutSceneName+"# no esta en cutSceneManager y no se está grabando. Si se está grabando comprueba CUT.INIT, CUT.SAVE y que esta activo la casilla 'Activar Grabación' en CutCreator. Si no se está grabando comprueba que el xml esta asignado a CutSceneManager.");
			return false;
		}else
		{
			int redim = _csp.Length;
			//redimensiono array de CutScenePlaying
			CutScenePlaying[] cspAux = new CutScenePlaying[redim+1];
			_csp.CopyTo(cspAux,0);
			cspAux[redim] = new CutScenePlaying();
			_csp =cspAux;
			
			
			
			//creo la nueva CutScene a añadir
			
			_csp[redim].cutSpectator=cutSpectator;
			
			//Referencia del nombre
			_csp[redim].cutSceneName=cutSceneName;
			
			_csp[redim].cutSceneId=cutSceneId;
			
			//id de la cutScene a reproducir
			
			//si _playState=-1 se reproduce la primera cutScene
			if(_playState ==-1)
			{
				_csp[redim].cutStateId=_cutScene[cutSceneId].currentState;
			}else
			{
				_csp[redim].cutStateId=_playState;;
			}
			//se resetea state 
			_playState =-1;
			
			//CutState indica la cutState concreta a mostrar
			_csp[redim].cutState=_cutScene[cutSceneId].state[_csp[redim].cutStateId];
			if(_csp[redim].cutState==null)
			{
				Debug.LogError("!!! CutSceneManager::"+cutSceneName+" no tiene estado "+_csp[redim].cutSceneId);
				System.Array.Resize(ref _csp, redim);
				return false;
			}
			if(_csp[redim].cutState.type==CutState.Type.STATIC)
			{
				_playingStatic=true;
				
				//---------
				//guardo estado para devolverlo cuando acabe la cutscene statica
				_oldState=gameManager.state;
				gameManager.state=GameManager.State.CUTSCENE;
				//end-------
				
				//estetica para computar no aptos
				gameManager.mainMenu.visible=false;
				gameManager.guiInterfaz.visible=false;
				gameManager.cameraGUI.enabled=false;
			}
			return true;
		}
	}

	
	/**
	 * 
	 * No avisa de cuando termina la cut
	 */

	public bool Play(string cutSceneName)
	{
		return Play(cutSceneName, null);
	}
	/**
	 * Estado a mostrar de la siguiente cut que se reproducira
	 */
	public bool Play(string cutSceneName, int playState)
	{
		_playState = playState;
		return Play(cutSceneName, null);
	}

	/**
	 * reproducir un estado concreto de la cut
	 */
	public bool Play(string cutSceneName, int playState, ICutOnComplete cutSpectator)
	{
		_playState = playState;
		return Play(cutSceneName,cutSpectator);
	}

	/**
	 * Comprueba si hay algun CutScene static reproduciendose.
	 */
	public bool isStaticPlaying()
	{
		for(int i=0;i<_csp.Length;i++)
		{
			if(_csp[i].cutState.type==CutState.Type.STATIC)
			{
				return true;
			}
		}
		return false;
	}
	
	// Update is called once per frame
	protected void Update ()
	{
		int cutScenePlayingLength = _csp.Length;
		//no se esta reproduciendo nada
		if(cutScenePlayingLength <=0)
		{
			return;
		}

		//_cutScenePlayingId se actualiza en la siguiente cutscene a reproducir
		_cutScenePlayingId++;
		if( _cutScenePlayingId < 0 || _cutScenePlayingId >= cutScenePlayingLength)
		{
			_cutScenePlayingId=0;
		}
		//actualiza la cut concreta a reproduccir
		CutScenePlaying cp = _csp[_cutScenePlayingId];
		
		//el objeto esta muerto...
		if(cp.cutSceneId == -1)
		{
			return;
		}
		

		//_endStatic es true no si acaba la cut sino si quiere acabar y se le ha dado a cancelar
		if(_endStatic == true && cp.cutState.type==CutState.Type.STATIC)
		{
			if(cp.cancelable == true)
			{
				_endStatic=false;
				cp.cutStateId=cp.cancelable_state;
				cp.nextStateToPlay=-1;
				cp.idAccion=0;
				cp.endWaitTime=0;
				cp.dialogo=false;
				cp.cutGame=false;
				cp.cutState=_cutScene[cp.cutSceneId].state[cp.cutStateId];
			}else
			{
				_endStatic =false;
				//podeoms emitir aviso
			}
		}

		
		//si esta mostrando un dialago no hago nada //es asincrono
		if(cp.dialogo == true)
		{		
			return;
		}
		
		//si esta haciendo un cut game no hago nada //es asincrono
		if(cp.cutGame == true)
		{	
			if(cp.cutGameObjet.isEnd() == true)
			{
				cp.cutGame=false;
			}
			return;
		}
		
		
		if(cp.idAccion >= cp.cutState.accion.Length)
		{
			//si la cutscene tiene state siguiente en la cut
			if(cp.nextStateToPlay != -1)
			{
				//update de cp
				cp.cutStateId=cp.nextStateToPlay;
				cp.nextStateToPlay=-1;
				cp.idAccion=0;
				cp.endWaitTime=0;
				cp.dialogo=false;
				cp.cutGame=false;
				cp.cutState=_cutScene[cp.cutSceneId].state[cp.cutStateId];
			}else
			{
				End();
			}
			return;
		}
		
		//creo una copia de la accion en curso
		IAccion accion = cp.cutState.accion[cp.idAccion];
		
		
		switch(accion.ToString())
		{
		case "Accion_OBJECTSTATE":{
				string name=(accion as Accion_OBJECTSTATE).objName;
				ObjectController.State state=(accion as Accion_OBJECTSTATE).state;
				GameObject go = GetGamePlayObject(name);
				ObjectController oc=go.GetComponent(typeof(ObjectController)) as ObjectController;
				oc.state=state;
			}					
			break;			
			
		case "Accion_POTIONADD":{
				playerController.PotionADD();
			}break;
		case "Accion_CHECKPOINT":{
				int idCheckPoint=(accion as Accion_CHECKPOINT).idCheckPoint;
				bool visible=(accion as Accion_CHECKPOINT).visible;
				checkPointManager.GetCheckPoint(idCheckPoint).visible=visible;
			}break;
		case "Accion_CANCELABLE":{
				if(cp.cutState.type!=CutState.Type.STATIC)
				{
					Debug.LogError("CutSceneManager::si no es static no es cancelable "+cp.cutSceneName);
				}
				cp.cancelable=((accion as Accion_CANCELABLE).cancelable);
				cp.cancelable_state=((accion as Accion_CANCELABLE).state);
			}break;
		case "Accion_ALERT":{
				Cut.CUTALERT cutAlert = (accion as Accion_ALERT).cutAlert;
				string title = (accion as Accion_ALERT).title;
				string msg =  (accion as Accion_ALERT).msg;
				int points =  (accion as Accion_ALERT).points;
				
				if(cutAlert == Cut.CUTALERT.WINDOW)
				{
					gameManager.Alert(title,msg);
				}
			}break;
			////////////			PLAYER
		case "Accion_PLAYERANIM":{
				 string animation = (accion as Accion_PLAYERANIM).animation;
				 float blending = (accion as Accion_PLAYERANIM).blending;
				 playerAnimation.Animate(animation, blending); 
			}break;
		case "Accion_PLAYERPOS":{
				 Vector3 position = (accion as Accion_PLAYERPOS).position;
				 Quaternion rotation = (accion as Accion_PLAYERPOS).rotation;
				 player.position=position;
				 player.rotation=rotation;
			}break;
		case "Accion_PLAYERMOV":{
				Vector3 position=(accion as Accion_PLAYERMOV).position;
				Quaternion rotation=(accion as Accion_PLAYERMOV).rotation;
				string animation=(accion as Accion_PLAYERMOV).animation;
				float time_move=(accion as Accion_PLAYERMOV).time_move;
				float speed_rotation=(accion as Accion_PLAYERMOV).speed_rotation;
				 playerController.MoveTo(position, rotation, time_move, speed_rotation);
				
				playerAnimation.Animate(animation,0.2f);
			}break;
		case "Accion_PLAYERROT":{
				(accion as Accion_PLAYERROT).Run(this);
			}break;
		case "Accion_PLAYERLKA":{
			(accion as Accion_PLAYERLKA).Run(this);
			}break;
		case "Accion_PLAYERROTATETO":{
				Vector3 target=(accion as Accion_PLAYERROTATETO).target;
				target.y=player.transform.position.y;
				playerController.transform.LookAt(target, Vector3.up);
			}break;
		///////////////////////////////Camera
		case "Accion_CAMERAANIM":{
				string name=(accion as Accion_CAMERAANIM).name;
				string animation=(accion as Accion_CAMERAANIM).animation;
				bool enabled=(accion as Accion_CAMERAANIM).enabled;
				
				if(enabled == true)
				{
					GameObject camAnim = GetGamePlayObject(name);
					if(camAnim != null)
					{
						if(animation!=null)
						{
							camAnim.animation.CrossFade(animation,0.2f);
						}
						cameraController.CamAnim(camAnim.transform);
					}else
					{
						Debug.LogError("Accion_CAMERAANIM "+name+" "+animation+" "+enabled);
					}
				}else
				{
					cameraController.CamAnim();
				}
			}break;
		case "Accion_CAMERAPOS":{
				Vector3 position = (accion as Accion_CAMERAPOS).position;
				Quaternion rotation = (accion as Accion_CAMERAPOS).rotation;
				 camera.position=position;
				 camera.rotation=rotation;
			}break;
		case "Accion_CAMERAMOV":{
				Vector3 position=(accion as Accion_CAMERAMOV).position;
				Quaternion rotation=(accion as Accion_CAMERAMOV).rotation;
				float time_move=(accion as Accion_CAMERAMOV).time_move;
				float time_rotation=(accion as Accion_CAMERAMOV).time_rotation;
				cameraController.MoveTo(position, rotation, time_move, time_rotation);
			}break;
		case "Accion_WAIT":{
				float time = (accion as Accion_WAIT).time;
				if(cp.endWaitTime == 0)
				{
					cp.endWaitTime= Time.time+time;
					return;
				}else
				{
					//si no ha acabado salgo de update
					if(cp.endWaitTime > Time.time)
					{
						return;
					}
					else
					{
						cp.endWaitTime=0;
					}
				}				
			}break;
		case "Accion_CAMERAFADEOUT":{
				float time= (accion as Accion_CAMERAFADEOUT).time;
				gameManager.cameraFade.FadeOut(time);
			}break;		
		case "Accion_CAMERAFADEIN":{
				float time= (accion as Accion_CAMERAFADEIN).time;
				gameManager.cameraFade.FadeIn(time);
				
			
			}break;	
			///////////////////////NPC
		case "Accion_NPCTALK":{
					string npcName = (accion as Accion_NPCTALK).npcName;
					int indexTalk = (accion as Accion_NPCTALK).indexTalk;
					float blending = (accion as Accion_NPCTALK).blending;
					string animationName = (accion as Accion_NPCTALK).animationName;
					GetNpcController(npcName).Talk(indexTalk,animationName,blending);
			}break;
		case "Accion_NPCANIM":{
					string npcName = (accion as Accion_NPCANIM).npcName;
					string animation = (accion as Accion_NPCANIM).animation;
					float blending = (accion as Accion_NPCANIM).blending;

					GetNpcController(npcName).animation.CrossFade(animation,blending);
				}break;
		
		case "Accion_NPCANIMSAMPLE":{
					string npcName = (accion as Accion_NPCANIMSAMPLE).npcName;
					string animation = (accion as Accion_NPCANIMSAMPLE).animation;
					float time = (accion as Accion_NPCANIMSAMPLE).time;
						
					NpcLipsync npc =	GetNpcController(npcName);
					npc.EndTalk();
					Animation anim = npc.animation;

					if((accion as Accion_NPCANIMSAMPLE).end == true)
					{
						anim[animation].time=anim[animation].length;
					}else
					{
						anim[animation].time=time;
					}
					anim[animation].enabled=true;
					anim.Sample();
					anim[animation].enabled=false;
				}break;
		case "Accion_NPCPOS":{
					string npcName = (accion as Accion_NPCPOS).npcName;
					Vector3 position= (accion as Accion_NPCPOS).position;
					Quaternion rotation= (accion as Accion_NPCPOS).rotation;
					NpcLipsync npcController =	GetNpcController(npcName);
					npcController.SetPosition(position, rotation);
			}break;
		case "Accion_NPCMOV":{
				string npcName= (accion as Accion_NPCMOV).npcName;
				Vector3 position=(accion as Accion_NPCMOV).position;
				string animation=(accion as Accion_NPCMOV).animation;
				float time_move=(accion as Accion_NPCMOV).time_move;
				float speed_rotation=(accion as Accion_NPCMOV).speed_rotation;
				NpcLipsync npcController = GetNpcController(npcName);
				npcController.MoveTo(position, time_move, speed_rotation);
				
				npcController.animation.CrossFade(animation, 0.2f);
			}break;
		case "Accion_NPCROT":{
				(accion as Accion_NPCROT).Run(this);
			}break;
		case "Accion_NPCLKA":{
				(accion as Accion_NPCLKA).Run(this);
			}break;
		case "Accion_SUBTITLEON":{
				float blending=(accion as Accion_SUBTITLEON).blending;
				bool active=(accion as Accion_SUBTITLEON).active;
				gameManager.MostrarSubtitulo("","","","","","");
				gameManager.MostrarSubtitulo(active,blending);
			}break;
		case "Accion_SUBTITLE":{
				string line1sp=(accion as Accion_SUBTITLE).line1sp;
				string line2sp=(accion as Accion_SUBTITLE).line2sp;
				string line3sp=(accion as Accion_SUBTITLE).line3sp;
				string line1en=(accion as Accion_SUBTITLE).line1en;
				string line2en=(accion as Accion_SUBTITLE).line2en;
				string line3en=(accion as Accion_SUBTITLE).line3en;
				    gameManager.MostrarSubtitulo(line1sp,line1en,line2sp,line2en,line3sp,line3en);
			}break;
		
			/* el sonido lo dejo todos los sonidos en la escena
			 * aunque para reducir sonidos podriamos jugar con play y stop
			 * 
			 */
		case "Accion_SOUND":{
				string soundName=(accion as Accion_SOUND).soundName;
				Vector3 position=(accion as Accion_SOUND).position;
				Quaternion rotation=(accion as Accion_SOUND).rotation;
				soundController.PlayAt(soundName,position, rotation);
			}break;
		case "Accion_PARTICLE":{
				string name=(accion as Accion_PARTICLE).name;
				Vector3 position=(accion as Accion_PARTICLE).position;
				Quaternion rotation=(accion as Accion_PARTICLE).rotation;
				float duration=(accion as Accion_PARTICLE).duration;
				float blendingOut=(accion as Accion_PARTICLE).blendingOut;
				PlayAt(name,position, rotation,duration,blendingOut);
				
			}break;
		case "Accion_CAMTURB":{
				float duration = (accion as Accion_CAMTURB).duration;
				float power = (accion as Accion_CAMTURB).power;
				float rotation = (accion as Accion_CAMTURB).rotation;
				AnimationPlay.ActionDirection direction = (accion as Accion_CAMTURB).direction;
				cameraController.DoTurbulence(direction, duration,power,rotation);
			}break;
		case "Accion_INSTANTIATE":{
			(accion as Accion_INSTANTIATE).Run(this);
			}break;
		case "Accion_MUSIC":{
			(accion as Accion_MUSIC).Run(this);
			}break;
		case "Accion_MUSIC_COMBAT":{
			(accion as Accion_MUSIC_COMBAT).Run(this);
			}break;

		case "Accion_MUSIC_MOVE":{
			(accion as Accion_MUSIC_MOVE).Run(this);
			}break;
		case "Accion_MUSIC_AMBIENT":{
			(accion as Accion_MUSIC_AMBIENT).Run(this);
			}break;
		case "Accion_MUSIC_EVENT":{
			(accion as Accion_MUSIC_EVENT).Run(this);
			}break;
		case "Accion_DESTROY":{
			(accion as Accion_DESTROY).Run(this);
			}break;
		
		case "Accion_SPAWN":{
			(accion as Accion_SPAWN).Run(this);
			}break;
		case "Accion_ANTORCHA":{
				gameManager.antorcha= (accion as Accion_ANTORCHA).mostrar;
			}break;
		//MOVIE
		case "Accion_MOVIEPLAY":{
			(accion as Accion_MOVIEPLAY).Run(this);
			}break;
		//GO
		case "Accion_GOPLAY":{
				string name=(accion as Accion_GOPLAY).name;
				string animationName=(accion as Accion_GOPLAY).animationName;
				PlayGO(name,animationName);
			}break;
		case "Accion_GOPLAYMATERIALSWAP":{
				string name=(accion as Accion_GOPLAYMATERIALSWAP).name;
				string materialName=(accion as Accion_GOPLAYMATERIALSWAP).materialName;
				GetGamePlayObject(name).renderer.material=GetMaterial(materialName);
			}break;
		case "Accion_GOPLAY_PARTICLE":{
				string name=(accion as Accion_GOPLAY_PARTICLE).name;
				float blending=(accion as Accion_GOPLAY_PARTICLE).blending;
				bool emit=(accion as Accion_GOPLAY_PARTICLE).emit;
				GameObject go=GetGamePlayObject(name);
				ParticleEmitter pe= go.particleEmitter;
				if(pe)
				{
					pe.emit=emit;
				}else
				{
					go.active=false;
				}
			}break;
		//CUTGAME
		case "Accion_STATECHANGE":{
				int state=(accion as Accion_STATECHANGE).state;
				_cutScene[cp.cutSceneId].currentState=state;
			}break;
		case "Accion_STATEPLAY":{
				int state=(accion as Accion_STATEPLAY).state;
				cp.nextStateToPlay=state;
			}break;
		
		case "Accion_CUTGAME":{
					cp.cutGame=true;
				cp.cutGameObjet=GetGamePlayObject((accion as Accion_CUTGAME).cutGameObject).GetComponent(typeof(ICutGame)) as ICutGame;
				}break;
		case "Accion_DIALOGO":{
					int id=(accion as Accion_DIALOGO).id;
					string npcName=(accion as Accion_DIALOGO).npcName;
					int indexTalk=(accion as Accion_DIALOGO).indexTalk;
					string animationName=(accion as Accion_DIALOGO).animationName;
					float blending=(accion as Accion_DIALOGO).blending;
					int numDialogo=(accion as Accion_DIALOGO).numDialogo;
					int totDialogo=(accion as Accion_DIALOGO).totDialogo;
					string pregunta=(accion as Accion_DIALOGO).pregunta;
					
					Dialogo dialogo = new Dialogo(id,npcName);
					dialogo.indexTalk=indexTalk;
					dialogo.animationName=animationName;
					dialogo.blending=blending;
					dialogo.numDialogo=numDialogo;
					dialogo.totDialogo=totDialogo;
					dialogo.pregunta=pregunta;
					
					
					//busco las opciones y las añado
					for(int i=0;i<5/*max opciones*/;i++)
					{
						cp.idAccion++;
						IAccion accionOpcion = cp.cutState.accion[cp.idAccion];
						string op=(accionOpcion as Accion_OPCION).opcion;
						int indexAudio=(accionOpcion as Accion_OPCION).indexAudio;
						Cut.CUTOPCION cutOpcion=(accionOpcion as Accion_OPCION).cutOpcion;
						Opcion opcion = new Opcion(op,indexAudio,cutOpcion);
						dialogo.AddOpcion(opcion);
						
					}
					
					cp.idAccion++;
					IAccion accionFeed= cp.cutState.accion[cp.idAccion];
					
					string feed_npcName=(accionFeed as Accion_FEEDBACK).npcName;
					int feed_indexTalk=(accionFeed as Accion_FEEDBACK).indexTalk;
					float feed_blending=(accionFeed as Accion_FEEDBACK).blending;
					string feedsp=(accionFeed as Accion_FEEDBACK).feedbacksp;
					string feeden=(accionFeed as Accion_FEEDBACK).feedbacken;
					string feed_npcTexto=(accionFeed as Accion_FEEDBACK).npcTexto;
					string feed_npcAnimationName=(accionFeed as Accion_FEEDBACK).animationName;
					
					
					dialogo.feedback_npcName=feed_npcName;
					dialogo.feedback_texto=feed_npcTexto;
					dialogo.feedback_indexTalk=feed_indexTalk;
					dialogo.feedback_blending=feed_blending;
					dialogo.feedbacksp=feedsp;
					dialogo.feedbacken=feeden;
					dialogo.feedback_animationName=feed_npcAnimationName;
					gameManager.Dialogo(dialogo);
					
					cp.dialogo=true;
							
				}break;
		default:{
				
					Debug.LogError(cp.idAccion+" Error de tipo #"+accion.GetType()+"#");
			}break;
				
		}
	
		//siguiente accion
		cp.idAccion++;
		
	}
	/**
	 * En static, marca que se cancelara la cutscene cuando cancelable == true
	 */
	public void EndStatic()
	{

		//mira si hay alguna estatica reproduciendo y marca _endStatic como true
		for(int i=0;i<_csp.Length;i++)
		{
			if(_csp[i].cutState.type==CutState.Type.STATIC)
			{
				if(_csp[i].cutStateId != _csp[i].cancelable_state)

				{
					_endStatic=true;

				}
			}
		}
	
	}

	/**
	 * Acaba una cutScene en concreta
	 */
	public void End(string cutSceneName)
	{
		//busco en el cutScenePlaying la cutscene concreta
		bool find=false;
		int i=0;
		while(find ==false && i<_csp.Length)
		{
			if(_csp[i].cutSceneName==cutSceneName)
			{
				find=true;
			}else
			{
				i++;
			}
		}
		//la cuts se estaba reproduciendo
		if(find)
		{
			CutScenePlaying cp =_csp[i];
			//si ta ha acaban no tengo que ejecutar nada mas
			if(cp.cutSceneId <0)
			{
				return;
			}
			
			//si es estatica recupero el estado
			if(cp.cutState.type==CutState.Type.STATIC)
			{
				
				//---------
				//el estado cambiara en la target del estado
				_playingStatic=false;
				gameManager.state=_oldState;
				//end-------
				
				
				
			}
			//aviso del fin de la cutescene
			if(cp.cutSpectator!=null)
			{
				cp.cutSpectator.OnCompleteCutScene(cp);
			}
			
			//elimino la cutscene de _csp------------------
			int cutScenePlayingLength = _csp.Length;
			int j =0;
			int found = i;
			CutScenePlaying[] cutScenePlayingAux = new CutScenePlaying[cutScenePlayingLength-1];
			for(i=0;i<cutScenePlayingLength;i++)
			{
				if(found != i)
				{
					cutScenePlayingAux[j] = _csp[i];
					j++;
				}
			}
			_csp = cutScenePlayingAux;
			//-------------------------------
			
			
			
			//Estetica, si no queda una estatica reproduciendose
			if(!isStaticPlaying())
			{
				gameManager.mainMenu.visible=true;
				gameManager.guiInterfaz.visible=true;
				gameManager.cameraGUI.enabled=true;
				
				gameManager.MostrarSubtitulo(false,0.2f);
			}
			
			//-------------------------------
		}
	}
	
	
	


	/**
	 * Acaba una cut
	 * */
	public void End()
	{

		CutScenePlaying cp =_csp[_cutScenePlayingId];
		//si ta ha acaban no tengo que ejecutar nada mas
		if(cp.cutSceneId <0)
		{
			return;
		}
		
		//si es estatica recupero el estado
		if(cp.cutState.type==CutState.Type.STATIC)
		{

			//---------
			//el estado cambiara en la target del estado
			_playingStatic=false;
			gameManager.state=_oldState;
			//end-------
			
			
			
		}
		//aviso del fin de la cutescene
		if(cp.cutSpectator!=null)
		{
			cp.cutSpectator.OnCompleteCutScene(cp);
		}
		
		//elimino la cutscene de _csp------------------
		int cutScenePlayingLength = _csp.Length;
		int i =0;
		CutScenePlaying[] cutScenePlayingAux = new CutScenePlaying[cutScenePlayingLength-1];
		for(int j=0;j<cutScenePlayingLength;j++)
		{
			if(_cutScenePlayingId != j)
			{
				cutScenePlayingAux[i] = _csp[j];
				i++;
			}
		}
		_csp = cutScenePlayingAux;
		//-------------------------------
		//Estetica, si no queda una estatica reproduciendose
		if(!isStaticPlaying())
		{
			gameManager.mainMenu.visible=true;
			gameManager.guiInterfaz.visible=true;
			gameManager.cameraGUI.enabled=true;
			
			gameManager.MostrarSubtitulo(false,0.2f);
		}
		
		//-------------------------------
		
	}
	
	
	
	
	/**
	 * End dialogo qie lleva la carga del End por si acaso ??
	 */
	public void EndDialogo()
	{
		Debug.Log("EndDialogo");
		int cutScenePlayingLength = _csp.Length;
		
		bool staticPlay = false;
		
		int i=0;
		while(staticPlay==false && i<cutScenePlayingLength)
		{
			if(_csp[i].cutState.type==CutState.Type.STATIC)
			{
				staticPlay=true;
			}else
			{
				i++;
			}
		}
		if(staticPlay == true)
		{
		
			//---------
			//el estado cambiara en la target del estado
			_playingStatic=false;
			gameManager.state=_oldState;
			//end-------
			
			//aviso del fin de la cutescene
			if(_csp[i].cutSpectator!=null)
			{
				_csp[i].cutSpectator.OnCompleteCutScene(_csp[i]);
			}
				
			//elimino la cutscene de _csp------------------
			int j =0;
			CutScenePlaying[] cutScenePlayingAux = new CutScenePlaying[cutScenePlayingLength-1];
			for(int k=0;k<cutScenePlayingLength;k++)
			{
				if(i != k)
				{
					cutScenePlayingAux[j] = _csp[k];
					j++;
				}
			}
			
			_csp = cutScenePlayingAux;
			//-------------------------------
			//Estetica
			gameManager.mainMenu.visible=true;
			gameManager.guiInterfaz.visible=true;
			gameManager.cameraGUI.enabled=true;
			
			gameManager.MostrarSubtitulo(false,0.2f);
			
			//-------------------------------
			
		}else
		{
			Debug.LogError("CutSceneManager::Se llamo a end dialogo y no hay cuscene statica");
		}


	}
	
	
	/**
	 * Se ha clicado en la fecha de Next Dialogo de la interfaz --DialogoController
	 */
	public void NextDialogo()
	{
		int cutScenePlayingLength = _csp.Length;
		
		bool staticPlay = false;
		
		int i=0;
		while(staticPlay==false && i<cutScenePlayingLength)
		{
			if(_csp[i].cutState.type==CutState.Type.STATIC)
			{
				staticPlay=true;
			}else
			{
				i++;
			}
		}
		
		if(staticPlay == true)
		{
			_csp[i].dialogo=false;
		}else
		{
			Debug.LogError("CutSceneManager::Se llamo a dialogo get y no hay cuscene statica");
		}
	}
	

	/*
	 * Añade una cutscene guardada al array de cutscenes
	 */
	public void AddCutSceneSaved(CutScene cutScene)
	{
		int cutSceneLength = _cutScene.Length;
		CutScene[] cutSceneAux = new CutScene[cutSceneLength+1];
		_cutScene.CopyTo(cutSceneAux,0);
		cutSceneAux[cutSceneLength]=cutScene;
		_cutScene=cutSceneAux;
	}

	public NpcLipsync GetNpcController(string npcName)
	{
		npcName="NPC_"+npcName;
		bool encontrado=false;
		int i=0;
		while(encontrado==false && i<npc.Length)
		{
			if(npc[i].name==npcName)
			{
				encontrado=true;
			}else
			{
				i++;
			}
		}
		if(encontrado)
		{
			return npc[i];
		}else
		{
			Debug.LogError("CutSceneManager::Se intento acceder a un NPC que no estan en NPCs #"+npcName+"#");
			return null;
		}
	}

	/**
	 * Retorna el  transform de un npc en la cutscene
	 * */
	public Transform GetNpcTransform(string npcName)
	{
		return GetNpcController(npcName).transform;
	}

	
	public Material GetMaterial(string materialName)
	{	 
		int i=0;
		bool find=false;
		while(find == false && i < materials.Length)
		{
			if(materialName == materials[i].name)
			{
				find=true;
			}else
			{
				i++;
			}
		}
		if(find == true)
		{
			return materials[i];
		}else
		{
			Debug.LogError("CutSceneManager::Intento acceder a un material #"+materialName+"# que no esta en CutSceneManager");
			return null;
		}
	
	}

	/**
	 * ya instanciada duration si es 0 no ejecuta animation de destroy
	 * */
	public bool PlayAt(string particleName, Vector3 position, Quaternion rotation, float duration, float blendingOut/*duration>0f*/)
	{
		int i=0;
		bool find=false;

		while(find==false && i<particles.Length)
		{
			if(particles[i].name==particleName)
			{
				find=true;
			}else
			{
				i++;
			}
		}
		if(find==true)
		{

			Transform particle = Instantiate(particles[i].prefab,position,rotation) as Transform;
			if(duration > 0f)

			{
				

				//compruebo que tenga el script ParticleController
				ParticleController particleController =particle.GetComponent(typeof(ParticleController)) as ParticleController;
				if(particleController != null)
				{
					particleController.Play(duration,blendingOut);
				}else
				{
					Debug.LogError("CutSceneManager::"+particleName+" no tiene componeente ParticleController");
				}
			}
		}
		return find;
		
	}
	
	//published particle play function
	private void PlayParticle() {
		//instantiate the damage effect GameObject
		Transform particle = Instantiate(particles[_particles_indexPlaying].prefab,transform.position,Quaternion.identity) as Transform;		
	}
	
	//AccionParticle
	/***
	 * espera delay si tuviera y despues reproduce play
	 * */
	public int particles_indexPlaying
	{
		get
		{
			return _particles_indexPlaying;
		}
		set
		{
			_particles_indexPlaying=value;
			
			float delay = particles[_particles_indexPlaying].delay;
			if(delay >0f)
			{
				Invoke("PlayParticle",delay);
			}else
			{
				PlayParticle();
			}

		}
	}

	///GAMEPLAYOBJECT FUNCTIONS-----------------------------
	/*
	 * Destruye un gameObject y lo elimina del array que los tiene
	 */
	public void DestroyPlayObject(string goName)
	{
		GameObject go =GetGamePlayObject(goName);
		if(go != null)
		{
			go.SetActiveRecursively(false);
			int gamePlayObjectLength = gamePlayObject.Length;
			//redimensiono
			int j=0;
			GameObject[] gamePlayObjectAux = new GameObject[gamePlayObjectLength-1];
			for(int k=0;k<gamePlayObjectLength;k++)
			{
				if(gamePlayObject[k].name != goName)
				{
					gamePlayObjectAux[j]=gamePlayObject[k];
					j++;
				}
			}
			gamePlayObject = gamePlayObjectAux;
		}else
		{
			//no hacemos nada ya que se idenpotente el resultado y puede se procesado dos veces
		}
		
	}
	/*
	 * Añade un nuevo gameObject al array
	 */
	public void AddGamePlayObject(GameObject newGameObject)
	{
		int gamePlayObjectLength = gamePlayObject.Length;
		//redimensiono
		GameObject[] gamePlayObjectAux = new GameObject[gamePlayObjectLength+1];
		gamePlayObject.CopyTo(gamePlayObjectAux,0);
		
		gamePlayObjectAux[gamePlayObjectLength]=newGameObject;
		gamePlayObject = gamePlayObjectAux;
	}
	
	/*
	 * Busca un gameobject en el array de gameplayobject
	 * Si no lo encuentra retorna null
	 */
	public GameObject GetGamePlayObject(string gamePlayObject_name)
	{
		//miro si ya esta ese gameobject
		int pos = 0;
		bool found = false;
		while( !found && pos < gamePlayObject.Length)
		{
			if(gamePlayObject[pos].name == gamePlayObject_name)
			{
				found = true;
			}
			else
			{
				pos++;
			}
		}
		
		if(found)				//si esta busco el id completo
		{

			return gamePlayObject[pos];
		}
		else
		{
			//no hacemos nada ya que se idenpotente el resultado y puede se procesado dos veces
			return null;
		}
	}
	
	//integracion
	public void PlayGO(string gamePlayObject_name, string animationName)
	{
		GameObject go =GetGamePlayObject(gamePlayObject_name);
		if(go != null)
		{
			IGamePlayObjectController controller = go.GetComponent(typeof(IGamePlayObjectController)) as IGamePlayObjectController;
			if(animationName == null && controller != null)
			{
				controller.PlayGO();
			}else if(animationName == null)
			{
				go.animation.Play();
			}else
			{
				go.animation.CrossFade(animationName,0.2f);
			}
			
		}else
		{
			Debug.LogError("CutSceneManager:: el objeto "+gamePlayObject_name+" no esta asignado en el CutSceneManger");
		}
	}

	/*
	 * Busca el prefab por el nombre y lo retorna
	 */
	public Transform GetPrefab(string prefabName)
	{
		int pos = 0;
		bool find = false;
		while( !find && pos < prefab.Length)
		{
			if(prefab[pos].name == prefabName)
			{
				find = true;
			}
			else
			{
				pos++;
			}
		}
		if(find)
		{
			return prefab[pos].transform;
		}else
		{
			return null;
		}
	}

	
	

	/*
	 * Instancia un prefab y lo añade al array de GamePlayObject con el nombre goName. Si goName ya existe no hace nada
	 */
	public void InstantiatePlayObject(string prefabName, Vector3 position, Quaternion rotation,string goName)
	{
		if(goName =="enemy")
		{
			//busca prefab
			Transform prefabTransform=GetPrefab(prefabName);
			//inicializa en la escena con position y rotation
			Transform go_transform = Instantiate(prefabTransform,position,rotation)as Transform;
			EnemyController enemyController=go_transform.GetComponent(typeof(EnemyController))as EnemyController;
			enemyController.SetCheckPoint(checkPointManager.current);
			checkPointManager.current.AddSpawnEnemie(enemyController);
		}else if(GetGamePlayObject(goName) ==null)
		{
		
			//busca prefab
			Transform prefabTransform=GetPrefab(prefabName);
		
			//inicializa en la escena con position y rotation
			Transform go_transform = Instantiate(prefabTransform,position,rotation)as Transform;
		
			//cambio nombre (renombro el gameobject que se ha creado con clone para que no se llame asi)
			go_transform.name=goName;
			
			
			//si no esta lo añado a gameplayobject
			AddGamePlayObject(go_transform.gameObject);
		}
	}

	//----------------------------------
	//MOVIE TEXTURE

	public void MoviePlay(int movieId)
	{
		_movieId=movieId;
		_currentMovieTexture = movieTexture[_movieId];
		audio.Stop();
		
		audio.clip=_currentMovieTexture.audioClip;
		_currentMovieTexture.Stop();
		
		_currentMovieTexture.Play();
		audio.Play();
		
		_moviePlay=true;
	}
	
	public void MovieStop()
	{
		_moviePlay=false;
		audio.Stop();
		_currentMovieTexture.Stop();
	}

	public CutScene[] cutScene
	{
		get
		{
			return _cutScene;
		}
		set
		{
			_cutScene=value;
		}
	}
	

	protected void OnGUI()
	{
		if(_moviePlay ==true)
		{	
			
			Rect bg_rect = new Rect(backgroundMovie_x,backgroundMovie_y,Screen.width+100,Screen.height+100);
			GUI.Label(bg_rect,_dummyTex, _backgroundStyle);
			
			float x,y;
			x=(Screen.width - _currentMovieTexture.width)*0.5f;
			y=(Screen.height - _currentMovieTexture.height)*0.5f;
		

			Rect rect = new Rect(x,y,_currentMovieTexture.width,_currentMovieTexture.height);
			
			GUI.Label(rect,_currentMovieTexture);
			
			if(_movieId==movieIdEnd && _currentMovieTexture.isPlaying == false)
			{
				_movieId = -1;//la demo final se lanza una sola vez
				StartCoroutine(FinalDemo());
			}	
			
		}
	}

	IEnumerator FinalDemo()
	{
		gameManager.cameraFade.FadeOut(1f);
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("_finalDemo");
	}

	// MUSIC Y SONIDO-----------
	/// <summary>
	/// Pausa o da play a la musica
	/// </summary>
	/// <param name="mute">If set to <c>true</c> para la musica.</param>
	public void Music(bool mute)
	{
		if(mute == true)
		{
			musicManager.OFF();
		}else
		{
			musicManager.ON();
		}
	}
	
	/// <summary>
	/// Paras o das play a musica combat
	/// </summary>
	/// <param name="mute">If set to <c>true</c> pausa musica combat.</param>
	public void Music_Combat(bool mute)
	{
		if(mute == true)
		{
			musicManager.MuteCombat();
		}else
		{
			musicManager.UnMuteCombat();
		}
	}
	
	/// <summary>
	/// Paras o das play a musica Move 
	/// </summary>
	/// <param name="mute">If set to <c>true</c> pausa musica Move .</param>
	public void Music_Move(bool mute)
	{
		if(mute == true)
		{
			musicManager.MuteMove();
		}else
		{
			musicManager.UnMuteMove();
		}
	}
	
	/// <summary>
	/// Paras o das play a musica Ambient
	/// </summary>
	/// <param name="mute">If set to <c>true</c> pausa musica Ambient.</param>
	public void Music_Ambient(bool mute)
	{
		if(mute == true)
		{
			musicManager.MuteAmbient();
		}else
		{
			musicManager.UnMuteAmbient();
		}
	}
	
	public void Music_Event(bool mute, int indexMusic)
	{
		if(mute == true)
		{
			musicManager.MuteAmbient();
		}else
		{
			musicManager.MusicalEvent(indexMusic,false);
		}
	}
	//-------------------
	
	public void Spawn(int checkPointNum)
	{
		gameManager.Spawn(checkPointNum);
	}

}
