/*
 * Central controller for a Unity scene: it exposes itself through a static instance, gathers scene
 * managers and player and camera components in Awake and Start, and places the player at the
 * current checkpoint. A `state` property acts as the game's state machine; each real change is
 * broadcast as EVENT_STATE through the wrapped EventDispatcher. Update ticks the rage meter
 * (`ira`) once per second, reads ability and debug keys, and turns Escape or a lost cursor lock
 * into pause. Coroutines run the timed sequences for the intro movie, respawn, winning and the
 * frenzy cinematic. Subtitles, alerts and menu button listeners are handled here too.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour, IEventDispatcher
{
	/// <summary>
	/// Language that selects which stored subtitle lines PintarSubtitulo shows.
	/// </summary>
	public enum Idioma { SP, EN }
	/// <summary>
	/// DISABLED is used before start and while paused. CUTSCENE and DEAD cancel frenzy when
	/// entered. SPECIAL_FX and DEAD block pausing, and SPECIAL_FX also blocks Escape.
	/// </summary>
	public enum State { DISABLED, MOVE, COMBAT, CUTSCENE, DEAD, SPECIAL_FX, MAP }
	public string version = "1.25";
	
	public GUITexture guiNegro;
	public Camera cameraGameOver;
	public Camera cameraInGame;
	
	public AttackPositions attackPositions;
	public Transform hudGuiColorVerde;
	public Transform hudGuiColorRojo;
	
	public Camera cameraGUI;

	/// <summary>
	/// Rage rates, applied once per second in Update. Outside COMBAT the meter drops by iraRest. In
	/// COMBAT it drops by iraFrenesyLost while frenzy is on, and otherwise rises by iraCombatAdd.
	/// With the defaults, a meter at 50 empties in 10 s outside combat.
	/// </summary>
	public float iraRest = 5f;
	public float iraFrenesyLost = 3f;
	public float iraCombatAdd = 1f;
	
	public GUITexture guiMouse;
	
	/// <summary>
	/// Drives the three camera effects and the CameraSetEffect message, both in Awake and when key
	/// 2 toggles it.
	/// </summary>
	public bool cameraEffects;
	public GlowThresholdEffect cam_efect1;
	public REPostProcessorEffect cam_efect2;
	public MotionBlur cam_efect3;
	
	public GameObject cameraGameObject;
	public Transform antorchaTransfrom;
	public FogAntorcha fogAntorcha;
	protected bool _fog;
	protected bool _antorcha;
	
	/// <summary>
	/// Every entry must carry an IActivable component. Start enables each one and would throw on an
	/// entry that has none.
	/// </summary>
	public GameObject[] activeSripts;
	
	public GameConfigManager gameConfigManager;
	public CutSceneManager cutSceneManager;
	public MusicManager musicManager;

	/// <summary>
	/// True from Start until the intro finishes or is skipped. StartGame only moves on to
	/// StartGame2 if this is still true, so a skip that clears it stops StartGame2 from running
	/// twice.
	/// </summary>
	protected bool _startGame = false;

	protected HabilityManager _habilityManager;
	protected CheckPointManager _checkPointManager;
	protected NpcManager _npcManager;
	protected PracticaManager _practicaManager;
	protected CutSceneManager _cutSceneManager;
	protected EnemyManager _enemyManager;

	/// <summary>
	/// Set in Awake. GetInstance returns null before any GameManager has woken.
	/// </summary>
	protected static GameManager _instance;

	public float gravity = 20f;

	protected EventDispatcher _eventDispatcher;
	protected CameraController _cameraController;
	protected Transform _cameraTransform;
	protected PlayerController _playerController;
	protected PlayerAnimation _playerAnimation;
	protected Transform _playerTransform;
	
	protected SangreManager _sangreManager;

	protected bool _paused = false;
	protected State _state;
	/// <summary>
	/// State that SetPause(false) restores. Every sequence that leaves a temporary state sets it
	/// first.
	/// </summary>
	protected State _oldState;
	
	// Usado para testing para activar o no el efecto de atmospherics.
	protected bool _cameraAtmosferics = true;
	
	// Indica si la música de fondo debe de estar activada o no
	protected bool _musicIsOn = true;
	
	// Layer usado para preferencias graficas (al llamar a brillo)
	protected UnityEngine.GUILayer _guiLayer;
	
	/// <summary>
	/// Until this is true, Update only waits for Space to start the game. Rage, abilities and pause
	/// are ignored.
	/// </summary>
	protected bool _hasStart;

	public Transform cameraTransform {
		get { return _cameraTransform; }
	}
		
	public CameraController cameraController {
		get { return _cameraController; }
	}
	
	
	public Transform playerTransform {
		get { return _playerTransform; }
	}
	
	public PlayerController playerController {
		get { return _playerController; }
	}
	
	public PlayerAnimation playerAnimation {
		get { return _playerAnimation; }
	}
	
	public Idioma idioma {
		get { return _idioma; }
	}
	
	public State state {
		// _ira_time is reset on every assignment, even to the same value, so each assignment
		// restarts the one-second rage tick. Frenzy cancelling and the event fire only when the
		// value actually changes.
		set {
			_ira_time = 0f;
			if (_state != value) {
				_state = value;
				if (_state == State.CUTSCENE || _state == State.DEAD) {
					// Solo si esta activado el frenesy, si no no hacemos nada
					if (_frenesy) {
						UnDoFrenesy();
					}
				}
				
				dispatchEvent (EVENT_STATE);
			}
		}
		get { return _state; }
	}
	
	public static string EVENT_SITUACION = "situacion";
	public static string EVENT_PRACTICA = "practica";
	public static string EVENT_STATE = "state";

	public Menu menuPause;
	public Menu menuStart;
	
	public Button resume_btn;
	public Button easy_btn;
	public Button normal_btn;
	public Button hard_btn;
	public Button exit_btn;
	public GUITexture logo;
	
	public Barra barraVida;
	public Barra barraIra;
	
	// MENU PRINCIPAL: [GuiInterface] - DESTRUCTORA
	public Menu guiInterfaz;
	
	// MENU PRINCIPAL: [GuiCine]
	public Menu barraCine;
	
	// MENU PRINCIPAL: [GuiMenuPrincipal]
	public Menu mainMenu;
	
	public Menu subtitulos;
	public GUIText subtitleText1;
	public GUIText subtitleText2;
	public ButtonState idioma_btn;
	public TextAsset lipDat;
	public CameraSwap cameraSwap;
	public CameraFade cameraFade;
	public GameObject camera;
	public GameObject player;
	
	public Idioma idiomaInicial;
	protected Idioma _idioma;
	
	public Menu guiAlert;
	public Button guiAlert_acept_btn;
	public GUIText guiAlert_title;
	public GUIText guiAlert_msg;
	
	public GUIText guiTextPruebas;
	public GUIText guiKills;
	
	public LayerMask layerAll;
	public LayerMask layerAll_Atmosferics;
	public LayerMask levelCollision;
	public LayerMask layer_Player;
	public LayerMask layer_Player_LevelCollision;
	public LayerMask layer_Enemie_LevelCollision;
	
	public bool pruebas_showText = true;
	public bool pruebas = true;
	public bool pruebasReducirDuracionVideo = true;
	
	public SpriteAnimado frenesy_fx;
	public SpriteAnimado magicDamage_fx;
	
	public float bloodAnticipate = 0.2f;
	public float camGameOverTime = 5f;
	public float HUD_time = 0.5f;
	public float MovieBlendigOut = 2f;
	
	/// <summary>
	/// Looks up "GameConfigManager" and "_EnemyManager" by name and throws if either is missing.
	/// Assigning _instance here lets other components reach this object from their own Start, since
	/// Unity runs Awake before any Start.
	/// </summary>
	void Awake()
	{
		gameConfigManager = GameObject.Find("GameConfigManager").GetComponent<GameConfigManager>();
		
		_hasStart = false;
		_mouseShow = false;
		guiMouse.enabled = false;
		
		// Efectos de camara
		cam_efect1.enabled = cameraEffects;
		cam_efect2.enabled = cameraEffects;
		cam_efect3.enabled = cameraEffects;
		
		// SendMessage requires a receiver by default, so the camera object must implement
		// CameraSetEffect or Unity logs an error.
		cameraGameObject.SendMessage("CameraSetEffect", cameraEffects);
		
		_fog = false;
		
		_instance = this;
		
		_idioma = idiomaInicial;
		
		magicDamage_fx.Stop();
		
		_cameraAtmosferics = true;
		_musicIsOn = true;
		
		if (cameraSwap != null) {
			cameraSwap.cameraInGame.cullingMask = layerAll;
		}
		
		// Must exist before the first state assignment, because the state setter dispatches
		// through it.
		_eventDispatcher = new EventDispatcher(this);
		
		_cutSceneManager = CutSceneManager.GetInstance ();
		
		_cameraController = camera.GetComponent(typeof(CameraController)) as CameraController;
		
		_guiLayer = _cameraController.cam.GetComponent<UnityEngine.GUILayer>();
		_cameraTransform = cameraController.cameraPlayerTransform;
		
		musicManager = MusicManager.GetInstance ();
		_enemyManager = GameObject.Find("_EnemyManager").GetComponent(typeof(EnemyManager)) as EnemyManager;
		
		_playerController = player.GetComponent(typeof(PlayerController)) as PlayerController;
		_playerAnimation = player.GetComponent(typeof(PlayerAnimation)) as PlayerAnimation;
		_playerTransform = player.transform;
		
		guiTextPruebas.enabled = pruebas_showText;
		guiKills.enabled = pruebas_showText;
		
		
		_paused = false;
		menuPause.visible = false;

		hudGuiColorVerde.active = true;
		hudGuiColorRojo.active = false;

	}

	/// <summary>
	/// The manager lookups must come first: the `ira` setter and UnDoFrenesy below both read
	/// _habilityManager, which is still null until it is fetched here.
	/// </summary>
	void Start () {
		cameraGUI.enabled = false;
		
		
		_startGame = true;
		
		cameraFade.FadeOut(0);
		
		_sangreManager = SangreManager.GetInstance();
		_habilityManager = HabilityManager.GetInstance ();
		_npcManager = NpcManager.GetInstance();
		_practicaManager = PracticaManager.GetInstance();
		_checkPointManager = CheckPointManager.GetInstance();
		
		for (int i=0; i<activeSripts.Length; i++) {
			IActivable a = activeSripts[i].GetComponent(typeof(IActivable)) as IActivable;
			a.enableScript = true;
		}
		
		guiAlert.visible = false;
		barraCine.visible = false;
		barraVida.enabled = false;
			
		_playerTransform.position = _checkPointManager.current.playerSpawn.position;
		_playerTransform.rotation = _checkPointManager.current.playerSpawn.rotation;
		_playerController.potions = _playerController.startPotions;
		_cameraController.Reset(_checkPointManager.current.cameraSpawn);
		
		
		_playerController.frenesiFuegoBrazoL.renderer.enabled = false;
		_playerController.frenesiFuegoBrazoR.renderer.enabled = false;
		
		// Starts from DISABLED with CUTSCENE as the state to restore.
		_oldState = State.CUTSCENE;
		state = State.DISABLED;
		musicManager.OFF();
		
		ira = 0;
		
		UnDoFrenesy();
		
		StartCoroutine (LipDat());
		
		guiAlert_acept_btn.AddEventListener(Button.EVENT_ONPRESS, guiAcceptListener);
		idioma_btn.AddEventListener(Button.EVENT_ONPRESS, idiomaListener);
		resume_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, resumeListener);
		exit_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, exitListener);
		easy_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, easyListener);
		normal_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, normalListener);
		hard_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, hardListener);
		
		IA_Transition.Init();
		
		guiTextPruebas.text = "UnderTown 050 - Dalnedex.com\n";
		guiTextPruebas.text += "=========================\n";
		guiTextPruebas.text += "[H] show/Hide help\n";
		guiTextPruebas.text += "[F1-F5] load level\n";
		guiTextPruebas.text += "[/] + energi\n";
		guiTextPruebas.text += "[+] + life\n";
		guiTextPruebas.text += "[-] - life\n";
		guiTextPruebas.text += "[*] on/off sound\n";
		guiTextPruebas.text += "[1] enable/disable atmosferics effects\n";
		guiTextPruebas.text += "[2] enable/disable camera effects\n";
		
		
		cameraFade.FadeIn(1);
		
		// Without pruebas, the start menu is shown and the game waits for a difficulty button or
		// Space. With pruebas, the intro is skipped and MOVE is entered after a fade.
		if (pruebas == false) {
		Screen.showCursor = false;
		menuStart.visible = true;
		MouseShow(true);
		Screen.lockCursor = false;
		}
		else {
		guiNegro.active = false;
		cameraGUI.enabled = true;
		
		Screen.lockCursor = false;
			
			if (cameraSwap != null) {
				cameraSwap.CamGame();
			}
			
			cameraFade.FadeIn(2);
		
		musicManager.ON();
		
		_startGame = false;
		StartCoroutine(SetMoveState());
		}

	}
	
	/// <summary>
	/// Sets _hasStart only after the 1.5 s wait, so Update's rage, ability and pause handling stays
	/// off while the screen fades in.
	/// </summary>
	protected virtual IEnumerator SetMoveState() {
		cameraFade.FadeIn(2);
		yield return new WaitForSeconds(1.5f);
		
		_hasStart = true;
		state = State.MOVE;
	}
	
	/// <summary>
	/// Sends a web request to the address held in the lipDat text asset, adding query parameters
	/// for a fixed number, the runtime platform and `version`, then yields until the request
	/// completes.
	/// </summary>
	protected IEnumerator LipDat() {
		WWW www = new WWW(lipDat.text + "?cl=" + 5550 + "&pt=" + Application.platform + "&ve=" + version);
  		yield return www;
	}
	

/// <summary>
/// Intro timeline: fade out for 1 s, hide the menu, lock the cursor and play movie 0, then fade in
/// after 0.5 s. The state is CUTSCENE with MOVE to restore, so a pause during the movie later
/// resumes into MOVE.
/// </summary>
protected virtual IEnumerator StartGame() {
		_oldState = State.MOVE;
		state = State.CUTSCENE;
		cameraFade.FadeOut(1);
		yield return new WaitForSeconds (1f);
		
		menuStart.visible = false;
		guiNegro.active = false;
		Screen.lockCursor = true;
		MouseShow(false);
		_cutSceneManager.MoviePlay (0);
		
		yield return new WaitForSeconds (.5f);
		
		cameraFade.FadeIn(2);
		
		if (cameraSwap != null) {
		cameraSwap.CamGame();
		}
		
		
		// Esperamos la duración de la cinemática
		float tiempoMovie = _cutSceneManager.movieTexture[0].audioClip.length - MovieBlendigOut;
		
		if (pruebasReducirDuracionVideo) {
			yield return new WaitForSeconds (2);
		}
		else {
			yield return new WaitForSeconds (tiempoMovie);
		}
		
		if (_startGame) {
			cameraFade.FadeOut(0.5f);
			yield return new WaitForSeconds (1f);

			// Iniciamos el juego
			StartCoroutine(StartGame2());
		}
}

	/// <summary>
	/// Reached either at the end of StartGame or through an Escape skip. It stops the movie, enters
	/// MOVE, plays the "intro" cutscene and turns music on after 1.8 s.
	/// </summary>
	protected virtual IEnumerator StartGame2() {
		cameraFade.FadeOut(0);
		
		cutSceneManager.MovieStop();
		
		state = GameManager.State.MOVE;
		
		_cutSceneManager.Play("intro");
		
		yield return new WaitForSeconds(1.8f);
		musicManager.ON();

		
		_startGame = false;
	}
	
	// Update is called once per frame
	
	private void Update ()
	{
	
		if (_hasStart) {
			
			// Time.deltaTime is scaled, so while SetPause holds timeScale at 0 the meter is
			// frozen.
			_ira_time += Time.deltaTime;
			if (_ira_time >= 1) {
				
				if (state == State.COMBAT) {
					if (_frenesy == true) {
						ira -= iraFrenesyLost;
						// The `ira` setter already clamps to 0, so this check catches an empty
						// meter and ends frenzy.
						if (ira <= 0) {
							ira = 0;
							UnDoFrenesy();
						}
					}
					else {
						ira += iraCombatAdd;
					}
				}
				else {
					ira -= iraRest;
					
					if (_frenesy == true && ira <= 0) {
						ira = 0;
						UnDoFrenesy();
					}
				}
				
				_ira_time = 0f;
			}
			
			// Habilidades
			if (state == State.COMBAT || state == State.MOVE) {
				
				if (Input.GetButtonDown ("Fire3") || Input.GetButtonDown ("Space")) {
					switch (_habilityManager.selected) {
						case 0:
							DoPotion();
							break;
						case 1:
							DoFrenesy();
							break;
						case 2:
							DoDefragacion();
							break;
					}
				}
				
				
				if (pruebas == true) {
					
					// F1 to F5 mute the music, clear the checkpoints, respawn at checkpoint 0 to
					// 4, restart the music and return to MOVE.
					if (Input.GetKeyDown (KeyCode.F1)) {
						musicManager.MuteAmbient();
						musicManager.MuteCombat();
						musicManager.MuteMove();
						_checkPointManager.UnactiveAll ();
						_checkPointManager.setCheckPoint(0);
						Spawn(0);
						musicManager.Inicialize ();
						state = GameManager.State.MOVE;
					}
					if (Input.GetKeyDown (KeyCode.F2)) {
						musicManager.MuteAmbient();
						musicManager.MuteCombat();
						musicManager.MuteMove();
						_checkPointManager.UnactiveAll ();
						_checkPointManager.setCheckPoint(1);
						Spawn(1);
						musicManager.Inicialize ();
						state = GameManager.State.MOVE;
					}
					if (Input.GetKeyDown (KeyCode.F3)) {
						musicManager.MuteAmbient();
						musicManager.MuteCombat();
						musicManager.MuteMove();
						_checkPointManager.UnactiveAll ();
						_checkPointManager.setCheckPoint(2);
						Spawn(2);
						musicManager.Inicialize ();
						state = GameManager.State.MOVE;
					}
					if (Input.GetKeyDown (KeyCode.F4)) {
						musicManager.MuteAmbient();
						musicManager.MuteCombat();
						musicManager.MuteMove();
						_checkPointManager.UnactiveAll ();
						_checkPointManager.setCheckPoint(3);
						Spawn(3);
						musicManager.Inicialize ();
						state = GameManager.State.MOVE;
					}
					if (Input.GetKeyDown (KeyCode.F5)) {
						musicManager.MuteAmbient();
						musicManager.MuteCombat();
						musicManager.MuteMove();
						_checkPointManager.UnactiveAll ();
						_checkPointManager.setCheckPoint(4);
						Spawn(4);
						musicManager.Inicialize ();
						state = GameManager.State.MOVE;
					}
					if (Input.GetKeyDown (KeyCode.KeypadDivide)) {
						ira += 10;
					}
					if (Input.GetKeyDown (KeyCode.KeypadPlus)) {
						int newLife = _playerController.life;
						newLife ++;
						if (newLife > _playerController.full_life) {
							newLife = _playerController.full_life;
						}
						_playerController.life = newLife;
					}
					// Dying is only triggered when going below zero. From life 1 the result is 0
					// without Die; from life 0 it becomes -1, is clamped to 0 and Die is called.
					if (Input.GetKeyDown (KeyCode.KeypadMinus)) {
						int newLife = _playerController.life;
						newLife --;
						
						if (newLife < 0) {
							newLife = 0;
							_playerController.Die();
						}
						
						_playerController.life = newLife;
					}
					
					if (Input.GetKeyDown (KeyCode.KeypadMultiply)) {
						// Any volume other than exactly 1 becomes 1.
						if (AudioListener.volume == 1) {
							AudioListener.volume = 0;
						} else {
							AudioListener.volume = 1;
						}
					}
					
					// Swaps the in-game camera's culling mask between layerAll and
					// layerAll_Atmosferics.
					if (Input.GetKeyDown (KeyCode.Alpha1)) {
						
						if (_cameraAtmosferics) {
							_cameraAtmosferics = false;
							
							if (cameraSwap != null) {
								cameraSwap.cameraInGame.cullingMask = layerAll_Atmosferics;
							}
						}
						else {
							_cameraAtmosferics = true;
							
							
							if (cameraSwap != null) {
								cameraSwap.cameraInGame.cullingMask = layerAll;
							}
						}
						
					}
					
					if (Input.GetKeyDown (KeyCode.Alpha2)) {
						
						if (cameraEffects) {
							cameraEffects = false;
						}
						else {
							cameraEffects = true;
						}
						
						cam_efect1.enabled = cameraEffects;
						cam_efect2.enabled = cameraEffects;
						cam_efect3.enabled = cameraEffects;
						
						cameraGameObject.SendMessage("CameraSetEffect", cameraEffects);
					}
					
					if (Input.GetKeyDown (KeyCode.H)) {
						
						if (pruebas_showText) {
							pruebas_showText = false;
						}
						else {
							pruebas_showText = true;
						}
						
						guiTextPruebas.enabled = pruebas_showText;
						guiKills.enabled = pruebas_showText;
					}
				}
	
			} // end COMBAT || MOVE

			// Pausa
			if (Input.GetButtonDown("escape"))
			{
				// Skipar video y empezar.
				if (_startGame && state == State.CUTSCENE) {
					_startGame = false;
					StartCoroutine(StartGame2());
				}
				else {
					if (state != State.SPECIAL_FX) {
						// Opción para skipar videos en pruebas
						if (cutSceneManager.isStaticPlaying()) {
							cutSceneManager.EndStatic ();
						}
						else {
							if (Screen.lockCursor) {
								SetPause(true);
							}
						}
					}
				}
			}
			
			// Outside pruebas, cursor lock acts as the pause switch. Losing the lock while
			// unpaused pauses, or ends a static cutscene and relocks. Regaining the lock while
			// paused resumes.
			if (pruebas == false && state != State.CUTSCENE && cameraInGame.enabled && state != State.SPECIAL_FX) {
				if (Screen.lockCursor == false && _paused == false) {
					// Opción para skipar videos en pruebas
					if (cutSceneManager.isStaticPlaying()) {
						cutSceneManager.EndStatic ();
						Screen.lockCursor = true;
					}
					else {
						SetPause(true);
					}
				}
				
				if (Screen.lockCursor && _paused == true) {
					SetPause(false);
				}
			}
		}
		// iniciar
		else {
			// Space starts on NORMAL difficulty, the same as normalListener.
			if (Input.GetButtonDown ("Space")) {
				
				gameConfigManager.dificult = GameConfigManager.Dificult.NORMAL;
				_hasStart = true;
				_enemyManager.RefreshbyDificult();
				StartCoroutine (StartGame ());
			}
		}
		
		// Actualizar la posición del cursor
		Vector3 v = Input.mousePosition;
		float z = guiMouse.transform.position.z;
		v.x /= Screen.width;
		v.y /= Screen.height;
		v.z = z;
		guiMouse.transform.position = v;

		
	} // end UPDATE
	
	
	/// <summary>
	/// Toggles SP and EN, keeps the button frame in step (0 for SP, 1 for EN) and repaints the
	/// current subtitles in the new language.
	/// </summary>
	protected void idiomaListener(Event e) {
		Debug.Log ("!!! idiomaListener");
		if (_idioma == Idioma.SP) {
			_idioma = Idioma.EN;
			idioma_btn.currentState = 1;
		} else {
			_idioma = Idioma.SP;
			idioma_btn.currentState = 0;
		}
		
		PintarSubtitulo ();
	}
	
	void OnApplicationQuit()
	{
		// Undoes the time scale of 0 that SetPause sets.
		Time.timeScale = 1;
	}
	
	void OnMouseDown() {
		Debug.LogError("GameManager::OnMouseDown");
		Screen.lockCursor = true;
	}
	
	/// <summary>
	/// Pausing saves the current state into _oldState before switching to DISABLED, and resuming
	/// restores it. Time scale 0 also stops deltaTime-based logic and coroutines waiting on
	/// WaitForSeconds, which uses scaled time. Music only restarts on resume once the intro has
	/// finished (_startGame false).
	/// </summary>
	protected virtual void SetPause(bool pause)
	{
		// En estos estados no se puede pausar
		if (state == State.SPECIAL_FX || state == State.DEAD) {
			return;
		}
		
		if (pause)
		{
			MouseShow(true);
			_paused = true;
			Screen.lockCursor = false;
			
			menuPause.visible = true;
			_oldState = state;
			state = State.DISABLED;
			musicManager.OFF();
			
			if (frenesy) {
				frenesy_fx.Stop ();
			}
			
			Time.timeScale = 0f;
			AudioListener.volume = 0;
		} else
		{
			MouseShow(false);
			
			_paused = false;
			
			if (pruebas == false) {
				Screen.lockCursor = true;
			}
			
			menuPause.visible = false;
			state = _oldState;
			if (_startGame == false && musicManager != null) {
				musicManager.ON();
			}
		
			if (frenesy) {
				frenesy_fx.Play ();
			}
			
			Time.timeScale = 1f;
			AudioListener.volume = 1;
			
		}
	}

	public void OnWinTrigger ()
	{
		Debug.Log ("GameManager:Win");
		StartCoroutine(WinCoroutine());
	}
	
	/// <summary>
	/// The level loads after 2 s, before the 4 s fade has finished.
	/// </summary>
	protected IEnumerator WinCoroutine ()
	{
		Debug.Log ("GameManager:WinCoroutine1");
		cameraFade.FadeOut (4f);
		
		yield return new WaitForSeconds (2);
		
		Application.LoadLevel ("Win");
	}


	public virtual void ReSpawn()
	{
		StartCoroutine(ReSpawnCoroutine());
	}
	
	/// <summary>
	/// Order matters: the ability states are reset and frenzy is undone before `ira = 0`, so the
	/// setter recomputes the HUD ability states from the reset values. The spawn pose comes from
	/// the checkpoint read before _checkPointManager.Reset runs.
	/// </summary>
	protected void DoSpawn()
	{
		CheckPoint _checkPoint = _checkPointManager.current;

		_enemyManager.Reset();
		_checkPointManager.Reset();
		_cameraController.Reset(_checkPointManager.current.cameraSpawn);
		_playerTransform.position = _checkPoint.playerSpawn.position;
		_playerTransform.rotation = _checkPoint.playerSpawn.rotation;
		_playerController.Reset();
		playerController.SetColor(_checkPoint.color1, _checkPoint.color2);
		attackPositions.playerDistanceMin = _checkPoint.playerDistanceMin;
		attackPositions.playerDistanceRange = _checkPoint.playerDistanceRange;
		_habilityManager.Reset();
		
		UnDoFrenesy();
		
		ira = 0;
	}
	
	/// <summary>
	/// Selects the checkpoint first, so DoSpawn reads it as the current one.
	/// </summary>
	public void Spawn(int checkPointNum)
	{
		_checkPointManager.setCheckPoint(checkPointNum);
		DoSpawn();
	}
	
	/// <summary>
	/// Respawn timeline: fade out 0.2 s and wait 1 s, switch to the game-over camera with the HUD
	/// hidden and the death texture shown, and reset the world the same way DoSpawn does while
	/// hidden. After camGameOverTime it fades back to the in-game camera in MOVE. With the defaults
	/// the whole sequence takes about 6.5 s.
	/// </summary>
	protected IEnumerator ReSpawnCoroutine()
	{
		// Fundir a negro
		cameraFade.FadeOut(0.2f);
		yield return new WaitForSeconds(1);
		
		// Mostramos la camara del Game Over
		cameraInGame.enabled = false;
		cameraGameOver.enabled = true;

		// Esconder el HUD
		guiInterfaz.visible = false;
		cameraGUI.enabled = false;
		
		if (cameraSwap != null) {
			cameraSwap.CamGameOver();
		}
		cameraFade.FadeIn();
		cameraFade.showDeadTexture = true;
		
		CheckPoint _checkPoint = _checkPointManager.current;

		_enemyManager.Reset();
		_checkPointManager.Reset();
		_cameraController.Reset(_checkPointManager.current.cameraSpawn);
		_playerTransform.position = _checkPoint.playerSpawn.position;
		_playerTransform.rotation = _checkPoint.playerSpawn.rotation;
		_playerController.Reset();
		playerController.SetColor(_checkPoint.color1, _checkPoint.color2);
		attackPositions.playerDistanceMin = _checkPoint.playerDistanceMin;
		attackPositions.playerDistanceRange = _checkPoint.playerDistanceRange;
		_habilityManager.Reset();
		
		UnDoFrenesy();
		
		ira = 0;
		
		yield return new WaitForSeconds(camGameOverTime);
		
		cameraFade.FadeOut(0.2f);
		yield return new WaitForSeconds(0.5f);
		
		cameraInGame.enabled = true;
		cameraGameOver.enabled = false;
		cameraFade.showDeadTexture = false;
		
		if (cameraSwap != null) {
			cameraSwap.CamGame();
		}
		cameraFade.FadeIn(0.3f);
		
		// Mostramos la cámara y jugador normal
		state = State.MOVE;
		
		// Mostramos el HUD
		guiInterfaz.visible = true;
		cameraGUI.enabled = true;
		
	}
	
	/// <summary>
	/// Yields for one second and then two more, three in all.
	/// </summary>
	protected IEnumerator Travelling()
	{
		yield return new WaitForSeconds(1);
		yield return new WaitForSeconds (2);
	}
	
	// Para el control de la IRA
	protected float _ira;
	/// <summary>
	/// Seconds since the last rage tick; reset by Update and by every state assignment.
	/// </summary>
	protected float _ira_time;
	protected float _frenesy_duration;
	protected bool _frenesy;
	protected AnimationPlay.SwordHand _frenesy_initialHand;

	/// <summary>
	/// Clamps to [0,100] and updates the bar. Then, for Defragacion and frenzy (unless OFF), a
	/// threshold strictly below the meter makes NEEDPOWER READY or signals power during cooldown.
	/// Otherwise a cooldown is told it lacks power, and any other state becomes NEEDPOWER. For
	/// example, a threshold of 50 with `ira` at 50 turns READY back to NEEDPOWER; at 51 it stays
	/// READY.
	/// </summary>
	public float ira { 
		set {
			if (value > 100) {
				_ira = 100;
			}
			else if (value < 0) {
				_ira = 0;
			}
			else {
				_ira = value;
			}
			
			barraIra.SetValue (_ira, 100f);
			
			// Actualizar el estado de las habilidades en el hud
			// Skip si no está equipado
			if (_habilityManager.habDefragacion.state != Hability.State.OFF) {
				if (_habilityManager.habDefragacion.ira < _ira) {
					if (_habilityManager.habDefragacion.state == Hability.State.NEEDPOWER) {
						_habilityManager.habDefragacion.state = Hability.State.READY;
					}
					else if (_habilityManager.habDefragacion.state == Hability.State.COLDOWN) {
						_habilityManager.habDefragacion.YesPowerInColdDown ();
					}
				}
				else {
					if (_habilityManager.habDefragacion.state == Hability.State.COLDOWN) {
						_habilityManager.habDefragacion.NotPowerInColdDown();
					}
					else {
						_habilityManager.habDefragacion.state = Hability.State.NEEDPOWER;
					}
				}
			}
			
			if (_habilityManager.habFrenesy.state != Hability.State.OFF) {
				if (_habilityManager.habFrenesy.ira < _ira) {
					if (_habilityManager.habFrenesy.state == Hability.State.NEEDPOWER) {
						_habilityManager.habFrenesy.state = Hability.State.READY;
					}
					else if (_habilityManager.habFrenesy.state == Hability.State.COLDOWN) {
						_habilityManager.habFrenesy.YesPowerInColdDown();
					}
				}
				else {
					if (_habilityManager.habFrenesy.state == Hability.State.COLDOWN) {
						_habilityManager.habFrenesy.NotPowerInColdDown();
					}
					else {
						_habilityManager.habFrenesy.state = Hability.State.NEEDPOWER;
					}
				}
			}
		}
		get {
			return _ira;
		}
	}
	
	/// <summary>
	/// Shows the alert box; `points` only appears in the log message.
	/// </summary>
	public void Alert_Points(string title, string msg, int points) {
		Debug.Log ("!!!! GameManager::Alert " + points);
		
		guiAlert.visible = true;
		guiAlert_title.text = title;
		guiAlert_msg.text = msg;
		guiAlert.visible = true;
	}
	
	/// <summary>
	/// Only READY uses a potion: it adds 5 life, then goes to NEEDPOWER if no potions remain and to
	/// COLDOWN otherwise. The other two states give the CantUse feedback.
	/// </summary>
	protected void DoPotion() {
		switch (_habilityManager.habPotion.state) {
		case Hability.State.NEEDPOWER:
			StartCoroutine (CantUse());
			break;
		case Hability.State.COLDOWN:
			StartCoroutine (CantUse());
			break;
		case Hability.State.READY:
			_playerController.PotionUse();
			_playerController.life += 5;
			
			if (_playerController.potions == 0) {
				_habilityManager.habPotion.state = Hability.State.NEEDPOWER;
			}
			else {
				_habilityManager.habPotion.state = Hability.State.COLDOWN;
			}
			
			break;
		}
	}
	
	/// <summary>
	/// Called from Start, from every respawn, when entering CUTSCENE or DEAD, and when rage runs
	/// out. It always puts frenzy back to NEEDPOWER and shows the machete in its home position.
	/// </summary>
	public void UnDoFrenesy() {
		
		_habilityManager.habFrenesy.state = Hability.State.NEEDPOWER;
		
		frenesy_fx.Stop();
		
		_frenesy = false;
		cameraController.DoTurbulence (AnimationPlay.ActionDirection.LEFT, 0.5f, 0.3f, 0.2f);
		playerController.FrenesiOFF();
		playerController.macheteHome.renderer.enabled = true;
		playerController.macheteLeft.renderer.enabled = false;
		playerController.macheteRight.renderer.enabled = false;
	}

	public void DamageMagic()
	{
		magicDamage_fx.Play();
	}
	
	/// <summary>
	/// Shows the red HUD colour for HUD_time seconds. Overlapping calls can restore green early,
	/// because each call restores it on its own timer.
	/// </summary>
	IEnumerator CantUse() {
		
		hudGuiColorVerde.active = false;
		hudGuiColorRojo.active = true;
		
		
		_playerController.soundController.Play("noFrenesy");
		  
		yield return new WaitForSeconds (HUD_time);
		
		hudGuiColorVerde.active = true;
		hudGuiColorRojo.active = false;
		
	}
	


	/// <summary>
	/// Frenzy cinematic, about 4.2 s long. It runs in SPECIAL_FX, which blocks pause, Escape and
	/// ability input, and moves the camera to frenzyCam. The machete appears in the hand opposite
	/// swordHand, and _frenesy turns on after 2 s. The camera is then restored and the state
	/// returns to COMBAT. During the sequence the rage tick uses the non-combat rate, since the
	/// state is not COMBAT.
	/// </summary>
	IEnumerator Ralentizador_frenesy () {
		_oldState = State.COMBAT;
		state = State.SPECIAL_FX;
		
		 _playerAnimation.SetFrenesy();
		
		Vector3 originalPos = _cameraTransform.position;
		Quaternion originalRotation = _cameraTransform.rotation;
		
		_sangreManager.Hide ();
		
		_cameraTransform.position = _playerController.frenesyCam.position;
		_cameraTransform.rotation = _playerController.frenesyCam.rotation;
		
		// Animación comienza
		yield return new WaitForSeconds (0.5f);
		
		playerController.frenesiFuegoBrazoL.renderer.enabled = true;
		_playerController.frenesiFuegoBrazoR.renderer.enabled = true ;

		playerController.soundController.Play ("fuego");
		// Animación
		yield return new WaitForSeconds (1.5f);
		
		playerController.soundController.Play ("kyoda");
		playerController.macheteHome.renderer.enabled = false;
		
		if (playerController.swordHand == AnimationPlay.SwordHand.RIGHT_HAND) {
			playerController.macheteLeft.renderer.enabled = true;
		}
		else {
			playerController.macheteRight.renderer.enabled = true;
		}
		 
		 _frenesy_duration = _habilityManager.frenesy_duration;
		
		_frenesy = true;
		frenesy_fx.Play ();
		
		yield return new WaitForSeconds (1.5f);
		
		
		playerController.soundController.Play ("fuego");
		
		cameraController.DoTurbulence (AnimationPlay.ActionDirection.RIGHT, 0.5f, 0.5f, 0.5f);

		
		yield return new WaitForSeconds (0.2f);
		
		
		playerController.FrenesiON ();
		
		yield return new WaitForSeconds (0.5f);

		_cameraTransform.position = originalPos;
		_cameraTransform.rotation = originalRotation;
		_playerController.frenesiFuegoBrazoL.renderer.enabled = false;
		_playerController.frenesiFuegoBrazoR.renderer.enabled = false;
		_sangreManager.Show ();
		_oldState = State.MOVE;
		state = State.COMBAT;
		
		yield return new WaitForSeconds (0.5f);
	}
	
	/// <summary>
	/// READY frenzy only starts in COMBAT and away from checkpoint id 4. It is set to COLDOWN
	/// immediately, before the cinematic runs.
	/// </summary>
	protected void DoFrenesy(){
		switch (_habilityManager.habFrenesy.state) {
		case Hability.State.NEEDPOWER:
			StartCoroutine (CantUse());
			break;
		case Hability.State.COLDOWN:
			StartCoroutine (CantUse());
			break;
		case Hability.State.READY:
			if (state == State.COMBAT && _checkPointManager.current.idCheckPoint != 4) {
				_habilityManager.habFrenesy.state = Hability.State.COLDOWN;
				StartCoroutine (Ralentizador_frenesy());
			}
			else {
				StartCoroutine (CantUse());
			}
			
			break;
		}
	}
	
	/// <summary>
	/// Only READY changes anything, moving to COLDOWN. The other states give no feedback.
	/// </summary>
	protected void DoDefragacion(){
		switch (_habilityManager.habDefragacion.state) {
		case Hability.State.NEEDPOWER:
			break;
		case Hability.State.COLDOWN:
			break;
		case Hability.State.READY:
			_habilityManager.habDefragacion.state = Hability.State.COLDOWN;
			break;
		}
	}
	
	public bool frenesy {
		get { return _frenesy; }
	}

	public void MusicUpdate(bool mute) {
		StartCoroutine (MusicSwap(mute));
	}
	
	/// <summary>
	/// Unless muted, first fires the "CheckPoint" musical event. It then fades the three music
	/// layers over 0.5 s and reinitialises the music after 1 s.
	/// </summary>
	protected IEnumerator MusicSwap(bool mute) {
		if (!mute) {
			musicManager.MusicalEvent ("CheckPoint", false);
		}
		
		musicManager.MuteAmbient(0.5f);
		musicManager.MuteCombat(0.5f);
		musicManager.MuteMove(0.5f);
		
		yield return new WaitForSeconds (1);
		
		musicManager.Inicialize();
	}
	
	public bool antorcha {
		// Acts only on a real change. Turning it on enables the torch fog and hierarchy and moves
		// the sword to the right hand; turning it off does not move the sword back.
		set {
			if (_antorcha != value) {
				if (value == true) {
					fogAntorcha.active = true;
					antorchaTransfrom.gameObject.SetActiveRecursively(true);
					playerController.SwordSwap (AnimationPlay.SwordHand.RIGHT_HAND);
				}
				else {
					fogAntorcha.active = false;
					antorchaTransfrom.gameObject.SetActiveRecursively(false);
				}
				
				_antorcha = value;
			}
		}
		get {
			return _antorcha;
		}
	}
	
	public bool fog {
		set {
			if (_fog != value) {
				_fog = value;
			}
		}
		get {
			return _fog;
		}
	}
	
	// EVENTOS
	
	public static GameManager GetInstance ()
	{
		return _instance;
	}
	
	public void Dialogo (Dialogo dialogo) {
		Debug.Log ("GameManager::Dialogo ");
		_practicaManager.MostrarDialogo (dialogo);
	}
	
	public void NextDialogo () {
		Debug.Log ("GameManager::NextDialogo");
		cutSceneManager.NextDialogo ();
	}
	
	public void EndDialogo () {
		Debug.Log ("GameManager::EndDialogo");
		cutSceneManager.EndDialogo ();
	}
	
	protected string line1sp;
	protected string line2sp;
	protected string line3sp;
	
	protected string line1en;
	protected string line2en;
	protected string line3en;
	
	public void MostrarSubtitulo(string line1sp, string line1en, string line2sp, string line2en, string line3sp, string line3en) {
		this.line1sp = line1sp;
		this.line2sp = line2sp;
		this.line3sp = line3sp;
		this.line1en = line1en;
		this.line2en = line2en;
		this.line3en = line3en;
		
		PintarSubtitulo ();
	}
	
	/// <summary>
	/// Hiding clears the displayed text but keeps the stored lines, so showing again repaints them.
	/// </summary>
	public void MostrarSubtitulo(bool active, float blending) {
		barraCine.visible = active;
		subtitulos.visible = active;
		
		if (active == false) {
			subtitleText1.text = "";
			subtitleText2.text = "";
		}
		else {
			PintarSubtitulo ();
		}
	}
	
	/// <summary>
	/// Reads the stored lines for the current language, so it is called again whenever the language
	/// changes.
	/// </summary>
	protected void PintarSubtitulo() {
		if (_idioma == Idioma.SP) {
			subtitleText1.text = line1sp;
			subtitleText2.text = line2sp;
		} else {
			subtitleText1.text = line1en;
			subtitleText2.text = line2en;
		}
	}
	
	protected void guiAcceptListener(Event e) {
		guiAlert.visible = false;
	}
	
	public void Alert(string title, string msg) {
		Debug.Log ("!!!! GameManager::Alert");
		guiAlert.visible = true;
		guiAlert_title.text = title;
		guiAlert_msg.text = msg;
		guiAlert.visible = true;
	}

#region IEventDispatcher implementation

		/// <summary>
		/// Listener calls are forwarded to the dispatcher created in Awake.
		/// </summary>
		public void AddEventListener (string eventType, ProcessHandler processHandler)
        {
            _eventDispatcher.AddEventListener(eventType, processHandler);
        }

        public void RemoveEventListener (string eventType, ProcessHandler processHandler)
        {
            _eventDispatcher.RemoveEventListener(eventType, processHandler);
        }

        public void dispatchEvent (string eventType)
        {
            _eventDispatcher.dispatchEvent(eventType);
        }

#endregion

#region Pause
	
	/// <summary>
	/// Resets the button to OUT after resuming.
	/// </summary>
	protected void resumeListener(Event e) {
		SetPause (false);
		((Button)e.target).buttonState = Button.ButtonState.OUT;
	}

	/// <summary>
	/// Each difficulty listener sets the difficulty, marks the game as started, refreshes the
	/// enemies for that difficulty and runs the intro.
	/// </summary>
	protected virtual void easyListener(Event e){
		Debug.Log ("easyListener");
		gameConfigManager.dificult = GameConfigManager.Dificult.EASY;
		_hasStart = true;
		_enemyManager.RefreshbyDificult();
		StartCoroutine (StartGame ());
	}
	
	protected virtual void normalListener(Event e){
		gameConfigManager.dificult = GameConfigManager.Dificult.NORMAL;
		_hasStart = true;
		_enemyManager.RefreshbyDificult();
		StartCoroutine (StartGame ());
	}
	
	protected virtual void hardListener(Event e){
		gameConfigManager.dificult = GameConfigManager.Dificult.HARD;
		_hasStart = true;
		_enemyManager.RefreshbyDificult();
		StartCoroutine (StartGame ());
	}
	
	protected void exitListener(Event e){
		Application.LoadLevel("StartMenu");
		((Button)e.target).buttonState = Button.ButtonState.OUT;
	}

#endregion
	
	/// <summary>
	/// Only touches the cursor texture when the requested visibility differs from the current one.
	/// </summary>
	public void MouseShow(bool show) {
		if (show != _mouseShow) {
			_mouseShow = show;
			guiMouse.enabled = _mouseShow;
		}
	}
	
	protected bool _mouseShow;
}
