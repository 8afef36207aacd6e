using UnityEngine;
public class PracticaManager : MonoBehaviour
{
	public Scroll scroll;
	private static PracticaManager _instance;
	private Dialogo _dialogo;
	private NpcLipsync _npcFeedback;
	
	protected void Awake()
	{
		_instance = this;
	}
	
	public static PracticaManager GetInstance()
	{
		return _instance;
	}
	
	public void MostrarDialogo(Dialogo dialogo)
	{
		Debug.Log("PracticaManager::MostrarDialogo "+dialogo.npcName);
		_dialogo = dialogo;
		_npcFeedback = null;
		visible = true;
		scroll.Talk(dialogo.npcName, dialogo.pregunta);
		Hablar(dialogo.npcName, dialogo.indexTalk, dialogo.animationName, dialogo.blending);
	}
	
	//el npc dice su audio como en NPCTALK
	private NpcLipsync Hablar(string npcName, int indexTalk, string animationName, float blending)
	{
		NpcLipsync npc = CutSceneManager.GetInstance().GetNpcController(npcName);
		npc.Talk(indexTalk, animationName, blending);
		return npc;
	}
	
	//se ha clicado una opcion: feedback y, segun la opcion, sigue la cut, acaba o se repite la pregunta
	private void Elegir(Opcion opcion)
	{
		GameManager gameManager = GameManager.GetInstance();
		scroll.AddText(opcion.texto);
		//la respuesta corta la pregunta
		CutSceneManager.GetInstance().GetNpcController(_dialogo.npcName).EndTalk();
		scroll.Talk(_dialogo.feedback_npcName, _dialogo.feedback_texto);
		scroll.AddText(gameManager.idioma == GameManager.Idioma.SP ? _dialogo.feedbacksp : _dialogo.feedbacken);
		NpcLipsync npc = Hablar(_dialogo.feedback_npcName, _dialogo.feedback_indexTalk, _dialogo.feedback_animationName, _dialogo.feedback_blending);
		
		if(opcion.cutOpcion == Cut.CUTOPCION.REPETIR)
		{
			return;
		}
		_dialogo = null;
		_npcFeedback = npc;
		if(opcion.cutOpcion == Cut.CUTOPCION.CORRECTA)
		{
			gameManager.NextDialogo();
		}else
		{
			gameManager.EndDialogo();
		}
	}
	
	protected void Update()
	{
		//acabado el dialogo, el scroll se oculta cuando el npc termina su feedback
		if(_npcFeedback != null && !_npcFeedback.audio.isPlaying)
		{
			_npcFeedback = null;
			visible = false;
			scroll.Clear();
		}
		//cancelada la cut antes de elegir, la pregunta se cierra
		if(_dialogo != null && !CutSceneManager.GetInstance().isStaticPlaying())
		{
			_dialogo = null;
			visible = false;
			scroll.Clear();
		}
	}
	
	protected void OnGUI()
	{
		if(_dialogo == null)
		{
			return;
		}
		Iterator it = _dialogo.GetIterator();
		while(it.HasNext())
		{
			Opcion opcion = it.Next() as Opcion;
			if(GUILayout.Button(opcion.texto))
			{
				Elegir(opcion);
			}
		}
	}
	
	public bool visible
	{
		get
		{
			return scroll.visible;
		}
		set
		{
			scroll.visible = value;
		}
	}
}
