using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Cut-scenes in Level1 and the FX utilities, from the example's start: Space, escape skips
// the movie, escape cancels the intro once cancelable. The player is then set into the trigger zones ("<name>Trigger").
public class CutSceneTests
{
	static GameManager gm { get { return GameManager.GetInstance(); } }

	static void Jugando()
	{
		Play.Do("press Space", "wait 1.1", "press escape", "wait 5.2", "press escape", "wait 1.2");
		Assert.Equal(GameManager.State.MOVE, gm.state);
	}

	static void Pisar(float x, float z) { gm.playerTransform.position = new Vector3(x, 0, z); }

	static Vector3 Punto(string scene, string name)
	{
		return Engine.Objects().First(g => g.name == name && g.transform.parent.name == scene).transform.position;
	}

	static void Cerca(Vector3 esperado, Vector3 real) { Assert.True(Vector3.Distance(esperado, real) < 0.05f, esperado + " != " + real); }

	static bool Visible(string name) { return Play.Obj(name).active; }

	// STATIC "antorcha": CUTSCENE, HUD off, subtitle, music, camera and player on its points; End restores; DESTROY ran.
	[Fact]
	public void StaticCutScene_TakesTheScreen_EndGivesItBack()
	{
		Host.Start("Level1");
		Jugando();
		Pisar(0, 236);
		string s = Play.Do("wait 0.8", "screen");
		Assert.Equal(GameManager.State.CUTSCENE, gm.state);
		Assert.False(gm.guiInterfaz.visible);
		Assert.Contains("text subtitulo1: This is a deadly place", s);
		Assert.Contains("audio MUSICAL_EVENT: evento14", s);
		Cerca(Punto("antorcha", "camPos1"), gm.cameraTransform.position);
		Cerca(Punto("antorcha", "player"), gm.playerTransform.position);

		s = Play.Do("wait 4", "screen");
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Assert.True(gm.guiInterfaz.visible && gm.mainMenu.visible);
		Assert.DoesNotContain("subtitulo1", s);
		Assert.False(Visible("antorchaStop"));
	}

	// Rules: one action per frame (XML "regalo": POTIONADD, GOPLAY_PARTICLE, CAMERAANIM, WAIT 1, CAMERAANIM off); WAIT
	// holds the next one for its time; a DINAMIC scene leaves state and HUD alone.
	[Fact]
	public void OneActionPerFrame_WaitHolds_DinamicKeepsHud()
	{
		Host.Start("Level1");
		Jugando();
		int pociones = gm.playerController.potions;
		ParticleEmitter fuego = Play.Obj("antorcha_fuego").particleEmitter;
		Pisar(8, -8);
		Play.Do("wait 0.02");
		Assert.Equal(pociones + 1, gm.playerController.potions);
		Assert.True(fuego.emit);
		Play.Do("wait 0.02");
		Assert.False(fuego.emit);
		Assert.False(gm.cameraController.cutFollow);
		Play.Do("wait 0.02");
		Assert.True(gm.cameraController.cutFollow);
		Assert.True(Play.Obj("camAnim").animation.IsPlaying("recorrido"));
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Assert.True(gm.guiInterfaz.visible);
		Play.Do("wait 0.98");
		Assert.True(gm.cameraController.cutFollow);
		Play.Do("wait 0.08");
		Assert.False(gm.cameraController.cutFollow);
	}

	// Rules: STATEPLAY jumps to state 2 (the puzzle); escape cancels into the CANCELABLE state, whose End restores MOVE and
	// HUD; the oneShot trigger does not replay on re-entry, its icon's Fire1 does, from the STATECHANGE state (2); an escape
	// pressed during a sphere's turn does not close the replayed puzzle at its next click.
	[Fact]
	public void StatePlay_EscapeCancels_End_Fire1ReplaysFromChangedState()
	{
		Host.Start("Level1");
		Jugando();
		Pisar(0, 110);
		Play.Do("wait 3.2");
		Assert.Equal(GameManager.State.CUTSCENE, gm.state);
		Assert.True(Visible("sphere1"));

		Play.Do("click sphere1", "wait 0.1", "press escape", "wait 1.4");
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Assert.True(gm.guiInterfaz.visible);
		Assert.False(Visible("sphere1"));

		Pisar(0, 105);
		Play.Do("wait 0.1");
		Pisar(0, 110);
		Play.Do("wait 0.1");
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Play.Do("press Fire1", "wait 0.2");
		Assert.Equal(GameManager.State.CUTSCENE, gm.state);
		Assert.True(Visible("sphere1"));
		Play.Do("click sphere3");
		for (int i = 0; i < 100; i++, Play.Do("wait 0.02")) Assert.True(Visible("sphere1"), "closed at frame " + i);
	}

	// CutTrigger plays for the player in MOVE, once; CutScenePlay plays its scene at 2 s; SoundTrigger's musical event.
	[Fact]
	public void Triggers_MoveStateOneShot_CutScenePlay_SoundTrigger()
	{
		Host.Start("Level1");
		Play.Do("set CutScenePlay cutSceneName regalo");
		Pisar(-8, -8);
		Play.Do("wait 0.1");
		Assert.False(gm.guiAlert.visible);
		Jugando();
		Assert.Equal(gm.playerController.startPotions + 1, gm.playerController.potions);

		Pisar(-8, -8);
		string s = Play.Do("wait 0.1", "screen");
		Assert.Contains("text alert_title: Alerta", s);
		Play.Do("click acept_btn");
		Pisar(0, 0);
		Play.Do("wait 0.1");
		Pisar(-8, -8);
		Play.Do("wait 0.1");
		Assert.False(gm.guiAlert.visible);

		Pisar(0, 28);
		Assert.Contains("audio MUSICAL_EVENT: evento11", Play.Do("wait 0.1", "screen"));
	}

	// CutCreator records its scenes from its CutPoints into Application.dataPath/XML_Assets and registers them.
	[Fact]
	public void Recording_WritesXmlFromCutPoints_AndRegisters()
	{
		string dir = Path.Combine(Path.GetTempPath(), "cut" + Guid.NewGuid().ToString("N"));
		string antes = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
		try
		{
			Host.Start("Level1");
			Play.Do("wait 0.2");
			string[] grabadas = { "potionHelp", "wrathHelp", "protectHelp", "final", "puente", "antorcha", "esqueleto", "asquerosoCutScene",
				"intro", "mago", "secretZone", "secretZoneOut", "puertaEngranaje", "puertaCirculos", "test" };
			Assert.Equal(grabadas.OrderBy(n => n), Directory.GetFiles(Path.Combine(dir, "XML_Assets")).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n));
			CutScene c = (CutScene)XMLOADER.DeserializeObject(File.ReadAllText(Path.Combine(dir, "XML_Assets", "puertaCirculos.xml")), typeof(CutScene));
			Assert.Equal(4, c.state.Length);
			Assert.Equal("CutGameCirculos", c.state[2].accion.OfType<Accion_CUTGAME>().Single().cutGameObject);
			Cerca(Punto("puertaCirculos", "player"), c.state[2].accion.OfType<Accion_PLAYERPOS>().Single().position);
			Assert.Equal(grabadas.Concat(new[] { "alerta", "antorchaOn", "regalo", "enanoMueve", "dialogo" }).OrderBy(n => n),
				CutSceneManager.GetInstance().cutScene.Select(x => x.name).OrderBy(n => n));
			Assert.False(Visible("CutCreator"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", antes);
			Directory.Delete(dir, true);
		}
	}

	// The intro's NPCTALK starts enano's "cutscene" clip (~5 s in); its events: timed subtitles, camera cuts, a
	// particle (ParticleController) gone after its 1.5 s, End("intro").
	[Fact]
	public void IntroTrack_SubtitlesCameraParticleAndEnd()
	{
		Host.Start("Level1");
		Play.Do("press Space", "wait 1.1", "press escape", "wait 9");	// clip ~4 s
		Assert.Equal("You've come, Yeah!", gm.subtitleText1.text);
		Assert.Equal("", gm.subtitleText2.text);
		Play.Do("wait 2.5");	// ~6.5 s
		Assert.Equal("Ha, ha, ha", gm.subtitleText2.text);
		Cerca(Punto("intro", "cam1-1"), gm.cameraTransform.position);
		Play.Do("wait 10");		// ~16.5 s
		GameObject polvo = Play.Obj("enanoDush(Clone)");
		Cerca(Punto("intro", "enanoDush"), polvo.transform.position);
		Assert.True(polvo.particleEmitter.emit);
		Play.Do("wait 1.6");
		Assert.Null(Play.Obj("enanoDush(Clone)"));
		Assert.Equal(GameManager.State.CUTSCENE, gm.state);
		Play.Do("wait 12.5");	// ~30.6 s
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Assert.True(gm.guiInterfaz.visible);
		Cerca(Punto("intro", "player"), gm.playerTransform.position);
	}

	// At CUTGAME, sphere1 and sphere2 clicked once (uno -> dos) solve it: door state 3 plays (sound, door opens), the
	// cut-scene resumes and ends; runWhile then keeps the trigger shut.
	[Fact]
	public void CirclesPuzzle_SolvedOpensDoor_CutSceneResumes()
	{
		Host.Start("Level1");
		Jugando();
		Pisar(0, 110);
		Play.Do("wait 3.2", "click sphere1");
		Assert.Equal(CutGameCirculosSphere.State.dos, Play.Obj("sphere1").GetComponent<CutGameCirculosSphere>().state);
		string s = Play.Do("wait 1.4", "click sphere2", "wait 1.4", "screen");
		Assert.True(Play.Obj("puertaCirculos").animation.IsPlaying("abrir"));
		Assert.Contains(": abierta", s);
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Assert.True(gm.guiInterfaz.visible);
		Assert.False(Visible("sphere1"));

		Pisar(0, 105);
		Play.Do("wait 0.1");
		Pisar(0, 110);
		Play.Do("wait 0.1", "press Fire1", "wait 0.1");
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Assert.False(Visible("sphere1"));
	}

	// XML "dialogo" (DIALOGO + 5 OPCION + FEEDBACK): PracticaManager's Scroll shows the NPC's question (the NPC says it)
	// and each option is a button; REPETIR keeps the question open, CORRECTA goes on with the cut-scene (here to its end),
	// each writing the choice and the feedback; the Scroll hides once the NPC has said the feedback.
	[Fact]
	public void Dialogue_ShowsQuestionAndChoosingGoesOn()
	{
		Host.Start("Level1");
		Jugando();
		Pisar(-3, -12);
		string s = Play.Do("wait 0.1", "screen");
		Assert.Contains("gui label enano> ¿Quién eres?", s);
		Assert.Contains("gui button Tu peor pesadilla", s);
		Assert.Contains("audio NPC_enano: enano_dialogo", s);
		s = Play.Do("click ¿Cómo?", "wait 1", "screen");
		Assert.Equal(GameManager.State.CUTSCENE, gm.state);
		Assert.Contains("  ¿Cómo?\n  enano> Ya veremos\n  Bien\n", s);
		Assert.Contains("gui button Un héroe", s);
		s = Play.Do("click Un héroe", "wait 0.1", "screen");
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Assert.True(gm.guiInterfaz.visible);
		Assert.DoesNotContain("gui button Un héroe", s);
		Assert.DoesNotContain("GameManager::EndDialogo", Engine.log);
		Assert.Contains("  Un héroe\n", s);
		Assert.DoesNotContain("gui label", Play.Do("wait 2.5", "screen"));
	}

	// An INCORRECTA option ends the static cut-scene (EndDialogo); the feedback is in the game's language.
	[Fact]
	public void Dialogue_WrongChoiceEndsCutScene_FeedbackInLanguage()
	{
		Host.Start("Level1");
		Jugando();
		Play.Do("set dialogoTrigger oneShot false", "press escape", "wait 0.5", "click idioma_btn", "click resume_btn");
		// Escape before a choice cancels the cut-scene and closes the open question.
		Pisar(-3, -12);
		string s = Play.Do("wait 0.1", "press escape", "wait 1", "screen");
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Assert.DoesNotContain("gui label", s);
		Assert.DoesNotContain("gui button Nadie", s);
		Pisar(0, 0);
		Play.Do("wait 0.1");
		Pisar(-3, -12);
		s = Play.Do("wait 0.1", "click Nadie", "screen");
		Assert.Contains("GameManager::EndDialogo", Engine.log);
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Assert.Contains("  Nadie\n  enano> Ya veremos\n  Good\n", s);
	}

	// XML "enanoMueve": NPCPOS, NPCMOV, NPCROT, NPCLKA (head look-at), NPCANIM, NPCTALK (audio + mouth morph by <ph b t>).
	[Fact]
	public void Npc_MovesTurnsLooksAndTalksWithLipsync()
	{
		Host.Start("Level1");
		Jugando();
		NpcLipsync npc = Play.Get<NpcLipsync>();
		HeadLookController cabeza = npc.GetComponent<HeadLookController>();
		Mesh boca = npc.cabeza.GetComponent<SkinnedMeshRenderer>().sharedMesh;
		Pisar(3, -12);
		Play.Do("wait 1.1");
		Cerca(new Vector3(6, 0, 8), npc.transform.position);
		float giro = npc.transform.eulerAngles.y;
		string s = Play.Do("wait 1.4", "screen");
		Assert.InRange(npc.transform.eulerAngles.y - giro, 85, 90);
		Assert.Equal(new Vector3(0, 2, 0), cabeza.target);
		Assert.True(cabeza.effect > 0.9f, "effect " + cabeza.effect);
		Assert.Contains("audio NPC_enano: enano_dialogo", s);
		Assert.True(npc.animation.IsPlaying("hablar"));
		float y = boca.vertices[2].y;
		Play.Do("wait 0.1");
		Assert.NotEqual(y, boca.vertices[2].y);
		Play.Do("wait 1.6");
		Assert.False(npc.audio.isPlaying);
		Assert.Equal(0, boca.vertices[2].y);
	}

	// "puertaEngranaje" state 4: GOPLAYMATERIALSWAP, OBJECTSTATE (pylon set OFF as in the inspector); "mago": GOPLAY
	// of the bridge runs its IGamePlayObjectController (clip, then particles).
	[Fact]
	public void SceneObjects_MaterialSwapObjectStateAndBridge()
	{
		Host.Start("Level1");
		Play.Do("set pilon1 state OFF");
		Jugando();
		Pisar(0, 196);
		Play.Do("wait 2.3");
		Assert.Equal("magiaRoja", Play.Obj("pilon1_sphere1").renderer.sharedMaterial.name);
		Assert.Equal("pilonCristalRed", Play.Obj("pilon1_sphere2").renderer.sharedMaterial.name);
		Assert.Equal(ObjectController.State.OFF, Play.Obj("pilon1").GetComponent<ObjectController>().state);
		Play.Do("wait 1.2");
		Assert.Equal(ObjectController.State.ON, Play.Obj("pilon1").GetComponent<ObjectController>().state);

		Play.Do("wait 1.5");
		Pisar(0, 170);
		GameObject puente = Play.Obj("nivel_puente");
		Play.Do("wait 0.2");
		Assert.True(puente.animation.IsPlaying("caer"));
		Assert.False(puente.GetComponent<GamePlayObject_puente>().bolaMagia.emit);
		Play.Do("wait 2");
		Assert.True(puente.GetComponent<GamePlayObject_puente>().bolaMagia.emit);
		Assert.True(Play.Obj("mageCutScene").animation.IsPlaying("disparo_nuevo"));
	}

	// The "final" scene plays movie 1 (MOVIEPLAY) after 5 s; when movieIdEnd ends: one 1 s fade and _finalDemo.
	[Fact]
	public void FinalScene_MovieEnd_LoadsFinalDemo()
	{
		Host.Start("Level1");
		Jugando();
		Pisar(0, 256);
		Assert.Contains("movie final", Play.Do("wait 5.3", "screen"));
		Assert.Contains("scene Level1", Play.Do("wait 20.2", "screen"));
		Play.Do("wait 0.5");
		Assert.True(Play.Get<CameraFade>().alpha > 0.8f);
		Assert.Contains("scene _finalDemo", Play.Do("wait 0.5", "screen"));
	}

	// BillBoard steps through its 24x1 sprite sheet with time (10 frames a second).
	[Fact]
	public void BillBoard_AnimatesItsSpriteSheet()
	{
		Host.Start("Level1");
		Material fuego = Play.Obj("fuego").renderer.material;
		Play.Do("wait 0.2");
		Assert.Equal(2f / 24, fuego.GetTextureOffset("_MainTex").x, 4);
		Play.Do("wait 2.7");
		Assert.Equal(5f / 24, fuego.GetTextureOffset("_MainTex").x, 4);
		Assert.Equal(0, fuego.GetTextureOffset("_MainTex").y);
	}

	// In Level1: DetachChildrenAndDestroy, ParticleRepos, AutoHide, PlayAnimation, RandomAnimation, PlaneAlphaDist,
	// GUITextureResizer; a barrel hit (AutoDestroy, Trozo); a death (BloodEmitter, EnemyRagdoll). ParticleController: IntroTrack.
	[Fact]
	public void FxUtilities_DoTheirJobsInLevel1()
	{
		Host.Start("Level1");
		Play.Do("wait 0.02");
		Assert.Null(Play.Obj("decorado"));
		Assert.All(Engine.Objects().Where(g => g.name == "fuego"), g => Assert.Equal("CheckPoint5", g.transform.parent.name));
		Assert.Equal(new Vector3(10, 1, 100), Play.Obj("niebla").transform.position);
		Assert.True(Play.Obj("cartel").renderer.enabled);
		Animation preso = Play.Obj("prisionero").animation;
		Assert.False(preso.IsPlaying("grito"));
		Play.Do("wait 1.1");
		Assert.True(preso.IsPlaying("grito"));
		Jugando();
		Assert.True(preso.IsPlaying("walk"));
		Assert.True(Play.Obj("murcielago").animation["idle"].enabled);
		Assert.False(Play.Obj("cartel").renderer.enabled);

		Material niebla = Play.Obj("nieblaPuente").renderer.material;
		Assert.Equal(0.2f, niebla.GetColor("_TintColor").a, 3);
		Pisar(4, 166);
		Play.Do("wait 0.1");
		Assert.Equal(0.1442f, niebla.GetColor("_TintColor").a, 3);
		Pisar(0, 6);
		Play.Do("wait 0.1");
		Assert.Equal(new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height), Play.Obj("gui_potion").guiTexture.pixelInset);

		gm.playerTransform.position = new Vector3(-3, 0, 7.8f);
		Play.Do("press Fire1", "wait 0.4");
		Assert.NotNull(Play.Obj("astillas(Clone)"));
		Assert.NotNull(Play.Obj("polvoTrozo(Clone)"));
		Play.Do("wait 2");
		Assert.Null(Play.Obj("astillas(Clone)"));
		Assert.Null(Play.Obj("polvoTrozo(Clone)"));

		EnemyController e = CheckPointManager.GetInstance().GetCheckPoint(0).enemies[0];
		gm.playerTransform.position = e.transform.position - new Vector3(0, 0, 2.5f);
		gm.playerTransform.rotation = Quaternion.identity;
		e.life = 1;
		Play.Do("press Fire1", "wait 0.5");
		Assert.NotNull(Play.Obj("sangre(Clone)"));
		Assert.NotNull(Play.Obj("ragdoll"));
		Play.Do("wait 2.5");
		Assert.Null(Play.Obj("sangre(Clone)"));
		Assert.Null(Play.Obj("ragdoll"));
		Assert.NotNull(Play.Obj("polvoRagdoll(Clone)"));
	}

	// Rule: EventDispatcher (GameManager's EVENT_STATE): listeners of the type get the event and its target; removal takes
	// out only the matching (type, handler) pair.
	[Fact]
	public void EventDispatcher_AddDispatchRemove()
	{
		Host.Start("Level1");
		Play.Do("wait 0.1");
		List<Event> uno = new List<Event>(), dos = new List<Event>(), otro = new List<Event>();
		ProcessHandler h1 = e => uno.Add(e), h2 = e => dos.Add(e);
		gm.AddEventListener(GameManager.EVENT_STATE, h1);
		gm.AddEventListener(GameManager.EVENT_STATE, h2);
		gm.AddEventListener(GameManager.EVENT_SITUACION, e => otro.Add(e));
		Play.Do("press Space");
		Event ev = Assert.Single(uno);
		Assert.Same(gm, ev.target);
		Assert.Equal(GameManager.EVENT_STATE, ev.eventType);
		Assert.Single(dos);
		Assert.Empty(otro);

		gm.RemoveEventListener(GameManager.EVENT_STATE, h2);
		gm.RemoveEventListener(GameManager.EVENT_SITUACION, h1);
		Play.Do("wait 1.1", "press escape");	// MOVE, then the intro's CUTSCENE
		Assert.Equal(3, uno.Count);
		Assert.Single(dos);
	}

	// Checked mistake: Play of an unknown name (CutScenePlay set to it) is logged; nothing breaks.
	[Fact]
	public void PlayOfUnknownName_IsLoggedAndHarmless()
	{
		Host.Start("Level1");
		Play.Do("set CutScenePlay cutSceneName nadie", "press Space", "wait 1.1", "press escape", "wait 1.2");
		Assert.Contains(Engine.log, l => l.StartsWith("ERROR") && l.Contains("#nadie# no esta en cutSceneManager"));
		Assert.DoesNotContain(Engine.log, l => l.Contains("Exception"));
		Assert.True(CutSceneManager.GetInstance().isStaticPlaying());
		Assert.Equal(GameManager.State.CUTSCENE, gm.state);
	}
}
