// Level1, the story level: GameRig(false) gives the managers, HUD, camera rig, player and CheckPointManager; this adds
// the floor, checkpoints 0-5 (their enemies, spawners, breakables, teleport points), the triggers, the NPC enano,
// the CutCreator with the points its cut-scenes name, the circles puzzle, and the CutSceneManager's level content
// (gameplay objects, prefabs, particles, materials, sounds, XML cut-scenes).
// Layout along +z: CP0 start (z 0) -> CP1 (60) -> CP2 circles door (100) -> CP4 bridge (150) -> CP3 two-lever door, mage (190) -> CP5 torch, end (230).
// The enemies of CP2, CP3 and CP5 start hidden: the CHECKPOINT action of their cut-scene shows them.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void Level1()
	{
		GameRig(false);
		CutSceneManager csm = rigCutSceneManager;
		List<GameObject> gpo = new List<GameObject>();	// the CutSceneManager's gamePlayObject, named as the cut-scenes name them
		Transform nivel = Obj("Nivel").transform;

		// Floor (top at y 0): the path and both sides, with a gap right of the bridge; the kill zone lies under the whole
		// level, so that a fall through the gap or off any edge ends in it.
		Suelo(nivel, -20, 20, -20, 155); Suelo(nivel, -20, 6, 155, 185); Suelo(nivel, -20, 20, 185, 270);
		Zona<KillZone>("KillZone", nivel, new Vector3(0, -6, 125), new Vector3(100, 4, 350));

		CheckPoint cp0 = NuevoCheckPoint(0, Vector3.zero), cp1 = NuevoCheckPoint(1, new Vector3(0, 0, 60)), cp2 = NuevoCheckPoint(2, new Vector3(0, 0, 100)),
			cp4 = NuevoCheckPoint(4, new Vector3(0, 0, 150)), cp3 = NuevoCheckPoint(3, new Vector3(0, 0, 190)), cp5 = NuevoCheckPoint(5, new Vector3(0, 0, 230));
		Transform asq = Asqueroso();

		// CP0: barrels (one with a potion), an asqueroso, a trigger spawner, the spawner of the summoner that the "esqueleto" cut-scene brings (CP0 is current then), help triggers.
		Barril("barril1", cp0.transform, new Vector3(-3, 0, 9), true);
		Barril("barril2", cp0.transform, new Vector3(3, 0, 9), false);
		Enemigo<EnemyController>("asqueroso", cp0.transform, new Vector3(3, 0, 34), false);
		AsquerosoSpawn aspawn = Zona<AsquerosoSpawn>("AsquerosoSpawn", cp0.transform, new Vector3(0, 0, 44), new Vector3(40, 4, 2));
		aspawn.checkPoint = cp0; aspawn.enemyPrefab = asq;
		aspawn.gameObject.AddComponent<MeshRenderer>();
		((BoxCollider)aspawn.collider).center = new Vector3(0, 2, -4);
		Invocador(cp0, new Vector3(0, 0, 56), asq);
		Corte(cp0.transform, new Vector3(0, 0, 6), "potionHelp");
		Corte(cp0.transform, new Vector3(0, 0, 12), "asquerosoCutScene");
		Corte(cp0.transform, new Vector3(0, 0, 18), "wrathHelp").musical_Enter_event = true;
		Corte(cp0.transform, new Vector3(0, 0, 22), "protectHelp");
		Corte(cp0.transform, new Vector3(0, 0, 48), "esqueleto");
		Zona<SoundTrigger>("SoundTrigger", cp0.transform, new Vector3(0, 0, 28), new Vector3(40, 4, 2)).musicalEventid = 11;
		CamTrigger ct = Zona<CamTrigger>("CamTrigger", cp0.transform, new Vector3(0, 0, 26), new Vector3(40, 4, 2));
		Obj("fordward", ct.transform, Vector3.up).transform.rotation = Quaternion.Euler(0, 20, 0);
		Obj("unfordward", ct.transform, Vector3.up).transform.rotation = Quaternion.Euler(0, 200, 0);
		Add<CutScenePlay>("CutScenePlay", nivel).cutSceneName = "test";
		// Behind the start: XML cut-scenes (alert, dialogue, NPC moves, gift) and the dev barrel.
		Corte(cp0.transform, new Vector3(-8, 0, -8), "alerta", "", 4);
		Corte(cp0.transform, new Vector3(-3, 0, -12), "dialogo", "", 4);
		Corte(cp0.transform, new Vector3(3, 0, -12), "enanoMueve", "", 4);
		Corte(cp0.transform, new Vector3(8, 0, -8), "regalo", "", 4);
		RompibleDev("barrilPruebas", nivel, new Vector3(-15, 0, -15));
		PlayAnimation preso = Add<PlayAnimation>("prisionero", nivel, new Vector3(-15, 0, 20));
		preso.animations = new[] { "grito", "walk" };
		Anim(preso.gameObject, "idle", "walk", "grito");
		Anim(Add<RandomAnimation>("murcielago", nivel, new Vector3(15, 4, 20)).gameObject, "idle");

		// CP1: a summoner skeleton with its own spawners, an asqueroso, a barrel with a potion; the secret zone (look-at on enter, off on exit).
		Enemigo<SkeletonController>("esqueleto", cp1.transform, new Vector3(0, 0, 20), false);
		Enemigo<EnemyController>("asqueroso", cp1.transform, new Vector3(-3, 0, 12), false);
		Barril("barril3", cp1.transform, new Vector3(3, 0, 2), true);
		foreach (Vector3 p in new[] { new Vector3(-5, 0, 16), new Vector3(5, 0, 16), new Vector3(0, 0, 24) }) Invocador(cp1, p, asq);
		CutTrigger secreto = Corte(cp1.transform, new Vector3(-14, 0, 10), "secretZone", "secretZoneOut", 4);
		secreto.oneShot = false;

		// CP2: the circles door and its puzzle, a shield skeleton, a particle pinned in place.
		Oculto(Enemigo<SkeletonShieldController>("esqueletoShield", cp2.transform, new Vector3(0, 0, 32), false));
		CutGameCirculos circulos = Gpo(gpo, "CutGameCirculos", cp2.transform, new Vector3(0, 1, 14)).AddComponent<CutGameCirculos>();
		Sonidos(circulos.gameObject, "giro1", "giro2", "giro3", "bien1", "bien2", "bien3", "abierta");
		CutGameCirculosSphere[] esferas = new CutGameCirculosSphere[3];
		for (int i = 0; i < 3; i++)
		{
			esferas[i] = Add<CutGameCirculosSphere>("sphere" + (i + 1), circulos.transform, new Vector3(i * 2 - 2, 0, 0));
			esferas[i].gameObject.AddComponent<SphereCollider>();
			Anim(esferas[i].gameObject, "uno:0.5", "dos:0.5", "tres:0.5");
		}
		circulos.sphere_trigger1 = esferas[0]; circulos.sphere_trigger2 = esferas[1]; circulos.sphere_trigger3 = esferas[2];
		circulos.sphere_animation1 = esferas[0].animation; circulos.sphere_animation2 = esferas[1].animation; circulos.sphere_animation3 = esferas[2].animation;
		circulos.sphere_animation1_win = CutGameCirculosSphere.State.dos;
		circulos.sphere_animation2_win = CutGameCirculosSphere.State.dos;
		CutTrigger puerta = Corte(cp2.transform, new Vector3(0, 0, 10), "puertaCirculos");
		puerta.runWhile = circulos.gameObject;
		puerta.icon = Blank(); puerta.icon_showOnIn = true;
		Gpo(gpo, "puertaCirculos", cp2.transform, new Vector3(0, 0, 22), "abrir:2").AddComponent<GamePlayObject_play>();
		Fx("niebla", cp2.transform, 0, false).gameObject.AddComponent<ParticleRepos>().target = new Vector3(10, 1, 100);

		// CP4: the bridge (its cut-scenes, the collapsing bridge with its magic ball, the mage on the far side).
		Corte(cp4.transform, new Vector3(0, 0, 8), "puente");
		Corte(cp4.transform, new Vector3(0, 0, 20), "mago");
		GamePlayObject_puente gpuente = Gpo(gpo, "nivel_puente", cp4.transform, new Vector3(0, 0, 20), "caer:3").AddComponent<GamePlayObject_puente>();
		gpuente.bolaMagia = Fx("bolaMagia", gpuente.transform, 0, false).GetComponent<ParticleEmitter>();
		gpuente.bolaMagia.emit = false;
		Gpo(gpo, "mageCutScene", cp4.transform, new Vector3(0, 0, 28), "disparo_nuevo:2", "segira_nuevo:3");
		Add<PlaneAlphaDist>("nieblaPuente", cp4.transform, new Vector3(10, 0, 20)).gameObject.AddComponent<MeshRenderer>().sharedMaterial.SetColor("_TintColor", new Color(1, 1, 1, 0.2f));

		// CP3 (after the fall): the two-lever door with its gears, pylons and spheres; the mage with its teleport points.
		ObjectController palanca1 = Barril("palanca1", cp3.transform, new Vector3(-3, 0, 10), false);
		ObjectController palanca2 = Barril("palanca2", cp3.transform, new Vector3(3, 0, 10), false);
		PuertaReja reja = Add<PuertaReja>("puertaReja", cp3.transform, new Vector3(0, 0, 16));
		reja.ob1 = palanca1; reja.ob2 = palanca2; reja.cutScene_name = "puertaEngranaje";
		CutTrigger engranaje = Corte(cp3.transform, new Vector3(0, 0, 6), "puertaEngranaje");
		engranaje.runState = true; engranaje.estado = 4; engranaje.runWhile = reja.gameObject;
		foreach (string lado in new[] { "derecha", "izquierda" })
		{
			Gpo(gpo, "puerta_engranaje_" + lado, cp3.transform, new Vector3(lado == "derecha" ? 2 : -2, 2, 16), "girar:1").AddComponent<GamePlayObject_play>();
			Gpo(gpo, "puerta_engranaje_" + lado + "_sp1", cp3.transform, new Vector3(lado == "derecha" ? 2 : -2, 3, 16));
			Gpo(gpo, "puerta_engranaje_" + lado + "_sp2", cp3.transform, new Vector3(lado == "derecha" ? 2 : -2, 1, 16));
		}
		GamePlayObject_plays verja = Gpo(gpo, "puerta_engranaje_verja", cp3.transform, new Vector3(0, 0, 16), "subir:2").AddComponent<GamePlayObject_plays>();
		GamePlayObject_swapMaterial cadena = Add<GamePlayObject_swapMaterial>("verja_cadena", verja.transform, Vector3.up);
		cadena.gameObject.AddComponent<MeshRenderer>();
		cadena.swapMaterial = Mat("cadenaRota");
		verja.gameObject = new[] { cadena.gameObject };
		for (int i = 1; i <= 2; i++)
		{
			ObjectController pilon = Barril("pilon" + i, cp3.transform, new Vector3(i == 1 ? -7 : 7, 0, 14), false);
			gpo.Add(pilon.gameObject);
			Gpo(gpo, "pilon" + i + "_sphere1", pilon.transform, new Vector3(0, 2, 0));
			Gpo(gpo, "pilon" + i + "_sphere2", pilon.transform, new Vector3(0, 3, 0));
		}
		MageController mago = Oculto(Enemigo<MageController>("mage", cp3.transform, new Vector3(0, 0, 30), false));
		mago.mageTeleport_zero = Obj("mageTeleportZero", nivel, new Vector3(0, -50, 0)).transform;
		List<TeleportPoint> tps = new List<TeleportPoint>();
		foreach (Vector3 p in new[] { new Vector3(-6, 0, 27), new Vector3(6, 0, 27), new Vector3(0, 0, 35) })
		{
			tps.Add(Add<TeleportPoint>("TeleportPoint", cp3.transform, p));
			tps[tps.Count - 1].gameObject.AddComponent<MeshRenderer>();
		}
		mago.teleportPoint = tps.ToArray();

		// CP5: torch zone (the cut-scene removes the torch blocker), torch on (XML), the end trigger; decoration. Its enemies
		// stand more than their sight (15) past the torch trigger, so that walking on lights the torch before they engage.
		Corte(cp5.transform, new Vector3(0, 0, 6), "antorcha");
		Oculto(Enemigo<EnemyController>("asqueroso", cp5.transform, new Vector3(-3, 0, 30), false));
		Oculto(Enemigo<SkeletonController>("esqueleto", cp5.transform, new Vector3(3, 0, 30), false));
		Corte(cp5.transform, new Vector3(0, 0, 12), "antorchaOn");
		Corte(cp5.transform, new Vector3(0, 0, 26), "final");
		Gpo(gpo, "antorchaStop", cp5.transform, new Vector3(0, 0, 8));
		Transform decorado = Add<DetachChildrenAndDestroy>("decorado", cp5.transform, new Vector3(0, 0, 14)).transform;
		foreach (int x in new[] { -5, 5 }) Add<BillBoard>("fuego", decorado, new Vector3(x, 2, 0)).gameObject.AddComponent<MeshRenderer>();
		AutoHide cartel = Add<AutoHide>("cartel", cp5.transform, new Vector3(3, 1, 2));
		cartel.gameObject.AddComponent<MeshRenderer>();
		cartel.time = 5f;
		Gpo(gpo, "antorcha_fuego", cp5.transform, new Vector3(-3, 2, 12)).AddComponent<ParticleEmitter>();

		// Cut-scene props on the path.
		Gpo(gpo, "esqueletoCutScene", cp0.transform, new Vector3(0, 0, 52), "invocacion:2");
		GamePlayObject_cam asqCam = Gpo(gpo, "asqueroso_cutscene", cp0.transform, new Vector3(0, 0, 16), "caida:1.5").AddComponent<GamePlayObject_cam>();
		asqCam.animation = asqCam.GetComponent<Animation>();
		asqCam.realPoint = Obj("camara", asqCam.transform, new Vector3(0, 3, -4)).transform;
		Gpo(gpo, "dragon_lombriz", nivel, new Vector3(8, 0, 14), "Take 001:4");
		Gpo(gpo, "camAnim", nivel, new Vector3(0, 4, 0), "recorrido:3");

		// The recorder: one CutPoints per cut-scene, a CutPoint per name its actions use (before the NPC: its Start reads them).
		Transform creador = Add<CutCreator>("CutCreator", nivel).transform;
		Puntos(creador, "potionHelp", cp0, 6, "point");
		Puntos(creador, "wrathHelp", cp0, 18, "point");
		Puntos(creador, "protectHelp", cp0, 22, "point");
		Puntos(creador, "final", cp5, 26, "camPos1", "camPos2");
		Puntos(creador, "puente", cp4, 8, "player", "camPos1", "camPos1-1", "camPos2", "camPos2-1", "camPos4");
		Puntos(creador, "antorcha", cp5, 6, "player", "camPos1", "camPos2");
		Puntos(creador, "esqueleto", cp0, 50, "player", "point1", "point2", "point3", "camPos0", "camPos1", "camPos3");
		Puntos(creador, "asquerosoCutScene", cp0, 14, "player", "point", "polvo", "camPos1", "camPos2", "camPos3");
		Puntos(creador, "intro", cp0, 2, "player", "enanoDush", "introCam1", "introCam2", "cam0", "cam1", "cam1-1", "cam1-2", "cam1-3", "cam2", "cam3", "cam4", "cam5");
		Puntos(creador, "mago", cp4, 18, "player", "player2", "pointdisparo", "particle10", "camPos1", "camPos2", "camPos3", "camPos4",
			"camPos5", "camPos6", "camPos7", "camPos8", "camPos9", "camPos10", "camPos11", "camPos12");
		Puntos(creador, "secretZone", cp1, 10, "point");
		Puntos(creador, "puertaEngranaje", cp3, 10, "player", "particle1", "particle2", "particle3", "cam1", "cam2", "cam3", "cam5", "cam6");
		Puntos(creador, "puertaCirculos", cp2, 14, "player", "point", "camPos1", "camPos2");
		Puntos(creador, "test", cp0, 0);

		// NPC enano: lipsync head, talk audios with their <ph b t> keys, the intro track on its "cutscene" clip, head look.
		GameObject enano = Obj("NPC_enano", nivel, new Vector3(3, 0, 6));
		enano.transform.rotation = Quaternion.Euler(0, 180, 0);
		enano.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		enano.AddComponent<AudioSource>();
		Transform columna = Obj("columna", Obj("FURRIA", enano.transform).transform, Vector3.up).transform;
		Transform cabeza = Obj("cabeza", columna, new Vector3(0, 0.6f, 0)).transform;
		Func<float, Mesh> malla = y => new Mesh { vertices = new[] { Vector3.zero, Vector3.up, new Vector3(0.1f, y, 0) } };
		cabeza.gameObject.AddComponent<MeshFilter>();
		cabeza.gameObject.AddComponent<SkinnedMeshRenderer>().sharedMesh = malla(0);
		HeadLookController hl = enano.AddComponent<HeadLookController>();
		hl.rootNode = enano.transform; hl.effect = 0;
		hl.segments = new[] { new BendingSegment { firstTransform = columna, lastTransform = cabeza } };
		hl.nonAffectedJoints = new[] { new NonAffectedJoints { joint = Obj("brazo", columna).transform, effect = 0.5f } };
		NpcLipsync npc = enano.AddComponent<NpcLipsync>();
		npc.nombre = "enano";
		npc.cabeza = cabeza;
		npc.animation = Anim(enano, "idle1", "cutscene:31", "hablar:2", "walk");
		npc.cabezas = new[] { malla(0), malla(0.5f), malla(1) };
		npc.audios = new[] { Clip("enano_intro", 31), Clip("enano_dialogo", 2) };
		npc.lipsync = new[] { Labios(31), Labios(2) };
		enano.AddComponent<CutSceneEvent_Enano>();
		TestNPCLipsync test = Add<TestNPCLipsync>("TestNPCLipsync", nivel);
		test.npcLipsync = npc; test.enabled = false;

		// Dev overlay: frames per second, hidden (`set HUDFPS enabled true` shows its GUIText).
		GUIText fps = GuiText("HUDFPS", nivel);
		fps.gameObject.AddComponent<HUDFPS>();
		fps.enabled = false;

		// What the cut-scenes ask the CutSceneManager for by name.
		csm.npc = new[] { npc };
		csm.gamePlayObject = gpo.ToArray();
		csm.materials = new[] { Mat("magiaVerde"), Mat("magiaRoja"), Mat("pilonCristalRed") };
		csm.prefab = new[] { Ayuda("gui_potion"), Ayuda("gui_wrath"), Ayuda("gui_protect"),
			Renombrar(Asqueroso(), "asquerosoCae"), Renombrar(Asqueroso(), "asquerosoUno"), Renombrar(Esqueleto(), "esqueletoCast") };
		csm.particles = Array.ConvertAll(new[] { "polvoAsqueroso", "disparomagocutscene", "explosion", "dust", "dust2", "enanoDush" },
			n => new ParticlePrefab { name = n, prefab = Fx(n) });
		csm.XMLCutScene = new[] {
			Xml("alerta", Estado(CutState.Type.DINAMIC, new Accion_ALERT { title = "Alerta", msg = "Cuidado con los esqueletos", cutAlert = Cut.CUTALERT.WINDOW })),
			Xml("antorchaOn", Estado(CutState.Type.DINAMIC, new Accion_ANTORCHA { mostrar = true })),
			Xml("regalo", Estado(CutState.Type.DINAMIC, new Accion_POTIONADD(), new Accion_GOPLAY_PARTICLE { name = "antorcha_fuego", emit = false },
				new Accion_CAMERAANIM { name = "camAnim", animation = "recorrido", enabled = true }, new Accion_WAIT { time = 1 }, new Accion_CAMERAANIM { enabled = false })),
			Xml("enanoMueve", Estado(CutState.Type.DINAMIC,
				new Accion_NPCPOS { npcName = "enano", position = new Vector3(4, 0, 6), rotation = Quaternion.identity },
				new Accion_NPCMOV { npcName = "enano", position = new Vector3(6, 0, 8), animation = "walk", time_move = 1, speed_rotation = 0.2f },
				new Accion_WAIT { time = 1.2f },
				new Accion_NPCROT { npcName = "enano", angle = 90, time = 0.5f },
				new Accion_WAIT { time = 0.6f },
				new Accion_NPCLKA { npcName = "enano", position = new Vector3(0, 2, 0), time = 0.5f, effect = 1 },
				new Accion_NPCANIM { npcName = "enano", animation = "hablar", blending = 0.2f },
				new Accion_NPCTALK { npcName = "enano", animationName = "hablar", indexTalk = 1, blending = 0.2f })),
			Xml("dialogo", Estado(CutState.Type.STATIC,
					new Accion_CANCELABLE { cancelable = true, state = 1 },
					new Accion_DIALOGO { npcName = "enano", pregunta = "¿Quién eres?", animationName = "hablar", indexTalk = 1, blending = 0.2f, numDialogo = 1, totDialogo = 1 },
					new Accion_OPCION { opcion = "Un héroe", indexAudio = 0, cutOpcion = Cut.CUTOPCION.CORRECTA },
					new Accion_OPCION { opcion = "Nadie", indexAudio = 1, cutOpcion = Cut.CUTOPCION.INCORRECTA },
					new Accion_OPCION { opcion = "No lo sé", indexAudio = 1, cutOpcion = Cut.CUTOPCION.INCORRECTA },
					new Accion_OPCION { opcion = "Tu peor pesadilla", indexAudio = 1, cutOpcion = Cut.CUTOPCION.INCORRECTA },
					new Accion_OPCION { opcion = "¿Cómo?", indexAudio = 1, cutOpcion = Cut.CUTOPCION.REPETIR },
					new Accion_FEEDBACK { npcName = "enano", npcTexto = "Ya veremos", animationName = "hablar", indexTalk = 1, blending = 0.2f, feedbacksp = "Bien", feedbacken = "Good" }),
				Estado(CutState.Type.STATIC, new Accion_WAIT { time = 0.1f })),
		};
	}

	// A floor slab with its top at y 0, from x0..x1 and z0..z1 (level collision).
	static void Suelo(Transform parent, float x0, float x1, float z0, float z1)
	{
		BoxCollider b = Add<BoxCollider>("suelo", parent, new Vector3((x0 + x1) / 2, -0.5f, (z0 + z1) / 2));
		b.size = new Vector3(x1 - x0, 1, z1 - z0);
		b.gameObject.layer = LayerNivel;
	}

	// A gameplay object (renderer, clips) that the cut-scenes reach by name through the CutSceneManager.
	static GameObject Gpo(List<GameObject> gpo, string name, Transform parent, Vector3 pos, params string[] clips)
	{
		GameObject go = Obj(name, parent, pos);
		go.AddComponent<MeshRenderer>();
		if (clips.Length > 0) Anim(go, clips);
		gpo.Add(go);
		return go;
	}

	static E Oculto<E>(E c) where E : Component { c.gameObject.SetActiveRecursively(false); return c; }

	// A trigger zone (box) carrying component C.
	static C Zona<C>(string name, Transform parent, Vector3 pos, Vector3 size) where C : Component
	{
		C c = Add<C>(name, parent, pos);
		BoxCollider b = c.gameObject.AddComponent<BoxCollider>();
		b.isTrigger = true; b.size = size; b.center = new Vector3(0, size.y / 2, 0);
		return c;
	}

	// A CutTrigger "<cut-scene>Trigger" across the floor, or 'width' wide (names empty as the inspector leaves them).
	static CutTrigger Corte(Transform parent, Vector3 pos, string enter, string exit = "", float width = 40)
	{
		CutTrigger t = Zona<CutTrigger>(enter + "Trigger", parent, pos, new Vector3(width, 4, width < 40 ? width : 2));
		t.cutSceneName_enter = enter; t.cutSceneName_exit = exit;
		return t;
	}

	static EnemySpawn Invocador(CheckPoint cp, Vector3 pos, Transform prefab)
	{
		EnemySpawn es = Add<EnemySpawn>("EnemySpawn", cp.transform, pos);
		es.checkPoint = cp; es.enemyPrefab = prefab;
		es.spawnPosition = Add<MeshRenderer>("spawnPosition", es.transform, Vector3.forward).transform;
		Anim(es.gameObject, "Take 001:0.5");
		return es;
	}

	// A breakable (ObjectController): whole model, broken left/right models with their pieces (Trozo), particles, optional potion.
	static ObjectController Barril(string name, Transform parent, Vector3 pos, bool potion)
	{
		ObjectController oc = Add<ObjectController>(name, parent, pos);
		GameObject go = oc.gameObject;
		go.layer = LayerNivel;
		go.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
		oc.soundController = Sonidos(go, "broken");
		oc.objTransform = Add<MeshRenderer>(name + "_base", go.transform).transform;
		oc.objTransform_roto_derecha = Roto(name + "_roto_derecha", go.transform);
		oc.objTransform_roto_izquierda = Roto(name + "_roto_izquierda", go.transform);
		oc.particle_position = Obj("particulas", go.transform, Vector3.up).transform;
		oc.prefab_particle = Fx("astillas", null, 2f);
		oc.potion = potion;
		if (potion) { oc.potionTransform = Add<MeshRenderer>("pocion", go.transform, Vector3.up).transform; Anim(oc.potionTransform.gameObject, "Take 001:1.5"); }
		return oc;
	}
	static Transform Roto(string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<MeshRenderer>();
		Anim(go, "Take 001");
		go.AddComponent<ObjectBroken>();
		Trozo t = Add<Trozo>("trozo", go.transform, new Vector3(1, 0.6f, 0));
		t.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		((SphereCollider)t.collider).radius = 0.2f;
		t.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		t.prefab = Fx("polvoTrozo", null, 1f);
		return go.transform;
	}

	// The dev barrel of Rompible (its GUI buttons break it left or right).
	static void RompibleDev(string name, Transform parent, Vector3 pos)
	{
		Transform t = Add<Rompible>(name, parent, pos).transform;
		foreach (string s in new[] { "_base", "_roto_derecha", "_roto_izquierda" }) Anim(Obj(name + s, t).gameObject, "Take 001");
	}

	// CutPoints named as the cut-scene, a CutPoint per name near dz ahead of the checkpoint (player points on the path, camera points raised).
	static void Puntos(Transform creador, string scene, CheckPoint area, float dz, params string[] names)
	{
		Vector3 at = area.transform.position + new Vector3(0, 0, dz);
		Transform cps = Add<CutPoints>(scene, creador).transform;
		for (int i = 0; i < names.Length; i++)
			Add<CutPoint>(names[i], cps, at + (names[i].StartsWith("player") ? new Vector3(0, 0, i * 2) : new Vector3(i % 4 * 2 - 3, names[i].StartsWith("cam") ? 3 : 0, i / 4 * 2 - 3)));
	}

	// A help message prefab (INSTANTIATE "gui_*"): a full-screen GUITexture, its worm frames.
	static GameObject Ayuda(string name)
	{
		GUITexture g = GuiTex(name);
		g.gameObject.AddComponent<GUITextureResizer>();
		g.gameObject.AddComponent<Gusano>().textures = new Texture[] { Blank(), Blank() };
		return Engine.Prefab(g.gameObject);
	}

	static GameObject Renombrar(Transform prefab, string name) { prefab.name = name; return prefab.gameObject; }

	// Lipsync keys for a talk of 'seconds': a mouth shape (b) until each time (t, ms).
	static TextAsset Labios(float seconds)
	{
		string s = "<lipsync>";
		for (int t = 200, b = 1; t < seconds * 1000; t += 300, b = b % 2 + 1) s += "<ph b=\"" + b + "\" t=\"" + t + "\"/>";
		return new TextAsset(s + "</lipsync>");
	}

	// An XML cut-scene asset (as XMLOADER reads it) with its states in order.
	static TextAsset Xml(string name, params CutState[] states)
	{
		for (int i = 0; i < states.Length; i++) states[i].id = i;
		return new TextAsset(XMLOADER.SerializeObject(new CutScene { name = name, startState = 0, state = states }, typeof(CutScene)));
	}
	static CutState Estado(CutState.Type type, params IAccion[] acciones)
	{
		for (int i = 0; i < acciones.Length; i++) acciones[i].id = i;
		return new CutState { type = type, accion = acciones };
	}
}
