// The in-game rig shared by Level1 and Survival: managers, HUD and menus, camera rig, the player and the
// CheckPointManager (the scene adds its CheckPoint children with NuevoCheckPoint); and the Survival scene.
using System;
using System.Linq;
using UnityEngine;
using D = AnimationPlay.ActionDirection;
using H = AnimationPlay.SwordHand;
using A = AnimationAttack.AttackType;

public static partial class Scenes
{
	// Layers: level geometry (camera, sight and aim raycasts) and the player (enemies: LayerEnemigo).
	public const int LayerNivel = 8, LayerJugador = 10;

	// What the scene builder adds to: the cut-scene manager's arrays (npc, particles, prefab, gamePlayObject, materials) and the checkpoints.
	public static CutSceneManager rigCutSceneManager;
	/// <summary>
	/// Set on each GameRig call and read by NuevoCheckPoint as the parent of every checkpoint, so
	/// NuevoCheckPoint must only run after GameRig in the same scene build.
	/// </summary>
	public static Transform rigCheckPoints;

	/// <summary>
	/// Builds everything in declaration order and returns the manager; with survival true it adds a
	/// GameManagerSurvival, which is what lets Survival cast the result, and it also leaves the
	/// black overlay disabled.
	/// </summary>
	public static GameManager GameRig(bool survival)
	{
		Add<GameConfigManager>("GameConfigManager");

		// CutSceneManager and MusicManager before the GameManager: its Awake reads their instances.
		CutSceneManager csm = rigCutSceneManager = Add<CutSceneManager>("CutSceneManager");
		csm.audio = csm.gameObject.AddComponent<AudioSource>();
		// Empty arrays rather than null; Level1 replaces them through rigCutSceneManager with its
		// own content, while Survival keeps them empty.
		csm.XMLCutScene = new TextAsset[0];
		csm.movieBackground = Blank();
		// Host.ScreenText finds this array among the manager's public fields and prints a movie
		// line for each clip that is playing.
		csm.movieTexture = new[] { Movie("intro", 30f), Movie("final", 20f) };
		csm.npc = new NpcLipsync[0];
		csm.materials = new Material[0];
		csm.particles = new ParticlePrefab[0];
		csm.gamePlayObject = new GameObject[0];
		csm.prefab = new GameObject[0];
		Sonidos(csm.gameObject, "esqueletoInvoka", "asquerosoCutscene", "lanzaBola", "explomago", "exp1", "puertaEngranages",
			"puertaEngranages2", "misterio", "puertaCirculos");

		MusicManager mm = Add<MusicManager>("MusicManager");
		mm.MOVE = Fuente("MOVE", mm.transform, true);
		mm.COMBAT = Fuente("COMBAT", mm.transform, true);
		mm.AMBIENT = Fuente("AMBIENT", mm.transform, true);
		mm.MUSICAL_EVENT = Fuente("MUSICAL_EVENT", mm.transform, false);
		// Nineteen clips: indexes 0 to 17 are evento0 to evento17, and index 18 is the CheckPoint
		// clip appended at the end.
		mm.musical_event = Enumerable.Range(0, 18).Select(i => Clip("evento" + i, 3f)).Concat(new[] { Clip("CheckPoint", 2f) }).ToArray();

		CameraSwap swap = Add<CameraSwap>("CameraSwap");	// Start before GameManager's, which calls CamGame
		// The start menu, hidden, before the GameManager too: GameManager.Start shows it only when pruebas is false.
		GUITexture logo = GuiTex("logo");
		Button easy = Boton("easy_btn"), normal = Boton("normal_btn"), hard = Boton("hard_btn");
		// Passed false, so the menu starts hidden.
		Menu menuStart = MenuDe("menuStart", false, logo, easy, normal, hard);
		// Both kinds use the name "GameManager", so lookups by name find either one.
		GameManager gm = survival ? Add<GameManagerSurvival>("GameManager") : Add<GameManager>("GameManager");
		gm.pruebas = false;
		gm.pruebas_showText = false;
		gm.lipDat = LipDat();
		gm.cutSceneManager = csm;
		gm.musicManager = mm;
		// All bits set, so every layer is included.
		gm.layerAll = -1;
		// Every layer except layer 11.
		gm.layerAll_Atmosferics = ~(1 << 11);
		// 1 << 8 = 256, the level layer alone.
		gm.levelCollision = 1 << LayerNivel;
		gm.layer_Player = 1 << LayerJugador;
		// 256 | 1024 = 1280: level geometry and the player.
		gm.layer_Player_LevelCollision = 1 << LayerNivel | 1 << LayerJugador;
		// 256 | 512 = 768: level geometry and the enemies (LayerEnemigo is 9).
		gm.layer_Enemie_LevelCollision = 1 << LayerNivel | 1 << LayerEnemigo;

		rigCheckPoints = Add<CheckPointManager>("CheckPointManager").transform;
		Add<NpcManager>("NpcManager");
		PracticaManager pm = Add<PracticaManager>("PracticaManager");	// before its Scroll: a choice is drawn in the same OnGUI pass
		pm.scroll = Add<Scroll>("scroll");
		pm.scroll.skin = new GUISkin();
		pm.scroll.layoutSize = new Vector2(400, 200);

		HabilityManager hm = Add<HabilityManager>("HabilityManager");
		// The ira values 0, 50 and 90 are stored on the three slots, each under the
		// HabilityManager's transform.
		hm.habPotion = Habilidad("habPotion", hm.transform, 0);
		hm.habFrenesy = Habilidad("habFrenesy", hm.transform, 50);
		hm.habDefragacion = Habilidad("habDefragacion", hm.transform, 90);

		SangreManager sm = Add<SangreManager>("SangreManager");
		// Four stains, sangre0 to sangre3, each with its own SoundController holding two clips.
		sm.sangre = Enumerable.Range(0, 4).Select(i => Mancha("sangre" + i, sm.transform)).ToArray();

		// HUD and menus (GUITexture/GUIText objects; the buttons are clicked by name). Each menu's showMenu is the state
		// GameManager.Start gives it, so the order of the Starts does not matter (but for menuStart, above).
		gm.barraVida = Barrita("barraVida");
		gm.barraIra = Barrita("barraIra");
		gm.hudGuiColorVerde = GuiTex("hudGuiColorVerde").transform;
		gm.hudGuiColorRojo = GuiTex("hudGuiColorRojo").transform;
		gm.hudGuiColorRojo.gameObject.AddComponent<MeshRenderer>();
		gm.hudGuiColorRojo.gameObject.AddComponent<HudGuiColor>().color = Color.red;
		gm.guiNegro = GuiTex("negro");
		// The black overlay is enabled in Level1 only.
		gm.guiNegro.enabled = !survival;
		gm.logo = logo;
		gm.guiMouse = GuiTex("cursor");
		gm.guiTextPruebas = GuiText("pruebas");
		gm.guiKills = GuiText("kills");
		gm.frenesy_fx = Sprite("frenesy_fx", null, 4);
		gm.magicDamage_fx = Sprite("magicDamage_fx", null, 4);
		// Only the magic-damage sprite is switched to PLAY_NUM; frenesy_fx keeps its default type.
		gm.magicDamage_fx.type = SpriteAnimado.Type.PLAY_NUM;
		// The menu holds both the bar frames and their value textures, so showing or hiding it
		// covers all four.
		gm.guiInterfaz = MenuDe("guiInterfaz", true, gm.barraVida, gm.barraVida.barraValue, gm.barraIra, gm.barraIra.barraValue);
		gm.mainMenu = MenuDe("guiMenuPrincipal", true, GuiTex("hud"), gm.hudGuiColorVerde);
		gm.barraCine = MenuDe("barraCine", false, GuiTex("cine_arriba"), GuiTex("cine_abajo"));
		// The assignments inside the call store each subtitle GUIText on the manager and also make
		// it a member of the menu.
		gm.subtitulos = MenuDe("subtitulos", false, gm.subtitleText1 = GuiText("subtitulo1"), gm.subtitleText2 = GuiText("subtitulo2"));
		gm.menuPause = MenuDe("menuPause", false, GuiTex("pausa"), gm.resume_btn = Boton("resume_btn"), gm.exit_btn = Boton("exit_btn"),
			gm.idioma_btn = BotonEstado("idioma_btn", null, "SP", "EN"));
		gm.menuStart = menuStart;
		gm.easy_btn = easy; gm.normal_btn = normal; gm.hard_btn = hard;
		gm.guiAlert = MenuDe("guiAlert", false, GuiTex("alerta"), gm.guiAlert_title = GuiText("alert_title"), gm.guiAlert_msg = GuiText("alert_msg"),
			gm.guiAlert_acept_btn = Boton("acept_btn"));

		// Camera rig: cameraPlayer (moved by CameraController and cut-scenes) > cameraTurbulence (shake) > Main Camera.
		Transform camPlayer = Obj("cameraPlayer").transform;
		Transform turb = Obj("cameraTurbulence", camPlayer).transform;
		// gm.camera and gm.cameraGameObject both refer to the same Main Camera object.
		GameObject cam = gm.camera = gm.cameraGameObject = Camara("Main Camera");
		// Parenting under cameraTurbulence completes the chain cameraPlayer > cameraTurbulence >
		// Main Camera described above.
		cam.transform.parent = turb;
		CameraController cc = cam.AddComponent<CameraController>();
		cc.cam = cam.transform;
		cc.cameraPlayerTransform = camPlayer;
		cc.cameraTurbulenceTransform = turb;
		cc.distanceOffset = 0.3f; cc.lineOffset = 0.5f; cc.protectSpeed = 1f;
		cc.moveOffSet = new Vector3(0.5f, 2f, 4f); cc.combatkOffSet = new Vector3(0, 2.5f, 5f); cc.protectOffSet = new Vector3(0.8f, 1.8f, 3f);
		// The chained assignment gives all three modes the same 0.5 limit.
		cc.moveMaxY = cc.combatMaxY = cc.protectMaxY = 0.5f;
		cc.xSpeed = 250; cc.ySpeed = 120; cc.yMinLimit = -20; cc.yMaxLimit = 60;
		cc.autoTarget_maxSpeed = 50; cc.autoTarget_minSpeed = 1; cc.autoTarger_timeIn = 1;
		gm.cameraFade = cam.AddComponent<CameraFade>();
		gm.cameraFade.deadTexture = Blank();
		gm.cameraFade.loadingTexture = Blank();
		gm.cam_efect1 = cam.AddComponent<GlowThresholdEffect>();
		gm.cam_efect2 = cam.AddComponent<REPostProcessorEffect>();
		gm.cam_efect3 = cam.AddComponent<MotionBlur>();
		GameObject over = Camara("cameraGameOver", new Vector3(0, 8, -8));
		// A 5-second clip that does not start by itself; CameraSwap receives this Animation below.
		Anim(over, "gameOver:5").playAutomatically = false;
		gm.cameraGUI = Camara("cameraGUI").GetComponent<Camera>();
		// ScreenText reports the enabled camera with the greatest depth and keeps the first one
		// found on a tie, so at -1 the GUI camera is named only when no enabled camera has a
		// higher depth.
		gm.cameraGUI.depth = -1;
		gm.cameraSwap = swap;
		swap.cameraInGame = gm.cameraInGame = cam.GetComponent<Camera>();
		swap.cameraGameOver = gm.cameraGameOver = over.GetComponent<Camera>();
		// Disabled at start, so the game-over camera does not compete with the in-game one.
		swap.cameraGameOver.enabled = false;
		swap.gameOverAnimation = over.animation;

		// The player: attacks per hand (normal, combo with sword swap), frenzy ones, an impact per hit direction.
		GameObject p = gm.player = Obj("Player");
		// The player is the only entry in activeSripts.
		gm.activeSripts = new[] { p };
		p.tag = "Player";
		p.layer = LayerJugador;
		p.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		Animation anim = Anim(p, "idle", "walk", "idle_espada_izquierda", "walk_espada_izquierda", "idle_antorcha", "walk_antorcha",
			"protected:0.5", "protected_left:0.5", "frenesy:2", "dead:2", "stop", "desequilibriop:1.5");
		PlayerController pc = p.AddComponent<PlayerController>();
		// The order matters: the combo ids 5 and 6 on ataque_derecha1 and ataque_izquierda1 match
		// the indexes of combo_derecha and combo_izquierda in this array.
		pc.animationsAttack = new[] {
			Ataque("ataque_derecha1", 0.4f, D.LEFT, H.RIGHT_HAND, A.NORMAL, 5),
			Ataque("ataque_derecha2", 0.35f, D.RIGHT, H.RIGHT_HAND, A.NORMAL),
			Ataque("patadon", 0.45f, D.CENTER, H.RIGHT_HAND, A.NORMAL),
			Ataque("ataque_izquierda1", 0.4f, D.RIGHT, H.LEFT_HAND, A.NORMAL, 6),
			Ataque("ataque_izquierda2", 0.35f, D.LEFT, H.LEFT_HAND, A.NORMAL),
			Ataque("combo_derecha", 0.3f, D.RIGHT, H.RIGHT_HAND, A.COMBO, -1, H.LEFT_HAND),
			Ataque("combo_izquierda", 0.3f, D.LEFT, H.LEFT_HAND, A.COMBO, -1, H.RIGHT_HAND),
			Ataque("frenesy_ataque1", 0.25f, D.LEFT, H.RIGHT_HAND, A.FRENESY),
			Ataque("frenesy_ataque2", 0.25f, D.RIGHT, H.RIGHT_HAND, A.FRENESY),
		};
		for (int i = 0; i < pc.animationsAttack.Length; i++)
		{
			AnimationAttack a = pc.animationsAttack[i];
			AnimationClip clip = new AnimationClip(a.animation, 0.9f);
			// floatParameter carries the attack's index in animationsAttack, so reordering the
			// array changes which entry an event names; every action_time is below the 0.9-second
			// clip length, so each event fires inside its clip.
			clip.AddEvent(new AnimationEvent { time = a.action_time, functionName = "ActionTimeEvent", floatParameter = i });
			anim.AddClip(clip, a.animation);
		}
		// One impact entry per ActionDirection value, each backed by a 0.5-second clip added on
		// the next line.
		pc.animationsImpact = Enum.GetValues(typeof(D)).Cast<D>().Select(d => new AnimationPlay { animation = "impacto_" + d, blending = 0.1f, actionDirection = d }).ToArray();
		foreach (AnimationPlay ap in pc.animationsImpact) anim.AddClip(new AnimationClip(ap.animation, 0.5f), ap.animation);
		pc.soundController = Sonidos(p, "noFrenesy", "fuego", "kyoda", "habSelect");
		pc.cuerpo = Add<SkinnedMeshRenderer>("cuerpo", p.transform);
		pc.macheteHome = Pieza("macheteHome", p.transform, new Vector3(0.2f, 1.2f, -0.2f));
		pc.macheteLeft = Pieza("macheteLeft", p.transform, new Vector3(-0.4f, 1f, 0.3f));
		pc.macheteRight = Pieza("macheteRight", p.transform, new Vector3(0.4f, 1f, 0.3f));
		pc.frenesiFuegoBrazoL = Pieza("frenesiFuegoBrazoL", p.transform, new Vector3(-0.4f, 1.2f, 0));
		pc.frenesiFuegoBrazoR = Pieza("frenesiFuegoBrazoR", p.transform, new Vector3(0.4f, 1.2f, 0));
		pc.frenesyCam = Obj("frenesyCam", p.transform, new Vector3(0, 1.6f, 2.5f)).transform;
		// Placed 2.5 ahead of the player and 1.6 high, looking back along -z and slightly down
		// towards the player.
		pc.frenesyCam.rotation = Quaternion.LookRotation(new Vector3(0, -0.2f, -1));
		p.AddComponent<PlayerAnimation>().playerController = pc;
		HeadLookController head = p.AddComponent<HeadLookController>();
		head.effect = 0;
		head.segments = new BendingSegment[0];
		head.nonAffectedJoints = new NonAffectedJoints[0];
		// What enemies see (IA_Transition: a hit collider named "player"); wider than the capsule, ignored by the attack slots.
		GameObject vista = Obj("player", p.transform);
		vista.tag = "TargetIgnore";
		vista.layer = LayerJugador;
		BoxCollider bc = vista.AddComponent<BoxCollider>();
		bc.center = new Vector3(0, 1.2f, 0);
		// The box spans y -0.1 to 2.5 and 1.2 in width, against the capsule centred at y 1.
		bc.size = new Vector3(1.2f, 2.6f, 1.2f);
		gm.antorchaTransfrom = Pieza("antorcha", p.transform, new Vector3(-0.4f, 1.2f, 0.3f));
		gm.antorchaTransfrom.gameObject.AddComponent<Light>();
		Add<ParticleEmitter>("fuego_antorcha", gm.antorchaTransfrom);
		// Deactivating it recursively also hides the torch's light and its fire particles.
		gm.antorchaTransfrom.gameObject.SetActiveRecursively(false);
		gm.fogAntorcha = Add<FogAntorcha>("fogAntorcha");
		gm.fogAntorcha.gameObject.AddComponent<ParticleEmitter>();

		// Attack slots ring the player (EnemyManager follows it); a kinematic body makes their triggers see walls and the player.
		EnemyManager em = Add<EnemyManager>("_EnemyManager");
		em.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		AttackPositions aps = gm.attackPositions = Add<AttackPositions>("AttackPositions", em.transform);
		Transform[] huecos = new[] { "north", "north_east", "east", "south_east", "south", "south_west", "west", "north_west" }
			.Select((n, i) => Hueco(n, aps.transform, (AttackPosition.Direction)(i + 1))).ToArray();
		aps.north = huecos[0]; aps.north_east = huecos[1]; aps.east = huecos[2]; aps.south_east = huecos[3];
		aps.south = huecos[4]; aps.south_west = huecos[5]; aps.west = huecos[6]; aps.north_west = huecos[7];
		return gm;
	}

	// A checkpoint under the CheckPointManager with its player and camera spawns and its music.
	public static CheckPoint NuevoCheckPoint(int id, Vector3 pos)
	{
		// The object is named by id, not by creation order: Level1 creates checkpoint 4 before
		// checkpoint 3.
		CheckPoint cp = Add<CheckPoint>("CheckPoint" + id, rigCheckPoints, pos);
		cp.idCheckPoint = id;
		cp.playerSpawn = Obj("playerSpawn", cp.transform).transform;
		// The camera spawn sits 3 up and 5 behind the checkpoint, in its local space.
		cp.cameraSpawn = Obj("cameraSpawn", cp.transform, new Vector3(0, 3, -5)).transform;
		cp.color1 = cp.color2 = Color.white;
		// Each checkpoint gets its own 60-second move, ambient and combat clips, suffixed with its
		// id.
		cp.moveAudioClip = Clip("move" + id, 60f);
		cp.ambientAudioClip = Clip("ambient" + id, 60f);
		cp.combatAudioClip = Clip("combat" + id, 60f);
		return cp;
	}

	/// <summary>
	/// Survival reuses GameRig(true) and adds a single checkpoint with its spawner, teleport
	/// points, lights and the intro camera points.
	/// </summary>
	static void Survival()
	{
		GameManagerSurvival gm = (GameManagerSurvival)GameRig(true);
		BoxCollider suelo = Add<BoxCollider>("suelo", null, new Vector3(0, -0.5f, 0));
		// 60 by 60 and 1 thick, centred at y -0.5, so the top of the floor is at y 0.
		suelo.size = new Vector3(60, 1, 60);
		suelo.gameObject.layer = LayerNivel;
		CheckPoint cp = NuevoCheckPoint(0, Vector3.zero);
		for (int i = 0; i < 4; i++)
			Add<MeshRenderer>("teleport" + i, cp.transform, Quaternion.Euler(0, 90 * i + 45, 0) * new Vector3(0, 0, 7)).gameObject.AddComponent<TeleportPoint>();

		SurvivalSpawn ss = gm.survivalSpawn = Add<SurvivalSpawn>("SurvivalSpawn", cp.transform);
		ss.checkPoint = cp;
		// Eight spawn transforms, spawn0 to spawn7, children of the SurvivalSpawn.
		ss.spawn = Enumerable.Range(0, 8).Select(i => Add<MeshRenderer>("spawn" + i, ss.transform).transform).ToArray();
		ss.asquerosoPrefab = Asqueroso();
		ss.esqueletoPrefab = Esqueleto();
		ss.esqueletoEscudoPrefab = EsqueletoEscudo();
		ss.MagoPrefab = Mago();
		// Parked 50 below the floor, outside the arena.
		ss.mageTeleportZero = Obj("mageTeleport_zero", null, new Vector3(0, -50, 0)).transform;
		ss.survivalParticle = Fx("survivalParticle", null, 1f);
		ss.guiTexture = GuiTex("ronda");
		ss.guiText = GuiText("ronda_texto");

		gm.survivalTornado = Obj("tornado");
		for (int i = 0; i < 3; i++) Add<ParticleEmitter>("tornado" + i, gm.survivalTornado.transform, new Vector3(0, 2 * i, 0));
		gm.luces = Add<Light>("luces").gameObject;
		gm.linterna = Add<Light>("linterna", gm.player.transform, new Vector3(0, 2, 0.5f)).transform;
		// Keeps an existing SurvivalPoints when GetInstance returns one, and adds a new one only
		// when it does not; GetInstance is called twice when an instance exists.
		gm.survivalPoints = SurvivalPoints.GetInstance() ? SurvivalPoints.GetInstance() : Add<SurvivalPoints>("SurvivalPoints");

		// The camera points that the "introSurvival" cut-scene names.
		Transform pts = Add<CutPoints>("introSurvival", Add<CutCreatorSurvival>("CutCreatorSurvival").transform).transform;
		Punto("cam1", pts, new Vector3(0, 8, -16), Vector3.zero);
		Punto("cam2", pts, new Vector3(12, 5, -12), Vector3.zero);
		// Unlike cam1 and cam2, which look at the origin, cam3 looks at (0, 1, 5).
		Punto("cam3", pts, new Vector3(0, 3, -5), new Vector3(0, 1, 5));
	}

	static AudioSource Fuente(string name, Transform parent, bool loop)
	{
		AudioSource a = Add<AudioSource>(name, parent);
		// Only MUSICAL_EVENT is created without looping.
		a.loop = loop;
		return a;
	}

	// An ability slot: the child visuals Hability.Awake finds by name, shown as OFF (its first state).
	static Hability Habilidad(string name, Transform parent, int ira)
	{
		Hability h = Add<Hability>(name, parent);
		h.ira = ira;
		Sprite("marco", h.transform, 2);
		// The ready and needPower visuals start inactive, which leaves the OFF look showing.
		Sprite("ready", h.transform, 4).gameObject.active = false;
		Sprite("colDown", h.transform, 8);
		GuiTex("off", h.transform);
		GuiTex("needPower", h.transform).gameObject.active = false;
		return h;
	}

	static SpriteAnimado Sprite(string name, Transform parent, int frames)
	{
		SpriteAnimado s = GuiTex(name, parent).gameObject.AddComponent<SpriteAnimado>();
		// One blank texture per frame, so frames sets the animation length: 2 for the frame, 4 for
		// ready, 8 for the cooldown.
		s.textures = Enumerable.Range(0, frames).Select(i => (Texture)Blank()).ToArray();
		return s;
	}

	static Sangre Mancha(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<MeshRenderer>();
		Sonidos(go, "sangre_a", "sangre_b");
		return go.AddComponent<Sangre>();
	}

	// A HUD bar: the frame and the value texture whose width Barra sets.
	static Barra Barrita(string name)
	{
		Barra b = GuiTex(name).gameObject.AddComponent<Barra>();
		b.barraValue = GuiTex(name + "_valor", b.transform);
		// The value texture is inset 10,10 and sized 187 by 16 before Barra changes its width.
		b.barraValue.pixelInset = new Rect(10, 10, 187, 16);
		return b;
	}

	static Transform Pieza(string name, Transform parent, Vector3 pos) { return Add<MeshRenderer>(name, parent, pos).transform; }

	static Transform Hueco(string name, Transform parent, AttackPosition.Direction dir)
	{
		SphereCollider sc = Add<SphereCollider>(name, parent);
		// A trigger sphere, so it detects other colliders without blocking them; AttackPosition
		// records which ring slot it is.
		sc.isTrigger = true;
		sc.gameObject.AddComponent<AttackPosition>().direction = dir;
		return sc.transform;
	}

	static AnimationAttack Ataque(string clip, float action, D dir, H hand, A type, int combo = -1, H swap = H.NULL)
	{
		AnimationAttack a = new AnimationAttack { animation = clip, action_time = action, blending = 0.1f, actionDirection = dir, swordHand = hand, attackType = type };
		// Only a non-negative combo id creates a combo, with its window fixed at 0.2 to 0.8.
		if (combo >= 0) a.comboAnimation = new Combo_Animation { enabled = true, id = combo, time_start = 0.2f, time_end = 0.8f };
		// The sword swap comes 0.1 after the action: combo_derecha at 0.3 swaps to the left hand
		// at 0.4.
		if (swap != H.NULL) a.swordSwap = new Sword_Swap { enabled = true, time = action + 0.1f, swordPosition = swap };
		return a;
	}

	static void Punto(string name, Transform parent, Vector3 pos, Vector3 mira)
	{
		// The point faces from pos towards mira: for cam1 that direction is (0, -8, 16), down and
		// forward to the origin.
		Add<CutPoint>(name, parent, pos).transform.rotation = Quaternion.LookRotation(mira - pos);
	}
}
