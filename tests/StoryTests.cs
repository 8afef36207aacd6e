using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using S = GameManager.State;
using D = GameConfigManager.Dificult;

// The story level's jobs and the wrath, ability, music and language rules, in Level1
// as the example builds it: the story start from its menu, or the dev start (`set GameManager pruebas true`: MOVE at 1.5 s).
public class StoryTests
{
	static GameManager gm { get { return GameManager.GetInstance(); } }

	static string Shown(params string[] commands) { return Play.Do(commands.Concat(new[] { "screen" }).ToArray()); }

	static void Dev(params string[] sets)
	{
		Host.Start("Level1");
		Play.Do(sets.Concat(new[] { "set GameManager pruebas true", "wait 1.6" }).ToArray());
		Assert.Equal(S.MOVE, gm.state);
	}

	static void Pisar(float x, float z) { gm.playerTransform.position = new Vector3(x, 0, z); }

	static bool Activo(Hability h, string child) { return h.transform.FindChild(child).gameObject.active; }

	// A difficulty button or Space sets the difficulty and hides the menu; movie 0 plays with its
	// audio after the 1 s fade; its end (2 s while pruebasReducirDuracionVideo) or escape stops it and the static "intro"
	// cut-scene plays (cinema bars, HUD hidden) with the ambient music muted by its MUSIC_AMBIENT action
	// (the game turns the music on 1.8 s later).
	[Theory]
	[InlineData("press Space", D.NORMAL, "wait 3.1")]
	[InlineData("click easy_btn", D.EASY, "press escape")]
	[InlineData("click normal_btn", D.NORMAL, "press escape")]
	[InlineData("click hard_btn", D.HARD, "press escape")]
	public void StoryStart_DifficultyMovieIntro(string input, D dificult, string end)
	{
		Host.Start("Level1");
		Play.Do("wait 0.1", input);
		Assert.Equal(dificult, gm.gameConfigManager.dificult);
		string s = Shown("wait 1.1");
		Assert.Contains("movie intro", s);
		Assert.Contains("audio CutSceneManager: intro_audio", s);
		Assert.DoesNotContain("texture easy_btn", s);
		s = Shown(end, "wait 0.5");
		Assert.DoesNotContain("movie intro", s);
		Assert.Contains("texture cine_arriba", s);
		Assert.DoesNotContain("texture barraVida", s);
		Assert.DoesNotContain("audio AMBIENT", s);
		Assert.True(CutSceneManager.GetInstance().isStaticPlaying());
		Assert.Equal(S.CUTSCENE, gm.state);
	}

	// The end of a DINAMIC cut-scene (the scene's "test", 2 s after the start) during the STATIC "intro" leaves the intro's
	// look: HUD hidden, its subtitles shown.
	[Fact]
	public void DinamicEnd_KeepsStaticCutSceneLook()
	{
		Host.Start("Level1");
		string s = Shown("press Space", "wait 1.1", "press escape", "wait 9");
		Assert.Contains("text subtitulo1: You've come, Yeah!", s);
		Assert.False(gm.guiInterfaz.visible || gm.mainMenu.visible);
	}

	// In play (story start, intro cancelled once it can be) escape pauses: menu shown, time and sound stopped, DISABLED;
	// resume gives MOVE back; exit loads StartMenu.
	[Fact]
	public void Pause_ResumeThenExit()
	{
		Host.Start("Level1");
		Play.Do("wait 0.1", "press Space", "wait 1.1", "press escape", "wait 5.2", "press escape", "wait 1.2");
		Assert.Equal(S.MOVE, gm.state);
		string s = Shown("press escape", "wait 0.5");
		Assert.Contains("texture pausa", s);
		Assert.Contains("texture resume_btn", s);
		Assert.Equal(S.DISABLED, gm.state);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		s = Shown("click resume_btn");
		Assert.DoesNotContain("texture pausa", s);
		Assert.Equal(S.MOVE, gm.state);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, AudioListener.volume);
		Play.Do("press escape", "click exit_btn", "wait 0.02");
		Assert.Equal("StartMenu", Engine.loadedLevel);
		Assert.Equal(1f, Time.timeScale * AudioListener.volume);
	}

	// Each second the wrath falls 5 out of combat and rises 1 in combat; the bar's width follows (187 px full); the
	// frenzy slot needs power until the wrath passes its threshold.
	[Fact]
	public void Wrath_FallsAtRestRisesInCombat()
	{
		Dev();
		HabilityManager hm = HabilityManager.GetInstance();
		Play.Do("press KeypadDivide", "wait 1.3");
		Assert.Equal(5f, gm.ira);
		Pisar(3, 28);
		Play.Do("wait 2.5");
		Assert.Equal(S.COMBAT, gm.state);
		Assert.Equal(7f, gm.ira);
		Assert.Equal(13f, gm.barraIra.barraValue.pixelInset.width);
		Assert.Equal(Hability.State.NEEDPOWER, hm.habFrenesy.state);
		Assert.True(Activo(hm.habFrenesy, "needPower"));
		Play.Do("press KeypadDivide", "press KeypadDivide", "press KeypadDivide", "press KeypadDivide", "press KeypadDivide");
		Assert.Equal(Hability.State.READY, hm.habFrenesy.state);
		Assert.False(Activo(hm.habFrenesy, "needPower"));
	}

	// The potion gives 5 life and takes a potion (none left: NEEDPOWER; used then: red HUD and "noFrenesy").
	// Frenzy (Fire5 selects it) is refused out of combat; in combat, READY: SPECIAL_FX with the camera at frenesyCam,
	// fire on the arms, dual machetes and the overlay, then COMBAT again with frenzy attacks.
	[Fact]
	public void Abilities_PotionAndFrenzy()
	{
		Dev("set Player full_life 10");
		PlayerController pc = gm.playerController;
		HabilityManager hm = HabilityManager.GetInstance();
		Play.Do(Enumerable.Repeat("press KeypadMinus", 6).Concat(new[] { "press Space" }).ToArray());
		Assert.Equal(9, pc.life);
		Assert.Equal(0, pc.potions);
		Assert.Equal(Hability.State.NEEDPOWER, hm.habPotion.state);
		string s = Shown("press Space");
		Assert.Contains("texture hudGuiColorRojo", s);
		Assert.Contains("audio SoundEmitter(Clone): noFrenesy", s);
		Assert.DoesNotContain("texture hudGuiColorRojo", Shown("wait 0.6"));

		Play.Do(Enumerable.Repeat("press KeypadDivide", 8).Concat(new[] { "press Fire5" }).ToArray());
		Assert.Equal(1, hm.selected);
		Assert.Contains("texture hudGuiColorRojo", Shown("press Space"));
		Assert.Equal(S.MOVE, gm.state);
		Play.Do("wait 0.6");
		Pisar(3, 28);
		Play.Do("wait 0.1", "press Space", "wait 0.1");
		Assert.Equal(S.SPECIAL_FX, gm.state);
		Assert.Equal(pc.frenesyCam.position, gm.cameraTransform.position);
		Assert.True(gm.player.animation.IsPlaying("frenesy"));
		Play.Do("wait 2");
		Assert.True(pc.frenesiFuegoBrazoL.renderer.enabled && pc.macheteLeft.renderer.enabled);
		Assert.False(pc.macheteHome.renderer.enabled);
		Assert.Contains("texture frenesy_fx", Shown());
		Play.Do("wait 2.2");
		Assert.Equal(S.COMBAT, gm.state);
		Assert.False(pc.frenesiFuegoBrazoL.renderer.enabled);
		Assert.True(gm.frenesy);
		Play.Do("press Fire1");
		Assert.True(gm.player.animation.IsPlaying("frenesy_ataque1") || gm.player.animation.IsPlaying("frenesy_ataque2"));
	}

	// On reaching a checkpoint (F2 warp to CP1) the difficulty sets the enemy attack pacing (EASY 2-5 s, NORMAL the
	// checkpoint's times, HARD one second less) and, as it resets, the summoner skeleton's life and invocations.
	[Theory]
	[InlineData(D.EASY, 2, 5, 2, 3)]
	[InlineData(D.NORMAL, 6, 8, 4, 10)]
	[InlineData(D.HARD, 5, 7, 5, 20)]
	public void Difficulty_PacingAndSkeleton(D dificult, float min, float max, int life, int invocations)
	{
		Dev("set GameConfigManager dificult " + dificult, "set CheckPoint1 combat_time_min 6", "set CheckPoint1 combat_time_max 8");
		Play.Do("press F2");
		EnemyManager em = EnemyManager.GetInstance();
		BindingFlags f = BindingFlags.NonPublic | BindingFlags.Instance;	// the pacing is private to EnemyManager
		Assert.Equal(min, typeof(EnemyManager).GetField("_combat_time_min", f).GetValue(em));
		Assert.Equal(max, typeof(EnemyManager).GetField("_combat_time_max", f).GetValue(em));
		SkeletonController sk = CheckPointManager.GetInstance().current.enemies.OfType<SkeletonController>().Single();
		Assert.Equal(life, sk.life);
		Assert.Equal(invocations, sk.totInvoke);
	}

	// The language rule: in the pause menu the button switches the language (state 1) and back (state 0),
	// repainting the subtitle lines: the "antorcha" cut-scene's line has Spanish text only.
	[Fact]
	public void Language_RepaintsSubtitles()
	{
		Play.Story();
		Play.Do("press escape", "wait 0.5", "click idioma_btn", "click resume_btn");
		Assert.Equal(1, gm.idioma_btn.currentState);
		Pisar(0, 236);
		Play.Do("wait 0.7");
		Assert.Equal("", gm.subtitleText1.text);
		Play.Do("wait 5", "press escape", "wait 0.5", "click idioma_btn");
		Assert.Equal("This is a deadly place", gm.subtitleText1.text);
		Assert.Equal(0, gm.idioma_btn.currentState);
	}

	// The "alerta" XML cut-scene's ALERT action shows the alert with its title and message; accept hides it.
	[Fact]
	public void Alert_ShownThenAccepted()
	{
		Dev();
		Assert.DoesNotContain("texture alerta", Shown());
		Pisar(-8, -8);
		string s = Shown("wait 0.1");
		Assert.Contains("texture alerta", s);
		Assert.Contains("text alert_title: Alerta", s);
		Assert.Contains("text alert_msg: Cuidado con los esqueletos", s);
		s = Shown("click acept_btn");
		Assert.DoesNotContain("texture alerta", s);
		Assert.DoesNotContain("text alert_title", s);
	}

	// The "final" cut-scene's MOVIEPLAY action plays movie 1 with its audio after its 5 s.
	[Fact]
	public void MoviePlayAction_PlaysMovie()
	{
		Dev();
		Pisar(0, 256);
		Assert.DoesNotContain("movie", Shown("wait 4.9"));
		string s = Shown("wait 0.4");
		Assert.Contains("movie final", s);
		Assert.Contains("audio CutSceneManager: final_audio", s);
	}

	// In MOVE the checkpoint's move and ambient clips play; the SoundTrigger plays its musical event; combat brings
	// the combat clip in; a warp to another checkpoint loads its clips.
	[Fact]
	public void Music_ClipsPerStateEventAndCheckpoint()
	{
		Dev();
		string s = Shown();
		Assert.Contains("audio MOVE: move0", s);
		Assert.Contains("audio AMBIENT: ambient0", s);
		Assert.DoesNotContain("audio COMBAT", s);
		Pisar(0, 28);
		s = Shown("wait 0.5");
		Assert.Contains("audio MUSICAL_EVENT: evento11", s);
		Assert.Contains("audio COMBAT: combat0", s);
		s = Shown("press F3", "wait 0.1");
		Assert.Contains("audio MOVE: move2", s);
		Assert.Contains("audio AMBIENT: ambient2", s);
	}

	// MusicManager's fades: MOVE brings move and ambient in at 0.2/s; MuteAmbient(0.5) takes ambient out at 0.5/s; COMBAT
	// brings combat in and takes move out at 0.2/s; a source stops at 0; CUTSCENE keeps only ambient; DEAD stops all and
	// plays musical event 0.
	[Fact]
	public void MusicManager_FadesPerState()
	{
		Dev();
		MusicManager mm = gm.musicManager;
		float move = mm.MOVE.volume, amb = mm.AMBIENT.volume;
		Play.Do("wait 1");
		Assert.Equal(move + 0.2f, mm.MOVE.volume, 3);
		Assert.Equal(amb + 0.2f, mm.AMBIENT.volume, 3);
		mm.MuteAmbient(0.5f);
		amb = mm.AMBIENT.volume;
		Play.Do("wait 0.2");
		Assert.Equal(amb - 0.1f, mm.AMBIENT.volume, 3);
		gm.state = S.COMBAT;
		move = mm.MOVE.volume;
		Play.Do("wait 1");
		Assert.Equal(0.2f, mm.COMBAT.volume, 3);
		Assert.Equal(move - 0.2f, mm.MOVE.volume, 3);
		gm.state = S.CUTSCENE;
		Play.Do("wait 2");
		Assert.False(mm.MOVE.isPlaying || mm.COMBAT.isPlaying);
		Assert.True(mm.AMBIENT.isPlaying);
		gm.state = S.DEAD;
		Assert.Equal("evento0", mm.MUSICAL_EVENT.clip.name);
		amb = mm.AMBIENT.volume;
		Play.Do("wait 1");
		Assert.Equal(amb - 0.2f, mm.AMBIENT.volume, 3);
	}

	// SoundController.Play starts the named clip on a new SoundEmitter after its delay, a sound asked for meanwhile
	// too, and the emitter goes when the clip ends; PlayAt (the "esqueleto" cut-scene's SOUND action) plays one at the
	// cut-scene's point.
	[Fact]
	public void SoundEffects_EmitterAfterDelayThenGone()
	{
		Dev();
		gm.playerController.soundController.audios.First(a => a.name == "habSelect").delay = 0.2f;
		Assert.DoesNotContain("habSelect", Shown("press Fire5"));
		Assert.Contains("audio SoundEmitter(Clone): noFrenesy", Shown("press Space"));
		Assert.Contains("audio SoundEmitter(Clone): habSelect", Shown("wait 0.2"));
		Play.Do("wait 0.6");
		Assert.Null(Play.Obj("SoundEmitter(Clone)"));
		Pisar(-15, 48);
		Assert.Contains("audio SoundEmitter(Clone): esqueletoInvoka", Shown("wait 0.6"));
		Vector3 p = Engine.Objects().First(o => o.name == "point3" && o.transform.parent.name == "esqueleto").transform.position;
		Assert.Equal(p, Play.Obj("SoundEmitter(Clone)").transform.position);
	}

	// With pruebas, F1-F5 warp to checkpoints 0-4 (player at its spawn); keypad / adds 10 wrath, + and - change life,
	// * mutes; 1 swaps the camera's culling mask; 2 the camera effects; H shows the help. Overlays: HUDFPS, Rompible's
	// buttons, TestNPCLipsync (a talk after 1 s), the enemies' debug TextMesh (CheckPoint.showDebugState).
	[Fact]
	public void DevCheats_WarpsKeysOverlays()
	{
		Dev("set CheckPoint0 showDebugState true");
		Assert.Equal("IDLE", CheckPointManager.GetInstance().current.enemies[0].debugState.text);
		for (int i = 0; i < 5; i++)
		{
			Play.Do("press F" + (i + 1));
			CheckPoint cp = CheckPointManager.GetInstance().current;
			Assert.Equal(i, cp.idCheckPoint);
			Assert.Equal(cp.playerSpawn.position, gm.playerTransform.position);
		}
		Play.Do("press F1", "press KeypadDivide", "press KeypadMinus");
		Assert.Equal(10f, gm.ira);
		Assert.Equal(4, gm.playerController.life);
		Play.Do("press KeypadPlus", "press KeypadPlus", "press KeypadMultiply");
		Assert.Equal(5, gm.playerController.life);
		Assert.Equal(0f, AudioListener.volume);
		Play.Do("press KeypadMultiply", "press Alpha1", "press Alpha2");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(gm.layerAll_Atmosferics.value, gm.cameraInGame.cullingMask);
		Assert.True(gm.cam_efect1.enabled && gm.cam_efect3.enabled);
		string s = Shown("press H");
		Assert.Contains("text pruebas: UnderTown 050", s);
		Assert.Contains("text kills: Kills : 0", s);
		Assert.Equal("50.00 FPS", Play.Obj("HUDFPS").guiText.text);

		Play.Do("click Romper Izq");
		Assert.True(Play.Obj("barrilPruebas_roto_izquierda").animation.IsPlaying("Take 001"));
		Assert.False(Play.Obj("barrilPruebas_base").active);
		Play.Get<TestNPCLipsync>().enabled = true;
		Play.Do("wait 1.1");
		Assert.True(Play.Obj("NPC_enano").audio.isPlaying);
	}

	// The wrath's thresholds: a slot is READY only above its wrath (50 is not enough), the wrath is kept within 0-100, an
	// unequipped (OFF) slot stays OFF; in cooldown the slot shows need-power while short of wrath and is READY after its
	// time. A potion with potions left goes to cooldown, is refused there, and is READY again after 2 s.
	[Fact]
	public void WrathAndAbilityThresholds()
	{
		Dev("set Player startPotions 2");
		HabilityManager hm = HabilityManager.GetInstance();
		gm.ira = 50;
		Assert.Equal(Hability.State.NEEDPOWER, hm.habFrenesy.state);
		gm.ira = 51;
		Assert.Equal(Hability.State.READY, hm.habFrenesy.state);
		gm.ira = 150;
		Assert.Equal(100f, gm.ira);
		Assert.Equal(187f, gm.barraIra.barraValue.pixelInset.width);
		Assert.Equal(Hability.State.OFF, hm.habDefragacion.state);
		gm.ira = -3;
		Assert.Equal(0f, gm.ira);
		hm.habFrenesy.state = Hability.State.COLDOWN;
		gm.ira = 20;
		Assert.True(Activo(hm.habFrenesy, "needPower"));
		Assert.False(Activo(hm.habFrenesy, "colDown"));
		gm.ira = 80;
		Assert.False(Activo(hm.habFrenesy, "needPower"));
		Assert.True(Activo(hm.habFrenesy, "colDown"));
		Assert.Equal(Hability.State.COLDOWN, hm.habFrenesy.state);

		Play.Do("press KeypadMinus", "press Space");
		Assert.Equal(5, gm.playerController.life);
		Assert.Equal(Hability.State.COLDOWN, hm.habPotion.state);
		Play.Do("press KeypadMinus");
		Assert.Contains("texture hudGuiColorRojo", Shown("press Space"));
		Assert.Equal(4, gm.playerController.life);
		Play.Do("wait 2");
		Assert.Equal(Hability.State.READY, hm.habPotion.state);
		Assert.Equal(Hability.State.READY, hm.habFrenesy.state);
	}
}
