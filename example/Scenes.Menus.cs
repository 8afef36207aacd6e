// The menu scenes: Intro, StartMenu, EndSurvival, Win and _finalDemo, with the GUI kit's buttons and menus.
using System;
using UnityEngine;

public static partial class Scenes
{
	static void Intro()
	{
		IntroManager m = Add<IntroManager>("IntroManager");
		m.camera = Camara("Main Camera").transform;
		AudioSource music = m.gameObject.AddComponent<AudioSource>();
		music.clip = Clip("intro_music", 60f);
		music.Play();
		m.movie = Movie("intro_movie", 8f);
		m.movieBackground = Blank();
		m.intro = GuiTex("intro").transform;
		m.load = GuiTex("load").transform;
		// The state names fill the array in order, so index 0 is "window" and index 1 is
		// "fullScreen"; with a null parent the button sits at the scene root.
		ButtonState fs = BotonEstado("fullScreen_btn", null, "window", "fullScreen");
		fs.gameObject.AddComponent<FullScreenController>().fullScreenButton = fs;
		m.buttonfullScreen = fs.gameObject;
	}

	static void StartMenu()
	{
		MenuManager m = Add<MenuManager>("MenuManager");
		GameObject cam = Camara("Main Camera");
		m.camera = cam.transform;
		m.cameraFade = cam.AddComponent<CameraFade>();
		// The chained assignment gives CameraFade and the manager one shared blank texture, the
		// one CameraFade draws over everything while its loading flag is set.
		m.cameraFade.loadingTexture = m.load = Blank();
		m.lipDat = LipDat();
		m.guiVersion = GuiText("version");
		// The two heads stand one unit to either side of the origin, player at x -1 and demon at x
		// +1.
		m.playerHeadLookController = Cabeza("player", new Vector3(-1, 0, 0));
		m.DemonioHeadLookController = Cabeza("demonio", new Vector3(1, 0, 0));
		m.soundController = Sonidos(m.gameObject, "error", "click", "start");
		AudioSource music = m.gameObject.AddComponent<AudioSource>();
		music.clip = Clip("menu_music", 120f);
		music.loop = true;
		m.musicController = m.gameObject.AddComponent<MusicController>();
		m.musicController.audioSource = music;
		Slider volume = Add<Slider>("volume");
		// The slider holds an array of sound controllers; here it has one entry, the menu's.
		volume.soundController = new[] { m.soundController };
		volume.initial_volumen = 10;
		volume.rect = new Rect(20, 20, 220, 20);	// dragged with `mouse X 738` (x 20..240 for 0..11) and `hold Mouse0`
		volume.txt_rect = new Rect(250, 20, 40, 20);
		m.play_btn = Boton("play_btn");
		m.survival_btn = Boton("survival_btn");
		m.controls_btn = BotonAnimado("controls_btn");
		m.about_btn = BotonAnimado("about_btn");
		m.exit_btn = BotonAnimado("exit_btn");
		m.controls_menu_btn = BotonAnimado("controls_menu_btn");
		m.about_menu_btn = BotonAnimado("about_menu_btn");
		m.guiMouse = GuiTex("mouse");
		// Only the main menu starts shown; the controls and about menus begin hidden, and each
		// menu's objects follow the order of the items passed.
		m.menuMain = MenuDe("menuMain", true, GuiTex("title"), m.play_btn, m.survival_btn, m.controls_btn, m.about_btn, m.exit_btn);
		TextoGUI keys = Add<TextoGUI>("controls_text");
		keys.texto = "move: axes  attack: Fire1  ability: Fire3  pause: escape";
		m.menuControls = MenuDe("menuControls", false, GuiTex("controls"), keys, m.controls_menu_btn);
		m.menuAbout = MenuDe("menuAbout", false, GuiTex("about"), m.about_menu_btn);
	}

	static void EndSurvival()
	{
		Camara("Main Camera");
		// A SurvivalPoints object is added only when GetInstance finds none, so an existing one is
		// reused rather than duplicated.
		if (!SurvivalPoints.GetInstance()) Add<SurvivalPoints>("SurvivalPoints");
		EndSurvivalManager m = Add<EndSurvivalManager>("EndSurvivalManager");
		// The result of Sonidos is not kept here, unlike in StartMenu, where it is stored as the
		// manager's sound controller.
		Sonidos(m.gameObject, "error", "saved");
		m.lipDat = LipDat();
		m.playerName = "";
		m.mouseTexture = Blank();
		m.suvrivalMsg = GuiText("survivalMsg");
		m.survivalRoundText = GuiText("survivalRound");
		m.survivalKillText = GuiText("survivalKills");
		m.guiCargando = GuiTex("cargando");
		m.guiNameRed = GuiTex("name_red");
		// The red name texture starts disabled, while the plain name texture stays visible.
		m.guiNameRed.enabled = false;
		m.guiName = GuiTex("name");
		m.retrySurival_btn = Boton("retry_btn");
		m.menuSurvival_btn = Boton("menu_btn");
		m.saveSurvival_btn = Boton("save_btn");
		// This menu starts hidden and lists the plain name texture but not the red one.
		m.menuEndSurvival = MenuDe("menuEndSurvival", false, m.retrySurival_btn, m.menuSurvival_btn, m.saveSurvival_btn, m.guiName);
	}

	static void Win()
	{
		MenuWin m = Add<MenuWin>("MenuWin");
		m.cameraFade = Camara("Main Camera").AddComponent<CameraFade>();
		m.menu_btn = BotonAnimado("menu_btn");
		m.menuMain = MenuDe("menuMain", true, GuiTex("win"), m.menu_btn);
	}

	static void FinalDemo()
	{
		EndDemoManager m = Add<EndDemoManager>("EndDemoManager");
		m.camera = Camara("Main Camera").transform;
		m.intro = GuiTex("finalDemo").transform;
		m.load = GuiTex("load").transform;
	}

	// A camera object (Camera, GUILayer, AudioListener).
	public static GameObject Camara(string name, Vector3 pos = default(Vector3))
	{
		// Obj with a null parent places the camera at the scene root, at the origin unless a
		// position is given.
		GameObject go = Obj(name, null, pos);
		go.AddComponent<Camera>();
		go.AddComponent<GUILayer>();
		go.AddComponent<AudioListener>();
		return go;
	}

	// GUI kit: a GUITexture button with its "over" sound, as the button prefabs are.
	public static Button Boton(string name, Transform parent = null)
	{
		GameObject go = GuiTex(name, parent).gameObject;
		Sonidos(go, "over");
		Button b = go.AddComponent<Button>();
		// Each of the four button states gets its own blank texture rather than sharing one.
		b.textureOff = Blank(); b.textureOut = Blank(); b.textureOver = Blank(); b.texturePress = Blank();
		return b;
	}

	public static ButtonAnimated BotonAnimado(string name, Transform parent = null)
	{
		GameObject go = GuiTex(name, parent).gameObject;
		Sonidos(go, "over");
		ButtonAnimated b = go.AddComponent<ButtonAnimated>();
		// Calling the lambda builds a new ButtonTextures every time, so the four states hold
		// separate objects, each with two blank frames and type NONE.
		Func<ButtonTextures> frames = () => new ButtonTextures { textures = new Texture[] { Blank(), Blank() }, type = ButtonTextures.Type.NONE };
		b.texturesOff = frames(); b.texturesOut = frames(); b.texturesOver = frames(); b.texturesPress = frames();
		return b;
	}

	// A ButtonState with a state per name (index order).
	public static ButtonState BotonEstado(string name, Transform parent, params string[] states)
	{
		ButtonState b = GuiTex(name, parent).gameObject.AddComponent<ButtonState>();
		// ConvertAll keeps the order of the names, so no names give an empty state array.
		b.estateButton = Array.ConvertAll(states, s => new EstateButton { state = s, textureOff = Blank(), textureOut = Blank(), textureOver = Blank(), texturePress = Blank() });
		return b;
	}

	public static Menu MenuDe(string name, bool show, params Component[] items)
	{
		Menu menu = Add<Menu>(name);
		menu.showMenu = show;
		// Each item becomes its GameObject in the same order; a null item throws a
		// NullReferenceException inside the lambda.
		menu.go = Array.ConvertAll(items, c => c.gameObject);
		return menu;
	}

	// A model whose head (one bone) looks at a target.
	static HeadLookController Cabeza(string name, Vector3 pos)
	{
		HeadLookController h = Add<HeadLookController>(name, null, pos);
		// The head is a child one unit above the model's origin.
		Transform head = Obj("head", h.transform, Vector3.up).transform;
		// The single bending segment starts and ends on the same transform, so only that one bone
		// turns.
		h.segments = new[] { new BendingSegment { firstTransform = head, lastTransform = head } };
		// An empty array, not null, means no joints are exempted from the head's turn.
		h.nonAffectedJoints = new NonAffectedJoints[0];
		return h;
	}
}
