using UnityEngine;
using Xunit;

// The player's jobs in Level1 and the player rules, each from the example's start: the story
// begins (Space, escape skips the movie); the 31 s intro cut-scene, which escape does not cancel, is ended as the last
// event of the enano's track ends it (End("intro")), its clip stopped. Far places are reached by moving the player.
public class PlayerTests
{
	static GameManager gm;
	static PlayerController pc;

	static void Jugar()
	{
		gm = Play.Story();
		pc = gm.playerController;
		Assert.Equal(GameManager.State.MOVE, gm.state);
	}

	static void Poner(float x, float y, float z, float yaw = 0)
	{
		gm.playerTransform.position = new Vector3(x, y, z);
		gm.playerTransform.rotation = Quaternion.Euler(0, yaw, 0);
	}

	static void Raton(float x, float seconds)
	{
		Play.Do("axis Mouse X " + x.ToString(System.Globalization.CultureInfo.InvariantCulture), "wait " + seconds, "axis Mouse X 0");
	}

	// Horizontal distance from the camera to the player.
	static float Distancia()
	{
		Vector3 d = gm.cameraTransform.position - gm.playerTransform.position;
		d.y = 0;
		return d.magnitude;
	}

	// Runs frames until the condition holds, at most max seconds.
	static bool Hasta(System.Func<bool> condicion, float max)
	{
		for (float t = 0; t < max && !condicion(); t += 0.1f) Play.Do("wait 0.1");
		return condicion();
	}

	static bool Anim(string clip) { return gm.player.animation.IsPlaying(clip); }

	// The CP0 asqueroso with the player 2.5 in front of it.
	static EnemyController Asqueroso(float yaw = 0)
	{
		EnemyController e = CheckPointManager.GetInstance().GetCheckPoint(0).enemies[0];
		Vector3 p = e.transform.position;
		Poner(p.x, 0, p.z - 2.5f, yaw);
		return e;
	}

	// An enemy's attack landing: the action event of its attack clip.
	static void Golpe(EnemyController e) { e.ActionTime(new AnimationEvent { floatParameter = 0 }); }

	// Walk along the camera's view (turned by the mouse), falling to the floor; walk/idle clips; Fire2 held protects and stops the walk.
	[Fact]
	public void Player_WalksWithCameraAndGravity_ProtectsWhileHeld()
	{
		Jugar();
		Play.Do("wait 1");	// the camera's glide back from the cut-scene
		Raton(1, 0.36f);
		Assert.Equal(90, gm.cameraTransform.eulerAngles.y, 0);
		Poner(0, 1.5f, 0);
		Play.Do("axis Vertical 1", "wait 0.5");
		Vector3 p = gm.playerTransform.position;
		Assert.True(p.x > 2 && Mathf.Abs(p.z) < 0.1f, "walked " + p);
		Assert.Equal(0, p.y, 1);
		Assert.True(Anim("walk"));

		Play.Do("hold Fire2", "wait 0.3");
		Assert.True(pc.protect);
		Assert.True(Anim("protected_left"));
		Assert.Equal(p.x, gm.playerTransform.position.x, 1);
		Play.Do("release Fire2", "axis Vertical 0", "wait 0.3");
		Assert.False(pc.protect);
		Assert.True(Anim("idle"));
	}

	// Fire1 turns the player to the best target and hits it at the attack's action time; its last life kills it.
	[Fact]
	public void Attack_HitsBestTargetAtActionTime_Kills()
	{
		Jugar();
		EnemyController e = Asqueroso(90);
		e.life = 1;
		Play.Do("press Fire1");
		Assert.Equal(0, Vector3.Angle(gm.playerTransform.forward, Vector3.forward), 0);
		Play.Do("wait 0.3");
		Assert.True(e.active);
		Play.Do("wait 0.2");
		Assert.Equal(0, e.life);
		Assert.False(e.active);
		Assert.NotNull(Play.Obj("asqueroso_muerto(Clone)"));
	}

	// A hit while protecting costs no life but shakes the camera; an unprotected one shows a
	// blood overlay with its sound; a potion (Fire3) gives the life back, clears the overlay and, the last one, needs power.
	[Fact]
	public void Hits_BlockedWhileProtecting_BloodOverlay_Potion()
	{
		Jugar();
		EnemyController e = Asqueroso();
		Transform temblor = Play.Obj("cameraTurbulence").transform;
		Play.Do("hold Fire2", "wait 0.04");
		Golpe(e);
		Play.Do("wait 0.04");
		Assert.Equal(5, pc.life);
		Assert.NotEqual(0, temblor.localPosition.y);
		Play.Do("release Fire2", "wait 0.6");
		Assert.Equal(0, temblor.localPosition.y);

		Golpe(e);
		string s = Play.Do("wait 0.06", "screen");
		Assert.Equal(4, pc.life);
		Assert.True(Play.Obj("sangre0").renderer.enabled);
		Assert.Contains(": sangre_a", s);

		Play.Do("press Fire3", "wait 0.2");
		Assert.Equal(5, pc.life);
		Assert.Equal(0, pc.potions);
		Assert.Equal(Hability.State.NEEDPOWER, HabilityManager.GetInstance().habPotion.state);
		Assert.False(Play.Obj("sangre0").renderer.enabled);
	}

	// Mouse orbit; the protect offset brings the camera in; a breakable behind the player (level collision) pulls it
	// closer; walking forward into the CamTrigger turns it toward the trigger's "fordward" arrow (yaw 20).
	[Fact]
	public void Camera_OrbitProtectOffsetWallAndCamTrigger()
	{
		Jugar();
		Play.Do("wait 2");	// the glide back from the cut-scene, the offset easing out
		Raton(1, 0.36f);
		float d = Distancia();
		Play.Do("hold Fire2", "wait 0.5");
		Assert.True(Distancia() < d - 0.1f, "protect " + Distancia() + " move " + d);
		Play.Do("release Fire2", "wait 0.5");
		d = Distancia();
		Assert.True(d > 3.3f, "move " + d);

		Poner(0, 0, 9);		// barril1 3 behind (x -3)
		Play.Do("wait 0.1");
		Assert.True(Distancia() < 2.6f, "wall " + Distancia());
		GameObject muro = new GameObject("muro");	// a wall right at the player's back: the camera stays at the head
		muro.layer = 8;
		muro.transform.position = new Vector3(-0.2f, 2, 9);
		muro.AddComponent<BoxCollider>().size = new Vector3(0.1f, 4, 4);
		Play.Do("wait 0.1");
		Assert.InRange(gm.cameraTransform.position.x, -0.01f, 0.01f);
		Object.Destroy(muro);

		Raton(-1, 0.36f);
		Poner(0, 0, 23.6f);
		Play.Do("axis Vertical 1", "wait 0.3", "axis Vertical 0", "wait 1");
		float yaw = gm.cameraTransform.eulerAngles.y;
		Assert.True(yaw > 15 && yaw < 21, "yaw " + yaw);
	}

	// The last life lost -> DEAD; the game-over camera with the dead picture; the checkpoint is reset (the hurt
	// enemy whole again), the player back at its spawn with full life; after camGameOverTime the game camera (at the
	// checkpoint camera's pitch) and MOVE.
	[Fact]
	public void Death_GameOverThenRespawnAtCheckPoint()
	{
		Jugar();
		Play.Do("set GameManager camGameOverTime 1");
		EnemyController e = Asqueroso();
		Play.Do("press Fire1", "wait 0.5");
		Assert.Equal(2, e.life);
		CheckPointManager.GetInstance().current.cameraSpawn.rotation = Quaternion.Euler(-10, 0, 0);	// tilted up: pitch 350
		pc.life = 1;
		Golpe(e);
		Assert.Equal(GameManager.State.DEAD, gm.state);
		Assert.True(Anim("dead"));

		string s = Play.Do("wait 1.1", "screen");
		Assert.Contains("camera cameraGameOver", s);
		Assert.True(gm.cameraFade.showDeadTexture);
		Assert.Equal(3, e.life);
		Assert.Equal(Vector3.zero, gm.playerTransform.position);
		Assert.Equal(5, pc.life);

		s = Play.Do("wait 1.5", "screen");
		Assert.Equal(GameManager.State.MOVE, gm.state);
		Assert.Contains("camera Main Camera", s);
		Assert.Equal(350, gm.cameraTransform.eulerAngles.x, 0);
		Assert.False(gm.cameraFade.showDeadTexture);
	}

	// Walking off the floor right of the bridge falls into the "KillZone" trigger, which kills the player.
	[Fact]
	public void KillZone_FallingInDies()
	{
		Jugar();
		Poner(4, 0, 176);
		Play.Do("axis Horizontal 1", "wait 1");
		Assert.Equal(GameManager.State.DEAD, gm.state);
		Assert.Equal(0, pc.life);
	}

	// The "antorchaOn" trigger (ANTORCHA action) puts out the fog-torch, lights the torch, moves the sword to the right
	// hand; the player then walks and idles with the torch clips.
	[Fact]
	public void Torch_OnWithFogSwordRightAndTorchClips()
	{
		Jugar();
		Play.Do("set Player swordHand LEFT_HAND");
		Poner(0, 0, 240);
		Play.Do("axis Vertical 1", "wait 0.3");
		Assert.True(gm.antorcha);
		Assert.True(gm.fogAntorcha.active);
		Assert.True(gm.antorchaTransfrom.gameObject.active);
		Assert.Equal(AnimationPlay.SwordHand.RIGHT_HAND, pc.swordHand);
		Assert.True(Anim("walk_antorcha"));
		Play.Do("axis Vertical 0", "wait 0.3");
		Assert.True(Anim("idle_antorcha"));
		Assert.Equal(gm.playerTransform.position, gm.fogAntorcha.transform.position);
	}

	// The last potion drunk (Fire3) leaves the slot needing power; hitting the potion barrel breaks it (broken
	// model, splinters) and, when its potion has risen, adds a potion and readies the slot.
	[Fact]
	public void Barrel_BreaksAndItsPotionIsPickedUp()
	{
		Jugar();
		Hability slot = HabilityManager.GetInstance().habPotion;
		Play.Do("press Fire3");
		Assert.Equal(0, pc.potions);
		Assert.Equal(Hability.State.NEEDPOWER, slot.state);

		ObjectController barril = Play.Get<ObjectController>();
		Assert.Equal("barril1", barril.name);
		Poner(-3, 0, 7.6f);
		Play.Do("press Fire1", "wait 0.5");
		Assert.True(barril.broken);
		Assert.False(barril.objTransform.gameObject.active);
		Assert.True(barril.objTransform_roto_derecha.gameObject.active || barril.objTransform_roto_izquierda.gameObject.active);
		Assert.NotNull(Play.Obj("astillas(Clone)"));
		Assert.True(barril.potionTransform.gameObject.active);
		Play.Do("wait 1.6");
		Assert.False(barril.potionTransform.gameObject.active);
		Assert.Equal(1, pc.potions);
		Assert.Equal(Hability.State.READY, slot.state);
	}

	// PuertaReja: the first lever plays state 0 of "puertaEngranaje" (the right gear lights green), the second, with both
	// broken, state 3 (the left gear, then the gate rises).
	[Fact]
	public void TwoLeverDoor_FirstGearThenGate()
	{
		Jugar();
		Renderer derecha = Play.Obj("puerta_engranaje_derecha_sp1").renderer, izquierda = Play.Obj("puerta_engranaje_izquierda_sp1").renderer;
		Poner(-3, 0, 198.5f);
		Play.Do("press Fire1", "wait 1");
		Assert.Equal(GameManager.State.CUTSCENE, gm.state);
		Assert.True(Hasta(() => gm.state == GameManager.State.MOVE, 5));
		Assert.Equal("magiaVerde", derecha.sharedMaterial.name);
		Assert.NotEqual("magiaVerde", izquierda.sharedMaterial.name);

		Poner(3, 0, 198.5f);
		Play.Do("press Fire1");
		Assert.True(Hasta(() => Play.Obj("puerta_engranaje_verja").animation.IsPlaying("subir"), 5));
		Assert.Equal("magiaVerde", izquierda.sharedMaterial.name);
	}
}
