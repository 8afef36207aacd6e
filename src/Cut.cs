/*
 * Builds a cutscene description in memory through a script-like series of calls, then writes it
 * out as XML. A caller first calls INIT with a scene name and start state, which creates a fresh
 * CutScene and loads that scene's named point set from cutPoints. STATE then selects, and creates,
 * the state slot that receives actions. Each action method fills an Accion_* object and appends it
 * to that state through SetAccionIntoCurrentState, resolving any named point to a Transform at
 * that moment. SAVE serializes the scene under the project's data path and hands it to
 * CutSceneManager.
 */
using UnityEngine;
using System;

public class Cut
{
	/// <summary>
	/// Alert style stored on Accion_ALERT: the two-argument ALERT uses WINDOW and the overload with
	/// points uses STARTS.
	/// </summary>
	public enum CUTALERT
	{
		WINDOW,
		STARTS
	}
	
	/// <summary>
	/// Option kind recorded on each Accion_OPCION built by OPCION.
	/// </summary>
	public enum CUTOPCION
	{
		CORRECTA,
		INCORRECTA,
		REPETIR
	}
	
	/// <summary>
	/// Named point sets searched by GetCutPoints; it reads Length without a null check, so this
	/// must be assigned before INIT or Point(scene, point) is called.
	/// </summary>
	public CutPoints[] cutPoints;
	public bool showAllDebug;
	
	/// <summary>
	/// Single shared builder, created lazily by GetInstance.
	/// </summary>
	private static Cut _instance;
	
	/// <summary>
	/// Private so that GetInstance is the only way to obtain a builder.
	/// </summary>
	private Cut(){_init = false;}
	
	/// <summary>
	/// Scene under construction; every INIT replaces it with a new, empty CutScene.
	/// </summary>
	private CutScene _cutScene;
	/// <summary>
	/// Set by INIT; nothing in this class clears it, so later scenes built on the same instance
	/// pass TestErrors without a new INIT.
	/// </summary>
	private bool _init;
	
	/// <summary>
	/// Index into _cutScene.state that receives appended actions; set only by STATE and not reset
	/// by INIT, so STATE must follow INIT before any action.
	/// </summary>
	private int _currentStateId;
	
	/// <summary>
	/// Destination folder and file name, computed by SAVE from Application.dataPath and the scene
	/// name.
	/// </summary>
	private string _fileLocation;
	private string _fileName;
	
	
	/// <summary>
	/// Point set for the current scene, resolved by INIT; null when no entry in cutPoints has the
	/// scene's name, in which case point-based actions log an error.
	/// </summary>
	private CutPoint[] _cutPoint;
	
	/// <summary>
	/// Fetched on the first INIT and reused; SAVE and NPCTALKWAIT depend on it.
	/// </summary>
	private CutSceneManager _cutSceneManager;
	
	
	/// <summary>
	/// Returns the same instance on every call after the first.
	/// </summary>
	public static Cut GetInstance()
	{
		if (_instance == null) 
		{
			_instance = new Cut();
		}
		return _instance;
	}
	
	/// <summary>
	/// Follows the pattern shared by all action builders below: log if INIT is missing, fill the
	/// action's fields, append it to the current state; the returned id is the action's index
	/// within that state.
	/// </summary>
	public void ANTORCHA( bool mostrar ){
		this.TestErrors();
		
		Accion_ANTORCHA accion = new Accion_ANTORCHA();
		accion.mostrar = mostrar;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void SPAWN( int checkPointNum ){
		this.TestErrors();
	
		Accion_SPAWN accion = new Accion_SPAWN();
		accion.checkPointNum = checkPointNum;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void OBJECTSTATE( string objName, ObjectController.State state ){
		this.TestErrors();
	
		Accion_OBJECTSTATE accion = new Accion_OBJECTSTATE();
		accion.objName = objName;
		accion.state = state;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void CUTGAME( string cutGameObject ){
		this.TestErrors();
	
		Accion_CUTGAME accion = new Accion_CUTGAME();
		accion.cutGameObject = cutGameObject;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void POTIONADD( ){
		this.TestErrors();
	
		Accion_POTIONADD accion = new Accion_POTIONADD();
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void CHECKPOINT( int idCheckPoint, bool visible ){
		this.TestErrors();
		Accion_CHECKPOINT accion = new Accion_CHECKPOINT();
		accion.idCheckPoint = idCheckPoint;
		accion.visible = visible;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Leaves the action's state field at its default; the overload below sets it explicitly.
	/// </summary>
	public void CANCELABLE( bool cancelable ){
	    this.TestErrors();
		Accion_CANCELABLE accion = new Accion_CANCELABLE();
		accion.cancelable = cancelable;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Same as above but also records a state index alongside the flag.
	/// </summary>
	public void CANCELABLE( bool cancelable, int state ){
	    this.TestErrors();
		Accion_CANCELABLE accion = new Accion_CANCELABLE();
		accion.cancelable = cancelable;
		accion.state = state;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// WINDOW alert with no points value, so points keeps its default.
	/// </summary>
	public void ALERT( string title, string msg ){
	    this.TestErrors();
		Accion_ALERT accion = new Accion_ALERT();
		accion.title = title;
		accion.msg = msg;
		accion.cutAlert = CUTALERT.WINDOW;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Supplying points switches the alert style to STARTS.
	/// </summary>
	public void ALERT( string title, string msg, int points ){
	    this.TestErrors();
		Accion_ALERT accion = new Accion_ALERT();
		accion.title = title;
		accion.msg = msg;
		accion.points = points;
		accion.cutAlert = CUTALERT.STARTS;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Appends a timed pause; the duration is stored as given without range checks.
	/// </summary>
	public void WAIT( float time ){
		this.TestErrors();
		Accion_WAIT accion = new Accion_WAIT();
		accion.time = time;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}

	
	/// <summary>
	/// Starts a new scene. Any unsaved scene is dropped; state stays null until STATE is called.
	/// Calling it again with the same name rebuilds that scene from scratch.
	/// </summary>
	public void INIT( string name, int idState ){
		if(_cutSceneManager == null){
			_cutSceneManager = CutSceneManager.GetInstance();
		}
	
		_cutScene = new CutScene();
		_cutScene.name = name;
		_cutScene.startState = idState;
		// Point lookups for the whole scene use this set; if no set matches the name, _cutPoint is
		// null and every Point call logs and returns null.
		_cutPoint = GetCutPoints(name);
		_init = true;
	}
	
	/// <summary>
	/// Shorthand that creates the state as CutState.Type.STATIC.
	/// </summary>
	public void STATE( int idState ){
		this.STATE( idState, CutState.Type.STATIC );
	}
	
	/// <summary>
	/// Creates or replaces the state at idState and makes it current. The array grows to idState+1
	/// when needed, copying existing states; for example, with length 1, STATE(3) produces length 4
	/// with slots 1 and 2 left null. Re-declaring an existing id replaces it with an empty
	/// CutState, dropping its actions. idState must be non-negative.
	/// </summary>
	public void STATE( int idState, CutState.Type type ){
		// Only logs; execution continues, and with no INIT _cutScene is null so the next line
		// fails.
		if(!_init){ErrorInit();} 
		if(_cutScene.state == null){
			_cutScene.state = new CutState[ 1 ];
		}
		if( idState >= _cutScene.state.Length ){
			CutState[] states = new CutState[ idState+1 ];
			_cutScene.state.CopyTo( states, 0 );
			_cutScene.state = states;
		}
		
		_cutScene.state[ idState ] = new CutState();
		_cutScene.state[ idState ].id = idState;
		_cutScene.state[ idState ].type = type;
		
		_currentStateId = idState;
	}
	
	/// <summary>
	/// Writes the scene to Application.dataPath + "/XML_Assets", named after the scene plus ".xml",
	/// then registers it with the manager.
	/// </summary>
	public void SAVE(){
		this.TestErrors();
	
		_fileLocation = Application.dataPath+"/XML_Assets";
		_fileName = _cutScene.name+".xml";
		
		// XMLOADER turns the whole CutScene graph, with every state and action built so far, into
		// the XML text.
		string str = XMLOADER.SerializeObject(_cutScene , typeof(CutScene));
		bool trobat = XMLOADER.CreateXML(_fileLocation, _fileName, str);
		
		// Registration happens after the write attempt, so the manager receives the same in-memory
		// scene that was serialized.
		_cutSceneManager.AddCutSceneSaved( _cutScene );
	}
	
	/// <summary>
	/// Switches the subtitle display on or off with a blending time, separate from the text actions
	/// below.
	/// </summary>
	public void SUBTITLE( bool active, float blending ){
		this.TestErrors();
		Accion_SUBTITLEON accion = new Accion_SUBTITLEON();
		accion.blending = blending;
		accion.active = active;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Single-line subtitle; the unused second and third lines are set to empty strings rather than
	/// left null, like the two-line overload below.
	/// </summary>
	public void SUBTITLE( string line1sp, string line1en ){
		this.TestErrors();
		Accion_SUBTITLE accion = new Accion_SUBTITLE();
		accion.line1sp = line1sp;
		accion.line1en = line1en;
		accion.line2sp = "";
		accion.line2en = "";
		accion.line3sp = "";
		accion.line3en = "";
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void SUBTITLE( string line1sp, string line1en, string line2sp, string line2en ){
		this.TestErrors();
		Accion_SUBTITLE accion = new Accion_SUBTITLE();
		accion.line1sp = line1sp;
		accion.line1en = line1en;
		accion.line2sp = line2sp;
		accion.line2en = line2en;
		accion.line3sp = "";
		accion.line3en = "";
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Three lines, each given in both the sp and en variants.
	/// </summary>
	public void SUBTITLE( string line1sp, string line1en, string line2sp, string line2en, string line3sp, string line3en ){
		this.TestErrors();
		Accion_SUBTITLE accion = new Accion_SUBTITLE();
		accion.line1sp = line1sp;
		accion.line1en = line1en;
		accion.line2sp = line2sp;
		accion.line2en = line2en;
		accion.line3sp = line3sp;
		accion.line3en = line3en;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Copies the point's position and rotation now, at authoring time; these are value types, so
	/// later moves of the Transform do not change the stored action. The point must exist, because
	/// Point returns null otherwise.
	/// </summary>
	public void SOUND( string pointName, string soundName ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_SOUND accion = new Accion_SOUND();
		accion.position = point.position;
		accion.rotation = point.rotation;
		accion.soundName = soundName;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Duration and blendingOut default to 0 in this overload; the longer overloads below set them.
	/// </summary>
	public void PARTICLE( string pointName, string name ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_PARTICLE accion = new Accion_PARTICLE();
		accion.name = name;
		accion.position = point.position;
		accion.rotation = point.rotation;
		accion.duration = 0;
		accion.blendingOut = 0;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void PARTICLE( string pointName, string name, float duration ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_PARTICLE accion = new Accion_PARTICLE();
		accion.name = name;
		accion.position = point.position;
		accion.rotation = point.rotation;
		accion.duration = duration;
		accion.blendingOut = 0;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void PARTICLE( string pointName, string name, float duration, float blendingOut ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_PARTICLE accion = new Accion_PARTICLE();
		accion.name = name;
		accion.position = point.position;
		accion.rotation = point.rotation;
		accion.duration = duration;
		accion.blendingOut = blendingOut;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Defaults to CENTER direction and zero rotation; the four-argument overload sets both.
	/// </summary>
	public void CAMTURB( float duration, float power ){
		this.TestErrors();
		Accion_CAMTURB accion = new Accion_CAMTURB();
		accion.duration = duration;
		accion.power = power;
		accion.direction = AnimationPlay.ActionDirection.CENTER;
		accion.rotation = 0; 
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void CAMTURB( float duration, float power, float rotation, AnimationPlay.ActionDirection direction ){
		this.TestErrors();
		Accion_CAMTURB accion = new Accion_CAMTURB();
		accion.duration = duration;
		accion.power = power;
		accion.direction = direction;
		accion.rotation = rotation; 
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Records the prefab, the name to give the new object, and the spawn pose taken from the named
	/// point.
	/// </summary>
	public void INSTANTIATE( string prefabName, string gameObjectName, string pointName ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_INSTANTIATE accion = new Accion_INSTANTIATE();
		accion.prefabName = prefabName;
		accion.goName = gameObjectName;
		accion.position = point.position;
		accion.rotation = point.rotation;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Each MUSIC_* variant below creates its own action type with only a mute flag; MUSIC_EVENT
	/// also carries a music index.
	/// </summary>
	public void MUSIC( bool mute ){
		this.TestErrors();
		Accion_MUSIC accion = new Accion_MUSIC();
		accion.mute = mute;

		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void MUSIC_MOVE( bool mute ){
		this.TestErrors();
		Accion_MUSIC_MOVE accion = new Accion_MUSIC_MOVE();
		accion.mute = mute;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	
	
	public void MUSIC_COMBAT( bool mute ){
		this.TestErrors();
		Accion_MUSIC_COMBAT accion = new Accion_MUSIC_COMBAT();
		accion.mute = mute;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	
	
	public void MUSIC_AMBIENT( bool mute ){
		this.TestErrors();
		Accion_MUSIC_AMBIENT accion = new Accion_MUSIC_AMBIENT();
		accion.mute = mute;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void MUSIC_EVENT( bool mute, int indexMusic ){
		this.TestErrors();
		Accion_MUSIC_EVENT accion = new Accion_MUSIC_EVENT();
		accion.mute = mute;
		accion.indexMusic = indexMusic;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Records only the object's name; the object is looked up when the scene plays, not here.
	/// </summary>
	public void DESTROY( string gameObjectName ){
		this.TestErrors();
		Accion_DESTROY accion = new Accion_DESTROY();
		accion.goName = gameObjectName;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	
	/// <summary>
	/// Core movie action; the two wrappers below fill in play or stop.
	/// </summary>
	public void MOVIEPLAY( int movieId, bool play ){
		this.TestErrors();
		Accion_MOVIEPLAY accion = new Accion_MOVIEPLAY();
		accion.movieId = movieId;
		accion.play = play;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Shorthand that always plays.
	/// </summary>
	public void MOVIEPLAY( int movieId ){
		this.MOVIEPLAY( movieId, true );
	}
	
	/// <summary>
	/// Stops using movie id 0, since the id is not needed to stop.
	/// </summary>
	public void MOVIESTOP(  ){
		this.MOVIEPLAY( 0, false );
	}
	
	public void GOPLAY( string gameObjectName, string animationName )
	{
		this.TestErrors();
		Accion_GOPLAY accion = new Accion_GOPLAY();
		accion.name = gameObjectName;
		accion.animationName = animationName;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Without an animation name, animationName keeps its default value.
	/// </summary>
	public void GOPLAY( string gameObjectName )
	{
		this.TestErrors();
		Accion_GOPLAY accion = new Accion_GOPLAY();
		accion.name = gameObjectName;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Records the object name and the material name to swap onto it.
	/// </summary>
	public void GOPLAYMATERIALSWAP( string gameObjectName, string materialName )
	{
		this.TestErrors();
		Accion_GOPLAYMATERIALSWAP accion = new Accion_GOPLAYMATERIALSWAP();
		accion.name = gameObjectName;
		accion.materialName = materialName;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Records the object name and whether its particles emit.
	/// </summary>
	public void GOPLAY_PARTICLE( string gameObjectName, bool emit )
	{
		this.TestErrors();
		Accion_GOPLAY_PARTICLE accion = new Accion_GOPLAY_PARTICLE();
		accion.name = gameObjectName;
		accion.emit = emit;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Records a target state index; nothing here checks that the state exists in this scene.
	/// </summary>
	public void STATEPLAY( int state ){
		this.TestErrors();
		Accion_STATEPLAY accion = new Accion_STATEPLAY();
		accion.state = state;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Like STATEPLAY, stores only an index that is not checked against the states declared so far.
	/// </summary>
	public void STATECHANGE( int state ){
		this.TestErrors();
		Accion_STATECHANGE accion = new Accion_STATECHANGE();
		accion.state = state;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}

	/// <summary>
	/// All dialogue parameters, including the position numDialogo within totDialogo and the
	/// question text, are stored unchanged.
	/// </summary>
	public void DIALOGO( string npcName, string animationName, int indexTalk, float blending, int numDialogo, int totDialogo, string pregunta ){
    	this.TestErrors();
        Accion_DIALOGO accion = new Accion_DIALOGO();
        accion.npcName = npcName;
        accion.pregunta = pregunta;
        accion.animationName = animationName;
        accion.indexTalk = indexTalk;
        accion.blending = blending;
        accion.numDialogo = numDialogo;
        accion.totDialogo = totDialogo;
        
        int id = this.SetAccionIntoCurrentState(accion);
    }

	/// <summary>
	/// Each call appends one option to the current state, so options keep the order of the calls.
	/// </summary>
	public void OPCION( string opcion, int indexAudio, CUTOPCION cutOpcion)
	{
		this.TestErrors();
		Accion_OPCION accion = new Accion_OPCION();
		accion.opcion = opcion;
		accion.indexAudio = indexAudio;
		accion.cutOpcion = cutOpcion;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Stores the NPC line and both feedback texts alongside the talk animation parameters.
	/// </summary>
	public void FEEDBACK( string npcName, string animationName, int indexTalk, float blending, string npcTexto, string feedbacksp, string feedbacken ){
		this.TestErrors();
        Accion_FEEDBACK accion = new Accion_FEEDBACK();
        accion.npcName = npcName;
        accion.npcTexto = npcTexto;
        accion.animationName = animationName;
        accion.feedbacksp = feedbacksp;
        accion.feedbacken = feedbacken;
        accion.indexTalk = indexTalk;
        accion.blending = blending;
        
        int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void PLAYERANIM( string animation, float blending ){
		this.TestErrors();
		Accion_PLAYERANIM accion = new Accion_PLAYERANIM();
		accion.animation = animation;
		accion.blending = blending;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	
	/// <summary>
	/// Blending defaults to 0.
	/// </summary>
	public void PLAYERANIM( string animation ){
		this.TestErrors();
		Accion_PLAYERANIM accion = new Accion_PLAYERANIM();
		accion.animation = animation;
		accion.blending = 0;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Snaps the player to the point's stored position and rotation.
	/// </summary>
	public void PLAYERPOS( string pointName ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_PLAYERPOS accion = new Accion_PLAYERPOS();
		accion.position = point.position;
		accion.rotation = point.rotation;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Copies the point's pose plus the walk animation, move time and rotation speed.
	/// </summary>
	public void PLAYERMOV( string pointName, string animation, float time_move, float speed_rotation  ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_PLAYERMOV accion = new Accion_PLAYERMOV();
		accion.position = point.position;
		accion.rotation = point.rotation;
		
		accion.animation = animation;
		accion.time_move = time_move;
		accion.speed_rotation = speed_rotation;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Rotates by an angle over a time, with no point needed.
	/// </summary>
	public void PLAYERROT( float angle, float time ){
		this.TestErrors();
		Accion_PLAYERROT accion = new Accion_PLAYERROT();
		accion.angle = angle;
		accion.time = time;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Only the point's position is kept, as the target to turn toward; its rotation is ignored.
	/// </summary>
	public void PLAYERROTATETO( string pointName, float time ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_PLAYERROTATETO accion = new Accion_PLAYERROTATETO();
		accion.target = point.position;
		accion.time = time;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// effect 1 marks look-at on; PLAYERLKA_OFF uses the same action type with effect 0.
	/// </summary>
	public void PLAYERLKA( string pointName, float time ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_PLAYERLKA accion = new Accion_PLAYERLKA();
		accion.position = point.position;
		accion.time = time;
		accion.effect = 1;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Turns look-at off: position is zero because no target is needed and effect is 0.
	/// </summary>
	public void PLAYERLKA_OFF( float time ){
		this.TestErrors();
		Accion_PLAYERLKA accion = new Accion_PLAYERLKA();
		accion.position = Vector3.zero;
		accion.time = time;
		accion.effect = 0;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Disables the camera animation; no object name is set.
	/// </summary>
	public void CAMERAANIM_OFF(  ){
		this.TestErrors();
		Accion_CAMERAANIM accion = new Accion_CAMERAANIM();
		accion.enabled = false;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Enables a camera animation on the named object, leaving the animation name at its default.
	/// </summary>
	public void CAMERAANIM( string objName  ){
		this.TestErrors();
		Accion_CAMERAANIM accion = new Accion_CAMERAANIM();
		accion.name = objName;
		accion.enabled = true;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void CAMERAANIM( string objName, string animationName ){
		this.TestErrors();
		Accion_CAMERAANIM accion = new Accion_CAMERAANIM();
		accion.name = objName;
		accion.animation = animationName;
		accion.enabled = true;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	
	/// <summary>
	/// Places the camera at the point's pose immediately.
	/// </summary>
	public void CAMERAPOS( string pointName  ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_CAMERAPOS accion = new Accion_CAMERAPOS();
		accion.position = point.position;
		accion.rotation = point.rotation;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Moves the camera to the point's pose, with separate durations for translation and rotation.
	/// </summary>
	public void CAMERAMOV( string pointName, float time_move, float time_rotation ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_CAMERAMOV accion = new Accion_CAMERAMOV();
		accion.position = point.position;
		accion.rotation = point.rotation;
		
		accion.time_move = time_move;
		accion.time_rotation = time_rotation;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// time_rotation is 0 in this overload.
	/// </summary>
	public void CAMERAMOV( string pointName, float time_move ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_CAMERAMOV accion = new Accion_CAMERAMOV();
		accion.position = point.position;
		accion.rotation = point.rotation;
		
		accion.time_move = time_move;
		accion.time_rotation = 0;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Fade-in and fade-out each store only a duration.
	/// </summary>
	public void CAMERAFADEIN( float time  ){
		this.TestErrors();
		Accion_CAMERAFADEIN accion = new Accion_CAMERAFADEIN();
		accion.time = time;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void CAMERAFADEOUT( float time  ){
		this.TestErrors();
		Accion_CAMERAFADEOUT accion = new Accion_CAMERAFADEOUT();
		accion.time = time;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void NPCMATERIALSWAP( string npcName, string materialName  ){
		Debug.LogError("CUT:NPCMATERIALSWAP PENDIENTE IMPLEMENTAR");
		this.TestErrors();
		Accion_NPCMATERIALSWAP accion = new Accion_NPCMATERIALSWAP();
		accion.npcName = npcName;
		accion.materialName = materialName;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Appends two actions in order: the talk action, then a WAIT lasting that talk's length. For
	/// example, with 3 actions already in the state they get ids 3 and 4.
	/// </summary>
	public void NPCTALKWAIT( string npcName, string animationName, int indexTalk, float blending )
	{
		this.TestErrors();
		Accion_NPCTALK accion = new Accion_NPCTALK();
		accion.npcName = npcName;
		accion.animationName = animationName;
		accion.indexTalk = indexTalk;
		accion.blending = blending;
		
		int id = this.SetAccionIntoCurrentState(accion);
		
		
		Accion_WAIT accionWAIT = new Accion_WAIT();
		// The wait length is read from the NPC controller now, at authoring time, so INIT must
		// have set _cutSceneManager and a controller for npcName must be reachable here.
		accionWAIT.time = _cutSceneManager.GetNpcController( npcName ).GetTimeTalk(indexTalk);
		
		
		int idwait = this.SetAccionIntoCurrentState(accionWAIT);
	}
	
	/// <summary>
	/// Same talk action as NPCTALKWAIT but with no wait, so later actions are not delayed by the
	/// talk length.
	/// </summary>
	public void NPCTALK( string npcName, string animationName, int indexTalk, float blending ){
		this.TestErrors();
		Accion_NPCTALK accion = new Accion_NPCTALK();
		accion.npcName = npcName;
		accion.animationName = animationName;
		accion.indexTalk = indexTalk;
		accion.blending = blending;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void NPCANIM( string npcName, string animation, float blending ){
		this.TestErrors();
		Accion_NPCANIM accion = new Accion_NPCANIM();
		accion.npcName = npcName;
		accion.animation = animation;
		accion.blending = blending;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	
	/// <summary>
	/// Blending defaults to 0.
	/// </summary>
	public void NPCANIM( string npcName, string animation ){
		this.TestErrors();
		Accion_NPCANIM accion = new Accion_NPCANIM();
		accion.npcName = npcName;
		accion.animation = animation;
		accion.blending = 0;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Samples the animation at a given time.
	/// </summary>
	public void NPCANIMSAMPLE( string npcName, string animation, float time  ){
		this.TestErrors();
		Accion_NPCANIMSAMPLE accion = new Accion_NPCANIMSAMPLE();
		accion.npcName = npcName;
		accion.animation = animation;
		accion.time = time;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	
	/// <summary>
	/// Instead of a time, sets end so the sample targets the animation's end.
	/// </summary>
	public void NPCANIMSAMPLE( string npcName, string animation ){
		this.TestErrors();
		Accion_NPCANIMSAMPLE accion = new Accion_NPCANIMSAMPLE();
		accion.npcName = npcName;
		accion.animation = animation;
		accion.end = true;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Snaps the NPC to the point's position and rotation.
	/// </summary>
	public void NPCPOS( string npcName, string pointName ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_NPCPOS accion = new Accion_NPCPOS();
		accion.npcName = npcName;
		accion.position = point.position;
		accion.rotation = point.rotation;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Only the point's position is stored; unlike PLAYERMOV, its rotation is not copied.
	/// </summary>
	public void NPCMOV( string npcName, string pointName, string animation, float time_move, float speed_rotation ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_NPCMOV accion = new Accion_NPCMOV();
		accion.npcName = npcName;
		accion.position = point.position;
		
		accion.animation = animation;
		accion.time_move = time_move;
		accion.speed_rotation = speed_rotation;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// speed_rotation defaults to 0.2.
	/// </summary>
	public void NPCMOV( string npcName, string pointName, string animation, float time_move ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_NPCMOV accion = new Accion_NPCMOV();
		accion.npcName = npcName;
		accion.position = point.position;
		
		accion.animation = animation;
		accion.time_move = time_move;
		accion.speed_rotation = 0.2F;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// Turns the NPC by an angle over a time.
	/// </summary>
	public void NPCROT( string npcName, float angle, float time ){
		this.TestErrors();
		Accion_NPCROT accion = new Accion_NPCROT();
		accion.npcName = npcName;
		accion.angle = angle;
		accion.time = time;
		
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	/// <summary>
	/// effect 1 turns look-at on toward the point's position; NPCLKA_OFF sends effect 0 with a zero
	/// position.
	/// </summary>
	public void NPCLKA( string npcName, string pointName, float time ){
		this.TestErrors();
		Transform point = this.Point( pointName );
		
		Accion_NPCLKA accion = new Accion_NPCLKA();
		accion.position = point.position;
		accion.time = time;
		accion.npcName = npcName;
		accion.effect = 1;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	public void NPCLKA_OFF( string npcName, float time ){
		this.TestErrors();
		Accion_NPCLKA accion = new Accion_NPCLKA();
		accion.position = Vector3.zero;
		accion.time = time;
		accion.npcName = npcName;
		accion.effect = 0;
		int id = this.SetAccionIntoCurrentState(accion);
	}
	
	
	/// <summary>
	/// Looks up a point in any named scene's set, not only the current one. Returns the Transform
	/// of the first point whose name matches, or logs and returns null when the set or the point is
	/// missing.
	/// </summary>
	public Transform Point(  string cutSceneName, string pointName )
	{
		CutPoint[] cutPoints = GetCutPoints(cutSceneName);
		
		int i=0;
		bool trobat = false;
		
		if( cutPoints == null ){
			Debug.LogError("CUT:: La CutScene #"+cutSceneName+"# no tiene ningún punto y necesita un #"+pointName+"#.");
			return null;
		}
		
		// Stops at the first match, leaving i on it; with no match i ends at Length and trobat
		// stays false.
		while(!trobat && i < cutPoints.Length){
			if(cutPoints[i].name == pointName){
				trobat = true;
			}else{
				i++;
			}
		}
		
		if(trobat){
			return cutPoints[i].transform;
		}else{
			Debug.LogError("CUT:: La CutScene #"+cutSceneName+"# accede a un punto que no existe #"+pointName+"#. Deberia de haber un CutPoint("+pointName+") dentro del CutPoints("+cutSceneName+") en el CutCreator.");
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Same search as above over the set resolved by INIT. Every point-based action depends on it
	/// and reads position from its result.
	/// </summary>
	public Transform Point( string pointName ){
		int i=0;
		bool trobat = false;
		
		if( _cutPoint == null ){
			// Uses _cutScene.name in the message, so this needs INIT to have run.
			Debug.LogError("CUT:: La CutScene #"+_cutScene.name+"# no tiene ningún punto y necesita un #"+pointName+"#.");
			return null;
		}
		
		while(!trobat && i < _cutPoint.Length){
			if(_cutPoint[i].name == pointName){
				trobat = true;
			}else{
				i++;
			}
		}
		
		if(trobat){
			return _cutPoint[i].transform;
		}else{
			Debug.LogError("CUT:: La CutScene #"+_cutScene.name+"# accede a un punto que no existe #"+pointName+"#. Deberia de haber un CutPoint("+pointName+") dentro del CutPoints("+_cutScene.name+") en el CutCreator.");
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Appends by copying into an array one element longer, then assigns the action's id as its
	/// index. For example, a state holding 2 actions gets a length-3 array and the new action gets
	/// id 2. The state at _currentStateId must exist, so STATE has to be called first.
	/// </summary>
	private int SetAccionIntoCurrentState( IAccion accion )
	{
		// Makes a state's first append start from an empty array instead of null.
		if( _cutScene.state[ _currentStateId ].accion == null ){
			_cutScene.state[ _currentStateId ].accion = new IAccion[0];
		}
		IAccion[] accions = new IAccion[ _cutScene.state[ _currentStateId ].accion.Length+1 ];
		// The id is set before the copy, from the old length, which equals the new action's slot.
		accion.id = _cutScene.state[ _currentStateId ].accion.Length;
		_cutScene.state[ _currentStateId ].accion.CopyTo( accions, 0 );
		accions[ _cutScene.state[ _currentStateId ].accion.Length] = accion;
		_cutScene.state[ _currentStateId ].accion = accions;
		
		return accion.id;
	}
	
	
	/// <summary>
	/// Returns the point array of the first cutPoints entry named name, or null when none matches;
	/// INIT and Point(scene, point) both rely on the null case.
	/// </summary>
	public CutPoint[] GetCutPoints( string name )
	{
		bool trobat = false;
		
		int i = 0;
		
		while(!trobat && i < cutPoints.Length){
			if(cutPoints[i].name == name){
				trobat = true;
			}else{
				i++;
			}
		}
		
		if(trobat){
			return cutPoints[i].cutPoint;
		}
		
		return null;
	}
	
	/// <summary>
	/// Only logs when INIT has not run; it neither throws nor returns early, so the calling method
	/// continues.
	/// </summary>
	private void TestErrors()
	{
		if(!_init){ErrorInit();}
	}
	
	/// <summary>
	/// Read access to the scene being built, for example to inspect it after SAVE.
	/// </summary>
	public CutScene cutScene{
		get{return _cutScene;}
	}
	
	private void ErrorInit(){
		Debug.LogError("NO HAS PUESTO EL CUT.INIT(nombre_escena, estado_inicial)");
	}
	
	private void ErrorState(){
		Debug.LogError("NO HAS DEFINIDO NINGÚN ESTADO CON CUT.STATE(nombre_estado");
	}
	
	
}
