/*
 * Plays named cut scenes when the Player enters or leaves the trigger and can then offer a
 * click-to-play icon. Each start depends on the game state being MOVE, on the oneShot flags and on
 * an optional runWhile gate. EnterCutScene or ExitCutScene may first fire a musical event, then
 * pass the scene name, plus estado if runState is set, to the cut-scene manager. A game-state
 * listener plays the enter scene when combat ends while the player is still inside. CutState
 * describes an XML cut-scene state whose ACCIONES array is read as a typed list of actions.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;



public class CutTrigger : MonoBehaviour {
	public bool oneShot = true;
	
	public bool musical_Enter_event;
	public int musical_Enter_event_id = 0;
	public bool musical_Enter_loop;
	public bool musical_Exit_event;
	public int musical_Exit_event_id = 0;
	public bool musical_Exit_loop;
	public Texture icon;
	public bool autoPlayWhenExitCombat;
	public bool icon_showOnIn;
	public bool icon_runOnPressMouse;
	
	public string cutSceneName_enter;
	public string cutSceneName_exit;
	
	public bool runState = false;
	
	public int estado = 0;
	
	public GameObject runWhile;
	
	/// <summary>
	/// Set in Start from runWhile's ICutSceneRunWhile component; null means there is no gate.
	/// </summary>
	private ICutSceneRunWhile _runWhile;
	
	private CutSceneManager _cutSceneManager;
	
	/// <summary>
	/// _in_stateChange records that combat ended with the player inside before the enter scene had
	/// played, and it unlocks the icon in OnGUI.
	/// </summary>
	private bool _in_stateChange;
	private bool _in;
	private bool _played_enter;
	private bool _played_exit;
	
	// para el estado
	private GameManager						_gameManager;
	private GameManager.State				_gameManagerState;
	private PlayerController				_playerController;
	
	// Use this for initialization
	protected void Start () {
		
		if (runWhile != null)
		{
			_runWhile = (ICutSceneRunWhile)runWhile.GetComponent(typeof(ICutSceneRunWhile));
			if (_runWhile == null)
			{
				Debug.LogError("CutTrigger::" + this.name + "-> runWhile no es ICutSceneRunWhile");
			}
		}
	
		_in_stateChange = false;
		_in = false;
		_played_enter = false;
		_played_exit = false;
		
		_cutSceneManager = GameManager.GetInstance().cutSceneManager;
		
		_gameManager = GameManager.GetInstance();
		_gameManagerState = _gameManager.state;
		_gameManager.AddEventListener(GameManager.EVENT_STATE, new ProcessHandler(stateChangeListener));
		
		_playerController = _gameManager.playerController;
		
	}
	
	
	
	private void stateChangeListener(Event e)
	{
		// Fires only on a change from COMBAT to MOVE while the player is inside and the enter
		// scene has not played; oneShot is not consulted here.
		if (_gameManager.state == GameManager.State.MOVE && _gameManagerState == GameManager.State.COMBAT && _in && ! _played_enter)
		{
			_in_stateChange = true;
			if (autoPlayWhenExitCombat)
			{
				if (cutSceneName_enter != "")
				{
					// Plays only when there is no gate or the gate allows it.
					if (_runWhile == null || (_runWhile != null && _runWhile.canRun()))
					{
						_played_enter = true;
						EnterCutScene();
					}
				}
			}
			
		}
		
		_gameManagerState = _gameManager.state;
	}
	
	protected void OnGUI()
	{
		
		// The icon shows only while the gate allows it, the enter scene has played or combat ended
		// inside, the player is inside in MOVE state, and icon_showOnIn and icon are both set;
		// each Fire1 press then plays the enter scene again.
		if (_runWhile == null || ( _runWhile != null && _runWhile.canRun()))
		{
			if (_played_enter || _in_stateChange)
			{
				if (icon_showOnIn && icon && _in && _gameManagerState == GameManager.State.MOVE)
				{
					_playerController.inCutSceneActivable = true;
					// Centers the icon; for example, a 64-wide icon on an 800-wide screen gets x =
					// 368.
					Rect r = new Rect((Screen.width - icon.width) * 0.5f, (Screen.height - icon.height) * 0.5f, icon.width, icon.height);
					
					GUI.Label(r, icon);
				
					if (Input.GetButtonDown("Fire1"))
					{
						EnterCutScene();
					}
				
					// Returning here skips the reset below, so inCutSceneActivable stays true
					// while the icon is shown.
					return;
				}
			}
	
		}
		
		if (_in) _playerController.inCutSceneActivable = false;

	}
	
	protected void OnTriggerEnter(Collider other)
	{
				
		
		// _in ignores repeated enters until an exit.
		if (! _in && other.tag == "Player")
		{
			_in = true;
			
			// Uses the state cached by the listener, so entering during combat plays nothing now;
			// the listener may play the scene later.
			if (_gameManagerState == GameManager.State.MOVE)
			{
				if ((oneShot && ! _played_enter) || ! oneShot)
				{
					if (cutSceneName_enter != "")
					{
						
						if (_runWhile == null || ( _runWhile != null && _runWhile.canRun()))
						{
							_played_enter = true;
							EnterCutScene();
						}
						
					}
				}
			}
			
			
			
		}
		
	}
	

	

	protected void OnTriggerExit(Collider other)
	{
		if (_in && other.tag == "Player")
		{
			_in = false;
			// Cleared here as well, because OnGUI clears it only while _in is true.
			_playerController.inCutSceneActivable = false;

			if (_gameManagerState == GameManager.State.MOVE)
			{
			
				// _played_exit is tracked apart from _played_enter, so under oneShot the exit
				// scene plays once whether or not the enter scene has played.
				if ((oneShot && ! _played_exit) || ! oneShot)
				{
					if (cutSceneName_exit != "")
					{
						if (_runWhile == null || ( _runWhile != null && _runWhile.canRun()))
						{
							_played_exit = true;
							ExitCutScene();
						}
					}			
				}
			}
		}
	}
	
	private void EnterCutScene()
	{
		if (musical_Enter_event)
		{
			MusicManager.GetInstance().MusicalEvent(musical_Enter_event_id, musical_Enter_loop);
		}
		
		// runState selects the Play overload that also passes estado.
		if(runState)
		{
			_cutSceneManager.Play(cutSceneName_enter, estado);		
        }
        else
        {
			_cutSceneManager.Play(cutSceneName_enter);
        }
		
	}
	
	private void ExitCutScene()
	{
		if (musical_Exit_event)
		{
			MusicManager.GetInstance().MusicalEvent(musical_Exit_event_id, musical_Exit_loop);
		}
		
		if(runState)
        {
			_cutSceneManager.Play(cutSceneName_exit, estado);
        }
        else
        {
			_cutSceneManager.Play(cutSceneName_exit);
        }
   
		
	}
}

[XmlRoot("CUTSTATE")]
public class CutState
{
	public enum Type {STATIC,DINAMIC}
	
	[XmlAttribute("id")]
	public int id;
	[XmlAttribute("type")]
	public Type type;
	
	/// <summary>
	/// Each XmlArrayItem lets the serializer read and write that action class inside ACCIONES. The
	/// object[] property converts each item to IAccion on set and returns accion on get, while
	/// accion itself is XmlIgnore'd so it is not serialized twice.
	/// </summary>
	[XmlArray("ACCIONES")]
	[XmlArrayItem(Type = typeof(Accion_POTIONADD))]
	[XmlArrayItem(Type = typeof(Accion_WAIT))]
	[XmlArrayItem(Type = typeof(Accion_PLAYERPOS))]
	[XmlArrayItem(Type = typeof(Accion_PLAYERMOV))]
	[XmlArrayItem(Type = typeof(Accion_CAMERAPOS))]
	[XmlArrayItem(Type = typeof(Accion_CAMERAMOV))]
	[XmlArrayItem(Type = typeof(Accion_CAMERAFADEOUT))]
	[XmlArrayItem(Type = typeof(Accion_CAMERAFADEIN))]
	[XmlArrayItem(Type = typeof(Accion_NPCANIM))]
	[XmlArrayItem(Type = typeof(Accion_NPCMOV))]
	[XmlArrayItem(Type = typeof(Accion_NPCPOS))]
	[XmlArrayItem(Type = typeof(Accion_NPCTALK))]
	[XmlArrayItem(Type = typeof(Accion_SOUND))]
	[XmlArrayItem(Type = typeof(Accion_PARTICLE))]
	[XmlArrayItem(Type = typeof(Accion_CAMTURB))]
	[XmlArrayItem(Type = typeof(Accion_GOPLAY))]
	[XmlArrayItem(Type = typeof(Accion_STATECHANGE))]
	[XmlArrayItem(Type = typeof(Accion_STATEPLAY))]
	[XmlArrayItem(Type = typeof(Accion_SUBTITLE))]
	[XmlArrayItem(Type = typeof(Accion_SUBTITLEON))]
	[XmlArrayItem(Type = typeof(Accion_DIALOGO))]
	[XmlArrayItem(Type = typeof(Accion_OPCION))]
	[XmlArrayItem(Type = typeof(Accion_FEEDBACK))]
	[XmlArrayItem(Type = typeof(Accion_ALERT))]
	[XmlArrayItem(Type = typeof(Accion_CAMERAANIM))]
	[XmlArrayItem(Type = typeof(Accion_GOPLAYMATERIALSWAP))]
	[XmlArrayItem(Type = typeof(Accion_NPCMATERIALSWAP))]
	[XmlArrayItem(Type = typeof(Accion_GOPLAY_PARTICLE))]
	[XmlArrayItem(Type = typeof(Accion_PLAYERROT))]
	[XmlArrayItem(Type = typeof(Accion_PLAYERLKA))]
	[XmlArrayItem(Type = typeof(Accion_NPCROT))]
	[XmlArrayItem(Type = typeof(Accion_NPCLKA))]
	[XmlArrayItem(Type = typeof(Accion_PLAYERROTATETO))]
	[XmlArrayItem(Type = typeof(Accion_DESTROY))]
	[XmlArrayItem(Type = typeof(Accion_ANTORCHA))]
	[XmlArrayItem(Type = typeof(Accion_SPAWN))]
	[XmlArrayItem(Type = typeof(Accion_MUSIC))]
	[XmlArrayItem(Type = typeof(Accion_MUSIC_EVENT))]
	[XmlArrayItem(Type = typeof(Accion_MUSIC_AMBIENT))]
	[XmlArrayItem(Type = typeof(Accion_MUSIC_MOVE))]
	[XmlArrayItem(Type = typeof(Accion_MUSIC_COMBAT))]
	[XmlArrayItem(Type = typeof(Accion_MOVIEPLAY))]
	[XmlArrayItem(Type = typeof(Accion_OBJECTSTATE))]
	[XmlArrayItem(Type = typeof(Accion_INSTANTIATE))]
	[XmlArrayItem(Type = typeof(Accion_CUTGAME))]
	[XmlArrayItem(Type = typeof(Accion_PLAYERANIM))]
	[XmlArrayItem(Type = typeof(Accion_CHECKPOINT))]
	[XmlArrayItem(Type = typeof(Accion_NPCANIMSAMPLE))]
	[XmlArrayItem(Type = typeof(Accion_CANCELABLE))]
	public object[] accionXml { get { return accion; } set { accion = System.Array.ConvertAll(value, a => (IAccion)a); } }
	[XmlIgnore]
	
	public IAccion[] accion;
}
