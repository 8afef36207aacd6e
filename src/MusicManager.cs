/*
 * Keeps three layers of music: move, combat and ambient. Each has a flag, and Update turns the
 * flag into a per-frame volume ramp up toward its target or down to zero, stopping the source at
 * zero. Start subscribes to GameManager's state event, and each change calls Inicialize, which
 * sets the flags and takes clips from the current checkpoint. A fourth source plays event clips by
 * index or name. The Mute, UnMute, ON and OFF methods let other code override the flags,
 * optionally with custom fade rates.
 */
using UnityEngine;
// Este codigo gestiona la musica de la escena y sus distintas categorias,  se detiene de forma momentanea para que se ejecuten  distintas melodias de la escena.
public class MusicManager : MonoBehaviour {

	public AudioClip[] musical_event;
	public AudioSource MOVE;
	public AudioSource COMBAT;
	public AudioSource AMBIENT;
	public AudioSource MUSICAL_EVENT;
	/// <summary>
	/// Set in Awake, so GetInstance returns null before any instance has awoken, and the last one
	/// to wake wins.
	/// </summary>
	private static MusicManager _instance;
	private GameManager _gameManager;
	private GameManager.State _state;
	private CheckPointManager _checkPointManager;
	private bool _ambient;
	private bool _move;
	private bool _combat;
	private int _idAmbient;
	private int _idCombat;
	private int _idMove;
	public float volAmbient = 1;
	public float volMove = 1;
	public float volCombat = 1;
	public float CombatIn = 0.2f;
	public float CombatOut = 0.2f;
	public float AmbientIn = 0.2f;
	public float AmbientOut = 0.2f;
	public float MoveIn = 0.2f;
	public float MoveOut = 0.2f;
	public float cutSceneDeadOut = .5f;
	/// <summary>
	/// A positive value replaces that layer's default In/Out rate per second; -1 means no override.
	/// </summary>
	private float _combatFade = -1;
	private float _ambientFade = -1;
	private float _moveFade = -1;
	
	protected void Awake()
	{
		_instance = this;
	}
	
	public static MusicManager GetInstance()
	{
		return _instance;
	}
	
	private void Start () {
		_ambient = false;
		_move = false;
		_combat = false;
		// All layers start silent, and Update fades them up only once their flags are set.
		AMBIENT.audio.volume = 0;
		MOVE.audio.volume = 0;
		COMBAT.audio.volume = 0;
		MUSICAL_EVENT.audio.volume = 1;
		
		_gameManager = GameManager.GetInstance();
		// Inicialize is not called here, so the layers stay silent until the first state change or
		// a call to ON.
		_state = _gameManager.state;
		_gameManager.AddEventListener(GameManager.EVENT_STATE, new ProcessHandler(stateChangeListener));
		
		_checkPointManager = CheckPointManager.GetInstance();
	}
	
	/// <summary>
	/// Clears any pending custom fade rates, then sets the layer flags for the cached state. A
	/// state not listed leaves every flag as it was.
	/// </summary>
	public void Inicialize()
	{
		_combatFade = -1;
		_ambientFade = -1;
		_moveFade = -1;
		switch (_state)
		{
			// On death, all three layers fade out and event clip 0 plays once.
			case GameManager.State.DEAD:
				_ambient = false;
				_move = false;
				_combat = false;
				MusicalEvent(0, false);
				break;
			// A cutscene fades combat and move but leaves ambient unchanged.
			case GameManager.State.CUTSCENE:
				_combat = false;
				_move = false;
				break;
		case GameManager.State.MOVE:
				// The move and ambient clips are swapped at once, even on a source that is still
				// audible.
				MOVE.audio.clip = _checkPointManager.current.GetMoveAudioClip();
				AMBIENT.audio.clip = _checkPointManager.current.GetAmbientAudioClip();
				_combat = false;
				_move = true;
				_ambient = true;
				break;
		case GameManager.State.COMBAT:
			// Combat and ambient clips are replaced only when that layer is silent, so a layer
			// that is already playing keeps its current clip without a cut.
			if (COMBAT.audio.volume <= 0)
			{
				COMBAT.audio.clip = _checkPointManager.current.GetCombatAudioClip();
			}
			if (AMBIENT.audio.volume <= 0)
			{
				AMBIENT.audio.clip = _checkPointManager.current.GetAmbientAudioClip();
			}
				_combat = true;
				_move = false;
				_ambient = true;
				break;
		}
	}
	
	private void stateChangeListener(Event e)
	{
		_state = _gameManager.state;
		Inicialize();
	}
	
	private void Update () {
		// With CombatIn 0.2, combat rises from 0 to a volCombat of 1 in five seconds; the other
		// layers work the same way.
		if (_move)
		{
			if (!MOVE.isPlaying)
			{
				MOVE.Play();
			}
			if (MOVE.audio.volume < volMove)
			{
				// Move fade-in always uses MoveIn; _moveFade only affects fading out.
				MOVE.audio.volume += Time.deltaTime * MoveIn;
			}
		}
		else
		{
			if (MOVE.audio.volume > 0)
			{
				if (_moveFade > 0)
				{
					MOVE.audio.volume -= Time.deltaTime * _moveFade;
				}
				else
				{
					MOVE.audio.volume -= Time.deltaTime * MoveOut;
				}
			}
			// AudioSource volume is clamped at 0, so this catches the end of the fade and clears
			// the custom rate.
			if (MOVE.audio.volume <= 0)
			{
				MOVE.Stop();
				_moveFade = -1;
			}
		}
		
		if (_combat)
		{
			if (!COMBAT.isPlaying)
			{
				COMBAT.Play();
			}
			if (COMBAT.audio.volume < volCombat)
			{
				// A pending custom rate from UnMuteCombat overrides CombatIn.
				if (_combatFade > 0)
				{
					COMBAT.audio.volume += Time.deltaTime * _combatFade;
				}
				else
				{
					COMBAT.audio.volume += Time.deltaTime * CombatIn;
				}
				// Once the target is reached the custom rate is dropped, so later fades use the
				// defaults.
				if (COMBAT.audio.volume >= volCombat)
				{
					_combatFade = -1;
				}
			}
		}
		else
		{
			if (COMBAT.audio.volume > 0)
			{
				if (_combatFade > 0)
				{
					COMBAT.audio.volume -= Time.deltaTime * _combatFade;
				}
				else
				{
					COMBAT.audio.volume -= Time.deltaTime * CombatOut;
				}
			}
			if (COMBAT.audio.volume <= 0)
			{
				_combatFade = -1;
				COMBAT.Stop();
			}
		}
		
		if (_ambient)
		{
			if (!AMBIENT.isPlaying)
			{
				AMBIENT.Play();
			}
			if (AMBIENT.audio.volume < volAmbient)
			{
				if (_ambientFade > 0)
				{
					AMBIENT.audio.volume += Time.deltaTime * _ambientFade;
				}
				else
				{
					AMBIENT.audio.volume += Time.deltaTime * AmbientIn;
				}
				if (AMBIENT.audio.volume >= volAmbient)
				{
					_ambientFade = -1;
				}
			}
		}
		else
		{
			if (AMBIENT.audio.volume > 0)
			{
				if (_ambientFade > 0)
				{
					AMBIENT.audio.volume -= Time.deltaTime * _ambientFade;
				}
				else
				{
					AMBIENT.audio.volume -= Time.deltaTime * AmbientOut;
				}
			}
			if (AMBIENT.audio.volume <= 0)
			{
				_ambientFade = -1;
				AMBIENT.Stop();
			}
		}
	}
	
	/// <summary>
	/// Turns ambient back on, and move or combat only if the cached state is that one; other flags
	/// keep their values.
	/// </summary>
	public void ON () {
		_ambient = true;
		switch (_state)
		{
			case GameManager.State.MOVE:
				_move = true;
				break;
			case GameManager.State.COMBAT:
				_combat = true;
				break;
		}
	}
	
	/// <summary>
	/// Clears all flags, so each layer fades out at its default rate unless a custom rate is
	/// pending.
	/// </summary>
	public void OFF  () {
		_ambient = false;
		_move = false;
		_combat = false;
	}
	
	/// <summary>
	/// Drops combat volume to zero at once; Update stops the source on its next pass.
	/// </summary>
	public void MuteCombat () {
		_combat = false;
		COMBAT.audio.volume = 0;
	}
	
	/// <summary>
	/// Only clears the flag, so move music fades out at MoveOut or any pending custom rate instead
	/// of cutting.
	/// </summary>
	public void MuteMove () {
		_move = false;
	}
	
	public void MuteAmbient () {
		_ambient = false;
		AMBIENT.audio.volume = 0;
	}
	
	/// <summary>
	/// A positive fadeOut becomes the fade-out rate per second (0.5 takes two seconds from full
	/// volume). Zero or a negative value cuts and stops the source at once.
	/// </summary>
	public void MuteCombat (float fadeOut) {
		_combat = false;
		if (fadeOut > 0)
		{
			_combatFade = fadeOut;
		}
		else
		{
			COMBAT.audio.volume = 0;
			COMBAT.Stop();
		}
	}
	
	public void MuteMove (float fadeOut) {
		_move = false;
		if (fadeOut > 0)
		{
			_moveFade = fadeOut;
		}
		else
		{
			MOVE.audio.volume = 0;
			MOVE.Stop();
		}
	}
	
	public void MuteAmbient (float fadeOut) {
		_ambient = false;
		if (fadeOut > 0)
		{
			_ambientFade = fadeOut;
		}
		else
		{
			AMBIENT.audio.volume = 0;
			AMBIENT.Stop();
		}
	}
	
	/// <summary>
	/// Sets full volume at once, whatever volAmbient is.
	/// </summary>
	public void UnMuteAmbient () {
		_ambient = true;
		AMBIENT.audio.volume = 1;
	}
	
	public void UnMuteCombat () {
		_combat = true;
		COMBAT.audio.volume = 1;
	}
	
	/// <summary>
	/// Ambient fades in at the given rate instead of AmbientIn.
	/// </summary>
	public void UnMuteAmbient (float blending) {
		_ambientFade = blending;
		_ambient = true;
	}
	
	/// <summary>
	/// Only takes effect in the combat state; otherwise the call changes nothing. UnMuteMove has
	/// the same rule for the move state.
	/// </summary>
	public void UnMuteCombat (float blending) {
		if (_gameManager.state == GameManager.State.COMBAT)
		{
			_combatFade = blending;
			_combat = true;
		}
	}
	
	public void UnMuteMove () {
		if (_gameManager.state == GameManager.State.MOVE)
		{
		_move = true;
		MOVE.audio.volume = 1;
		}
	}
	
	/// <summary>
	/// idMusic must be a valid index into musical_event.
	/// </summary>
	public void MusicalEvent(int idMusic, bool loop)
	{
		MUSICAL_EVENT.loop = loop;
		MUSICAL_EVENT.audio.clip = musical_event[idMusic];
		MUSICAL_EVENT.audio.Play();
	}
	
	/// <summary>
	/// Linear search by clip name, and the first match plays. If nothing matches, an error is
	/// logged and the event source keeps its current clip.
	/// </summary>
	public void MusicalEvent(string musicName, bool loop)
	{
		bool found = false;
		int id = 0;
		while (!found && id < musical_event.Length)
		{
			if (musical_event[id].name == musicName)
			{
				found = true;
			}
			else
			{
				id ++;
			}
		}
		if (found)
		{
			MUSICAL_EVENT.loop = loop;
			MUSICAL_EVENT.audio.clip = musical_event[id];
			MUSICAL_EVENT.audio.Play();
		}
		else
		{
			Debug.LogError("MusicManager no se encontro MUSICAL_EVEN "+musicName+" ... "+musical_event[0].name);
		}
	}
}
