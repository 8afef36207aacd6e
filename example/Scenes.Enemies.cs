// The four enemy kinds (Level1 places them; SurvivalSpawn, EnemySpawn, AsquerosoSpawn and the INSTANTIATE action clone
// them): placeholder bodies with the clips, AI states, dead prefab, blood emitters, cut materials and sounds their scripts use.
using System;
using UnityEngine;
using D = AnimationPlay.ActionDirection;
using S = IA_State.Type;
using T = IA_Transition.Type;

public static partial class Scenes
{
	public const int LayerEnemigo = 9;

	public static Transform Asqueroso() { return AsPrefab(() => Enemigo<EnemyController>("asqueroso", null, Vector3.zero, true)); }
	public static Transform Esqueleto() { return AsPrefab(() => Enemigo<SkeletonController>("esqueleto", null, Vector3.zero, true)); }
	public static Transform EsqueletoEscudo() { return AsPrefab(() => Enemigo<SkeletonShieldController>("esqueletoShield", null, Vector3.zero, true)); }
	public static Transform Mago() { return AsPrefab(() => Enemigo<MageController>("mage", null, Vector3.zero, true)); }

	// Built as in a scene load (no Awake while the fields are set), then taken out of the scene: also callable outside a load.
	static Transform AsPrefab(Func<Component> build)
	{
		Engine.BeginLoad();
		try { return Engine.Prefab(build().gameObject).transform; }
		finally { Engine.EndLoad(); }
	}

	// An enemy named as its kind ("asqueroso", "esqueleto", "esqueletoShield", "mage"): live in the scene (spawn false) or a prefab's body.
	public static E Enemigo<E>(string name, Transform parent, Vector3 pos, bool spawn) where E : EnemyController
	{
		GameObject go = Obj(name, parent, pos);
		go.tag = "Enemy";
		go.layer = LayerEnemigo;
		go.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		Animation anim = Anim(go, "idle", "walk", "miedo", "strafe_derecha", "strafe_izquierda", "ataque1:1.2", "ataque2", "invocar:1.5",
			"proteger:0.5", "desarmar", "desequilibrio", "fireball:2", "reBall:3", "telePort");
		EnemyAnimation ea = go.AddComponent<EnemyAnimation>();
		ea.animationsAttack = new[] { Ap("ataque1", 0.5f, D.LEFT), Ap("ataque2", 0.4f, D.RIGHT) };
		for (int i = 0; i < ea.animationsAttack.Length; i++)
			anim[ea.animationsAttack[i].animation].clip.AddEvent(new AnimationEvent { time = ea.animationsAttack[i].action_time, functionName = "ActionTimeEvent", floatParameter = i });
		ea.animationsImpact = PorDireccion(anim, "impacto_", 0.4f);
		ea.animationsDead = PorDireccion(anim, "muerte_", 0.2f);
		ea.ANIMATION_CAST = "invocar";
		ea.ANIMATION_PROTECT = "proteger"; ea.ANIMATION_PROTECT_ACTIONTIME = 0.2f;
		ea.ANIMATION_DISARM = "desarmar"; ea.ANIMATION_DESEQUILIBRIO = "desequilibrio";
		foreach (D d in Enum.GetValues(typeof(D)))
		{
			BloodEmitter b = Add<BloodEmitter>("sangre_" + d, go.transform, new Vector3(0, 1.5f, 0));
			b.direction = d;
			b.particle = Fx("sangre", null, 1f);
		}
		TextMesh debug = Add<TextMesh>("debugState", go.transform, new Vector3(0, 2.5f, 0));
		debug.gameObject.AddComponent<MeshRenderer>();

		E e = go.AddComponent<E>();
		e.debugState = debug;
		e.spawn = spawn;
		e.skinedMeshRenderer = Add<SkinnedMeshRenderer>("mesh", go.transform);
		e.enemyMaterials = go.AddComponent<EnemyMaterials>();
		e.enemyMaterials.environment = EnvironmentMaterials.Environment.SEWER;
		e.enemyMaterials.environmentMaterials = new[] { new EnvironmentMaterials { environment = EnvironmentMaterials.Environment.SEWER,
			initial = Mat(name), left = Mat(name + "_corteL"), right = Mat(name + "_corteR"), left_right = Mat(name + "_corteLR") } };
		e.soundController = Sonidos(go, "alert", "attack", "dontAttack", "impact", "attackProtect", "espadazo", "cast", "protect", "equilibrio",
			"ballDestruccion", "ballCreate", "teleport");
		e.deadPrefab = Muerto(name);
		e.IA_state = Estados(e is SkeletonController, e is MageController);
		SkeletonController sk = e as SkeletonController;
		if (sk != null) { sk.invokeTime = 5f; sk.fireBallPrefab = BolaDeFuego(); }
		SkeletonShieldController sh = e as SkeletonShieldController;
		if (sh != null)
		{
			sh.shieldTransform = Obj("escudo", go.transform, new Vector3(0.4f, 1.2f, 0.4f)).transform;
			sh.shieldTransform.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			sh.shieldTransform.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.8f, 0.1f);
			sh.shieldTransform_broken_L = Obj("escudoRoto_L", go.transform, new Vector3(-0.3f, 1.2f, 0.4f)).transform;
			sh.shieldTransform_broken_R = Obj("escudoRoto_R", go.transform, new Vector3(0.3f, 1.2f, 0.4f)).transform;
			sh.shieldPrefab_broken_L = EscudoRoto("escudoRoto_L");
			sh.shieldPrefab_broken_R = EscudoRoto("escudoRoto_R");
		}
		MageController m = e as MageController;
		if (m != null)
		{
			m.ballTransform = Obj("bola", go.transform, new Vector3(0, 1.5f, 1.2f)).transform;
			m.ballMagic = Obj("bolaMagica", m.ballTransform).transform;
			m.light = Add<Light>("luz", go.transform, new Vector3(0, 2, 0));
			m.castingtParticules_teleport = Add<ParticleEmitter>("cast_teleport", go.transform);
			m.castingtParticules_fireball = Add<ParticleEmitter>("cast_fireball", go.transform);
			m.castingtParticules_reBall = Add<ParticleEmitter>("cast_reBall", go.transform);
			m.fireBallPrefab = BolaDeFuego();
			m.reBall = BolaMago("reBall");
			m.destruccionLeftBall = BolaMago("destruccionBola_L");
			m.destruccionRightBall = BolaMago("destruccionBola_R");
			m.telePortParticlesTrace = Fx("teleportTrace", null, 0f);
			m.telePortParticlesTrace.gameObject.AddComponent<MageTrace>().speed = 10f;
			m.teleportPoint = new TeleportPoint[0];
		}
		return e;
	}

	static AnimationPlay Ap(string anim, float actionTime, D dir) { return new AnimationPlay { animation = anim, action_time = actionTime, blending = 0.2f, actionDirection = dir }; }

	// One clip and entry per hit direction ("impacto_LEFT", ...): the code picks them by the player's attack direction.
	static AnimationPlay[] PorDireccion(Animation anim, string prefix, float actionTime)
	{
		Array dirs = Enum.GetValues(typeof(D));
		AnimationPlay[] list = new AnimationPlay[dirs.Length];
		for (int i = 0; i < list.Length; i++)
		{
			list[i] = Ap(prefix + dirs.GetValue(i), actionTime, (D)dirs.GetValue(i));
			anim.AddClip(new AnimationClip(list[i].animation, 1f), list[i].animation);
		}
		return list;
	}

	static Material Mat(string name) { return new Material { name = name }; }

	// Melee: idle until the player is seen, alert, chase a free attack slot, combat there (the skeleton casts when it can).
	// Mage: alert, then keeps its distance and casts whenever it can (re-entering combat while it sees the player, so that
	// the game is in COMBAT, which its casting needs, after a cut-scene that hid the alert).
	static IA_State[] Estados(bool invoca, bool mago)
	{
		IA_Transition ready = Tr(T.IS_READY, mago ? S.COMBAT : S.CHASE);
		return new[] {
			St(S.IDLE, Tr(T.PLAYER_VISIBLE, S.ALERT, 15f)),
			St(S.ALERT, ready),
			mago ? St(S.COMBAT, Tr(T.CAN_CAST, S.CAST), Tr(T.PLAYER_VISIBLE, S.COMBAT, 25f)) : St(S.COMBAT, Tr(T.OUT_ATTACKPOS, S.CHASE, 1.5f)),
			invoca ? St(S.CHASE, Tr(T.CAN_CAST, S.CAST), Tr(T.IN_ATTACKPOS, S.COMBAT, 0.6f)) : St(S.CHASE, Tr(T.IN_ATTACKPOS, S.COMBAT, 0.6f)),
			St(S.CAST, ready),
		};
	}
	static IA_State St(S state, params IA_Transition[] t) { return new IA_State { state = state, transition = t }; }
	static IA_Transition Tr(T type, S to, float distance = 0) { return new IA_Transition { transition = type, newState = to, distance = distance }; }

	// A SoundController on go with a clip per name (the name is the clip's) and its own SoundEmitter prefab.
	public static SoundController Sonidos(GameObject go, params string[] names)
	{
		SoundController sc = go.AddComponent<SoundController>();
		GameObject em = new GameObject("SoundEmitter");
		em.AddComponent<AudioSource>();
		em.AddComponent<SoundEmitter>();
		sc.soundEmitterPrefab = Engine.Prefab(em).transform;
		sc.audios = Array.ConvertAll(names, n => new AudioFile { name = n, file = Clip(n, 0.5f) });
		return sc;
	}

	// A particle prefab (ParticleEmitter + ParticleController, destroyed after 'life' seconds when > 0), or a live one under parent.
	public static Transform Fx(string name, Transform parent = null, float life = 0f, bool prefab = true)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<ParticleEmitter>();
		go.AddComponent<ParticleController>();
		if (life > 0) go.AddComponent<AutoDestroy>().time = life;
		return prefab ? Engine.Prefab(go).transform : go.transform;
	}

	// Dead body: plays the death clip, sheds blood twice, its ragdoll part leaves dust, then it disappears.
	static Transform Muerto(string name)
	{
		GameObject go = Obj(name + "_muerto");
		Animation anim = Anim(go, "dead");
		PorDireccion(anim, "muerte_", 0f);
		EnemyDead ed = go.AddComponent<EnemyDead>();
		ed.soundController = Sonidos(go, "dead");
		ed.bloodEmitter = new[] { Add<BloodEmitter>("sangre1", go.transform, new Vector3(0, 1, 0)), Add<BloodEmitter>("sangre2", go.transform, new Vector3(0, 0.5f, 0)) };
		foreach (BloodEmitter b in ed.bloodEmitter) b.particle = Fx("sangre", null, 1f);
		ed.bloodEmitterDelay = new[] { 0f, 0.5f };
		EnemyRagdoll rd = Add<EnemyRagdoll>("ragdoll", go.transform, Vector3.up);
		rd.FxSpawn = rd.transform;
		rd.prefabFx = Fx("polvoRagdoll", null, 1f);
		rd.timeToDestroy = 2.5f;
		return Engine.Prefab(go).transform;
	}

	static Transform BolaDeFuego()
	{
		GameObject go = Obj("fireBall");
		go.AddComponent<ParticleEmitter>();
		go.AddComponent<Rigidbody>().isKinematic = true;
		SphereCollider sc = go.AddComponent<SphereCollider>();
		sc.isTrigger = true; sc.radius = 0.2f;
		FireBall fb = go.AddComponent<FireBall>();
		fb.speed = 0.2f;
		fb.explosionParticles = Fx("explosionFireBall", null, 1f);
		return Engine.Prefab(go).transform;
	}

	static Transform BolaMago(string name)
	{
		GameObject go = Obj(name);
		go.AddComponent<ParticleEmitter>();
		go.AddComponent<MageBall>();
		return Engine.Prefab(go).transform;
	}

	static Transform EscudoRoto(string name)
	{
		GameObject go = Obj(name);
		Anim(go, "romper:0.8");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<Shield>();
		return Engine.Prefab(go).transform;
	}
}
