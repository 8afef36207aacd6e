/*
 * Runs the survival mode of the game on top of GameManager. Start resets the managers, UI, player
 * and camera to the current checkpoint, then takes one of two paths. With pruebas off, StartGame
 * plays the intro cutscene and starts enemy waves about ten seconds later. With pruebas on,
 * SetMoveState enters play almost at once. The difficulty buttons also lead into StartGame.
 * ReSpawn does not revive the player: it stores kills and round in SurvivalPoints and loads the
 * EndSurvival scene.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;

public class GameManagerSurvival : GameManager {
	
	public GameObject luces;
	public Transform linterna;
	public SurvivalSpawn survivalSpawn;
	public GameObject survivalTornado;
	public SurvivalPoints survivalPoints;
	
	/// <summary>
	/// Filled in Start. Tornado loops over this array, so it needs Start to have run first.
	/// </summary>
	private ParticleEmitter[] _tornadoEmitters;
	
	/// <summary>
	/// Turns emission on or off for every particle emitter under survivalTornado.
	/// </summary>
	public void Tornado(bool enabled)
	{
		ParticleEmitter emitter;
		foreach(ParticleEmitter e in _tornadoEmitters)
		{
			emitter = e as ParticleEmitter;
			emitter.emit = enabled;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		_tornadoEmitters = survivalTornado.GetComponentsInChildren<ParticleEmitter>();
		Tornado(false);
		
		guiKills.enabled = false;
		
		cameraGUI.enabled = false;
		
		_startGame = true;
		
		cameraFade.FadeOut(0);
		
		_sangreManager 			= SangreManager.GetInstance();	
		_habilityManager		= HabilityManager.GetInstance();
		_npcManager			= NpcManager.GetInstance();
		_checkPointManager		= CheckPointManager.GetInstance();
				
		// Each object in activeSripts has its IActivable component switched on. The cast gives
		// null for an object without one.
		for (int i=0;i<activeSripts.Length;i++)
		{	
			(activeSripts[i].GetComponent(typeof(IActivable)) as IActivable).enableScript = true;
		}
		
		guiAlert.visible = false;
		
		barraCine.visible 	= false;
		barraVida.enabled 	= false;
		
		// The player and the camera both start from the spawn points of the checkpoint
		// CheckPointManager currently holds.
		_playerTransform.position = _checkPointManager.current.playerSpawn.position;
		_playerTransform.rotation = _checkPointManager.current.playerSpawn.rotation;
		
		_playerController.potions = _playerController.startPotions;
		_cameraController.Reset(_checkPointManager.current.cameraSpawn);
		
		_playerController.frenesiFuegoBrazoL.renderer.enabled = false;
		_playerController.frenesiFuegoBrazoR.renderer.enabled = false;
		
		// Input stays DISABLED until StartGame or SetMoveState sets MOVE.
		_oldState = State.CUTSCENE;			
		state = State.DISABLED;
	
		musicManager.OFF();
	
		ira		= 0;
		UnDoFrenesy();
	
		StartCoroutine(LipDat());
		
		guiAlert_acept_btn.AddEventListener(Button.EVENT_ONPRESS, guiAcceptListener);	
		idioma_btn.AddEventListener(Button.EVENT_ONPRESS,idiomaListener);
		
		resume_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, resumeListener);
		exit_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, exitListener);
		easy_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, easyListener);
		normal_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, normalListener);
		hard_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, hardListener);
				
		IA_Transition.Init();
		guiTextPruebas.text 	= "UnderTown 050 - Dalnedex.com\n";
		guiTextPruebas.text 	  += "=========================\n";
		guiTextPruebas.text 	  += "[H] show/Hide help\n";
		guiTextPruebas.text 	  += "[F1-F5] load level\n";
		guiTextPruebas.text 	  += "[/] + energi\n";
		guiTextPruebas.text 	  += "[+] + life\n";
		guiTextPruebas.text 	  += "[-] - life\n";
		guiTextPruebas.text 	  += "[*] on/off sound\n";
		guiTextPruebas.text 	  += "[1] enable/disable atmosferics effects\n";
		guiTextPruebas.text 	  += "[2] enable/disable camera effects\n";
		
	
		
		// Follows the instant FadeOut(0) above, so the scene fades in from black over one second.
		cameraFade.FadeIn(1);
	
		// The pruebas path shows cameraGUI, leaves the cursor unlocked, turns music on now and
		// skips the logo and intro.
		if(!pruebas)
		{
			Screen.showCursor	= false;
			logo.enabled		= true;	
			Screen.lockCursor 	= true;	
		
			StartCoroutine(StartGame());
		}
		else
		{
			cameraGUI.enabled	= true;
			Screen.lockCursor = false;	
				
			if(cameraSwap != null)
				cameraSwap.CamGame();
			
			cameraFade.FadeIn(2);
				
			musicManager.ON();
				
			_startGame 	= false;
			
			StartCoroutine(SetMoveState());
		}
	}
	
	
	/// <summary>
	/// Overridden with an empty body, so calls to it do nothing in this mode.
	/// </summary>
	protected override void SetPause(bool pause)
	{
	}
	
	
	/// <summary>
	/// Fades in, waits 1.5 seconds, then allows movement and starts the waves.
	/// </summary>
	protected override IEnumerator SetMoveState()
	{
		cameraFade.FadeIn(2);
		yield return new WaitForSeconds(1.5f);
		
		_hasStart = true;
		state = State.MOVE;
		survivalSpawn.InitSurvivalMode();
	}
	
	/// <summary>
	/// Timeline: fade out, 1 second, hide the logo and start menu, swap to the game camera, MOVE,
	/// 0.5 seconds, the "introSurvival" cutscene, 0.5 seconds, fade in and music, 8 seconds, then
	/// waves and the kill counter. That is about 10 seconds in all.
	/// </summary>
	protected override IEnumerator StartGame()
	{
		_hasStart = true;
		
		_oldState = State.MOVE;
		
		state = State.CUTSCENE;
		
		cameraFade.FadeOut(1);
		yield return new WaitForSeconds(1);
		
		logo.enabled			= false;
		
		menuStart.visible		= false;
		Screen.lockCursor 		= true;	
		MouseShow(false);
			
		
		if(cameraSwap != null)
			cameraSwap.CamGame();
		
		_startGame 				= false;
		
		state = State.MOVE;
		
		yield return new WaitForSeconds(0.5f);
		
		_cutSceneManager.Play("introSurvival");
		
		yield return new WaitForSeconds(0.5f);
		
		cameraFade.FadeIn(1);
	
		musicManager.ON();
	
		yield return new WaitForSeconds(8);
		
		
		survivalSpawn.InitSurvivalMode();
		
		guiKills.enabled = true;
	}
	
	/// <summary>
	/// Overridden to end the run instead of placing the player back at a checkpoint.
	/// </summary>
	public override void ReSpawn()
	{
		StartCoroutine(EndSurvival());
	}
	
	IEnumerator EndSurvival()
	{
		cameraFade.FadeOut(1);
		yield return new WaitForSeconds(2.5f);
		
		// These must be written before LoadLevel. EndSurvivalManager reads them in its Start after
		// the load.
		SurvivalPoints.GetInstance().survivalKills = _enemyManager.kills;
		SurvivalPoints.GetInstance().survivalRound = survivalSpawn.round;
		
		Application.LoadLevel("EndSurvival");
	}
	
	
	/// <summary>
	/// Each difficulty listener stores a text label on survivalPoints, sets the configured
	/// difficulty, refreshes enemies for it and runs StartGame. The normal and hard listeners
	/// differ only in their values and in not logging.
	/// </summary>
	protected override void easyListener(Event e)
	{
		Debug.Log("easyListener");
		survivalPoints.dificult = "in easy";
		gameConfigManager.dificult = GameConfigManager.Dificult.EASY;
		_hasStart = true;
		_enemyManager.RefreshbyDificult();
		StartCoroutine(StartGame());
	}
	
	protected override void normalListener(Event e)
	{
		survivalPoints.dificult = "in normal";
		gameConfigManager.dificult = GameConfigManager.Dificult.NORMAL;
		_hasStart = true;
		_enemyManager.RefreshbyDificult();
		StartCoroutine(StartGame());
	}
	
	protected override void hardListener(Event e)
	{
		survivalPoints.dificult = "in hard";
		gameConfigManager.dificult = GameConfigManager.Dificult.HARD;
		_hasStart = true;
		_enemyManager.RefreshbyDificult();
		StartCoroutine(StartGame());
	}
}
