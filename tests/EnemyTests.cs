using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using S = IA_State.Type;
using T = IA_Transition.Type;

// The enemy jobs and the rules under them (IA_Transition, EnemyManager), in Level1 started as the example does.
// Level1: CP0 asqueroso at (3,0,34), AsquerosoSpawn zone z 39-41 (spawns at z 44); CP1 summoner at (0,0,80) with 3
// spawners; hidden shield skeleton at (0,0,132) and mage at (0,0,220). Trigger bands across the path at z 5-7, 11-13, ...
public class EnemyTests
{
	static CheckPoint CP(int id) { return CheckPointManager.GetInstance().GetCheckPoint(id); }
	static Vector3 Pos { set { GameManager.GetInstance().playerTransform.position = value; } }
	static bool Ask(EnemyController e, T t, float d) { return new IA_Transition { transition = t, distance = d }.Ask(e); }
	static GameObject Clon(string name) { return Play.Obj(name + "(Clone)"); }
	static AttackPosition Slot(string name) { return Play.Obj(name).GetComponent<AttackPosition>(); }

	// Frames of 0.05 s until cond holds (at most max seconds).
	static bool Hasta(Func<bool> cond, float max)
	{
		for (float t = 0; t < max && !cond(); t += 0.05f) Play.Do("wait 0.05");
		return cond();
	}

	// Fire1 whenever the player is free to attack (an enemy's blow cancels a swing), until cond.
	static bool Golpear(Func<bool> cond, float max)
	{
		return Hasta(() => { if (!GameManager.GetInstance().playerAnimation.rtPlaying) Play.Do("press Fire1"); return cond(); }, max);
	}

	// Walking into its sight (14 m) the asqueroso alerts, chases to a slot and fights; the game turns to COMBAT with its music.
	[Fact]
	public void EnemySeesPlayer_AlertChaseCombat()
	{
		GameManager gm = Play.Story();
		EnemyController e = CP(0).enemies[0];
		Assert.DoesNotContain("audio COMBAT", Play.Do("screen"));
		Pos = new Vector3(3, 0, 20);
		List<S> seen = new List<S> { e.state };
		Assert.True(Hasta(() => { if (seen.Last() != e.state) seen.Add(e.state); return e.state == S.COMBAT; }, 5));
		Assert.Equal(new[] { S.IDLE, S.ALERT, S.CHASE, S.COMBAT }, seen);
		Assert.Equal(GameManager.State.COMBAT, gm.state);
		Assert.Contains("audio COMBAT: combat0", Play.Do("screen"));
	}

	// The 8 slots ring the player at 1.2 m high, 1-3 m out by compass; colliders take them (all in the spawn zone's
	// box, free again out of it); the two asquerosos hold two, and the manager sends one attacker per combat_time, in turn.
	[Fact]
	public void SlotsRingPlayer_OneAttackerPerCombatTime()
	{
		GameManager gm = Play.Story("set CheckPoint0 combat_time_min 0.5", "set CheckPoint0 combat_time_max 0.8", "set Player damageEnemy 0");
		AttackPosition[] slots = Play.Obj("AttackPositions").GetComponentsInChildren<AttackPosition>();
		Pos = new Vector3(0, 0, 40);
		Play.Do("wait 0.04");
		Assert.All(slots, ap => Assert.Equal(AttackPosition.State.OFF, ap.state));
		Pos = new Vector3(0, 0, 35.5f);
		Play.Do("wait 0.04");
		foreach (AttackPosition ap in slots)
		{
			Vector3 d = ap.transform.position - gm.playerTransform.position;
			Assert.Equal(1.2f, d.y, 3);
			d.y = 0;
			Assert.InRange(d.magnitude, 0.9f, 3f);
			Assert.InRange(Vector3.Angle(Quaternion.Euler(0, 45 * ((int)ap.direction - 1), 0) * Vector3.forward, d), 0f, 1f);
			Assert.Equal(AttackPosition.State.ON, ap.state);
		}
		EnemyController[] dos = CP(0).enemies;
		Assert.Equal(2, dos.Length);
		Assert.True(Hasta(() => dos.All(e => e.state == S.CHASE || e.state == S.COMBAT), 3));
		List<EnemyController> turnos = new List<EnemyController>();
		List<float> horas = new List<float>();
		float[] ultimo = dos.Select(e => e.timeLastAttack).ToArray();
		Hasta(() => {
			for (int i = 0; i < 2; i++)
				if (dos[i].timeLastAttack != ultimo[i]) { ultimo[i] = dos[i].timeLastAttack; turnos.Add(dos[i]); horas.Add(ultimo[i]); }
			return turnos.Count == 4;
		}, 4);
		Assert.Equal(4, turnos.Count);
		for (int i = 1; i < 4; i++)
		{
			Assert.NotSame(turnos[i - 1], turnos[i]);
			Assert.InRange(horas[i] - horas[i - 1], 0.5f, 0.85f);
		}
		Assert.Equal(2, slots.Count(ap => ap.state == AttackPosition.State.ASSIGNED));
	}

	// A hit takes life, plays the impact clip, sheds blood and cuts the material; the last one leaves the dead body,
	// counts the kill and frees the enemy's slot.
	[Fact]
	public void HitsWoundThenKill()
	{
		GameManager gm = Play.Story("set Player damage 2");
		EnemyController e = CP(0).enemies[0];
		Pos = new Vector3(3, 0, 32);
		Play.Do("press Fire1", "wait 0.5");
		Assert.Equal(1, e.life);
		Assert.Contains(e.GetComponent<EnemyAnimation>().animationsImpact, a => e.animation.IsPlaying(a.animation));
		Assert.NotNull(Clon("sangre"));
		Assert.StartsWith("asqueroso_corte", e.skinedMeshRenderer.sharedMaterial.name);
		AttackPosition slot = null;
		Assert.True(Golpear(() => { slot = e.attackPosition ?? slot; return e.life <= 0; }, 4));
		Assert.False(e.gameObject.active);
		Assert.NotNull(Clon("asqueroso_muerto").GetComponent<EnemyDead>());
		Assert.Equal(1, EnemyManager.GetInstance().kills);
		Assert.Equal("Kills:1", gm.guiKills.text);
		Assert.Equal(AttackPosition.State.ON, slot.state);
	}

	// The summoner casts as it chases: two asquerosos (MaxInvokeSpell) on two of its three free spawners join CP1.
	[Fact]
	public void SummonerCastsOnFreeSpawners()
	{
		Play.Story("set Player damageEnemy 0");
		CheckPoint cp = CP(1);
		SkeletonController sk = cp.enemies.OfType<SkeletonController>().Single();
		Pos = new Vector3(0, 0, 70);
		Assert.True(Hasta(() => sk.numInvoke > 0, 3));
		Assert.True(sk.animation.IsPlaying("invocar"));
		Assert.Equal(2, sk.numInvoke);
		EnemySpawn[] vivos = cp.enemySpawn.Where(s => s.spawnAlive).ToArray();
		Assert.Equal(2, vivos.Length);
		List<Vector3> nacidos = new List<Vector3>();
		Assert.True(Hasta(() => { nacidos.AddRange(cp.enemies.Skip(2 + nacidos.Count).Select(e => e.transform.position)); return nacidos.Count == 2; }, 3));
		foreach (EnemySpawn s in vivos)
			Assert.Contains(nacidos, p => Vector3.Distance(p, s.spawnPosition.position) < 0.5f);
		Assert.False(sk.CanCast());
	}

	// The shield blocks hits until one of its blows lands on the player's guard: staggered, the next hit disarms it.
	[Fact]
	public void ShieldBlocksUntilDisarmed()
	{
		Play.Story("set Player damageEnemy 0");
		CP(2).visible = true;
		SkeletonShieldController sk = CP(2).enemies.OfType<SkeletonShieldController>().Single();
		Pos = new Vector3(0, 0, 129);
		Assert.True(Hasta(() => sk.state == S.COMBAT, 3));
		Assert.True(Golpear(() => sk.animation.IsPlaying("proteger"), 3));
		Play.Do("wait 0.5");
		Assert.Equal(3, sk.life);
		Play.Do("hold Fire2");
		Assert.True(Hasta(() => sk.animation.IsPlaying("desequilibrio"), 5));
		Play.Do("release Fire2", "press Fire1", "wait 0.6");
		Assert.False(sk.shield);
		Assert.False(sk.shieldTransform.gameObject.active);
		Assert.True(Clon("escudoRoto_L") || Clon("escudoRoto_R"));
		Assert.True(Golpear(() => sk.life < 3, 3));
	}

	// The mage casts a fireball that hurts through the guard; hit, its ball breaks and it teleports (trace, then a
	// teleport point); then it casts a new ball. The manager never sends it to melee.
	[Fact]
	public void MageFireballTeleportNewBall()
	{
		GameManager gm = Play.Story();
		CP(3).visible = true;
		MageController m = CP(3).enemies.OfType<MageController>().Single();
		Pos = new Vector3(0, 0, 212);
		Assert.True(Hasta(() => Clon("fireBall"), 4));
		Assert.True(Hasta(() => gm.playerController.life == 4, 2));
		Assert.True(gm.magicDamage_fx.gameObject.active);
		Assert.NotNull(Clon("explosionFireBall"));
		Pos = m.transform.position - new Vector3(0, 0, 2);
		Assert.True(Golpear(() => !m.ball, 2));
		Assert.False(m.ballMagic.gameObject.active);
		Assert.True(Clon("destruccionBola_L") || Clon("destruccionBola_R"));
		Assert.True(Hasta(() => Clon("teleportTrace"), 2));
		Assert.Equal(-50f, m.transform.position.y);
		Assert.True(Hasta(() => CP(3).teleportPoint.Any(p => p.transform.position == m.transform.position), 2));
		Assert.True(Hasta(() => m.ball, 4));
		Assert.True(m.ballMagic.gameObject.active);
		Assert.Equal(0f, m.timeLastAttack);
	}

	// A fireball taken while guarding (Fire2 held) costs a life and ends the guard: after the impact the player walks again.
	[Fact]
	public void GuardedFireball_EndsGuard_PlayerWalksAgain()
	{
		GameManager gm = Play.Story();
		CP(3).visible = true;
		Pos = new Vector3(0, 0, 212);
		Play.Do("hold Fire2", "wait 0.1");
		Assert.True(gm.playerController.protect);
		Assert.True(Hasta(() => gm.playerController.life == 4, 6));
		Play.Do("release Fire2", "wait 1", "axis Vertical -1", "wait 1");
		Assert.True(gm.playerTransform.position.z < 210, "z " + gm.playerTransform.position.z);
	}

	// INSTANTIATE "enemy" (asquerosoCutScene) and the AsquerosoSpawn zone add their enemies to CP0; a kill removes
	// the spawned one, the respawn after death removes the cut-scene's and puts the scene's asqueroso back.
	[Fact]
	public void SpawnedEnemiesJoinAndLeaveCheckPoint()
	{
		Play.Story("set Player damage 3");
		CheckPoint cp = CP(0);
		EnemyController propio = cp.enemies[0];
		Pos = new Vector3(0, 0, 12);
		Assert.True(Hasta(() => cp.enemies.Length == 2, 8));
		EnemyController uno = cp.enemies[1];
		Assert.StartsWith("asquerosoUno", uno.name);
		Pos = new Vector3(0, 0, 40);
		Play.Do("wait 0.04");
		EnemyController nuevo = cp.enemies.Last();
		Assert.Equal(3, cp.enemies.Length);
		Assert.Equal(new Vector3(0, 0, 44), nuevo.transform.position);
		Assert.True(Hasta(() => Vector3.Distance(nuevo.transform.position, GameManager.GetInstance().playerTransform.position) < 3, 2));
		Assert.True(Golpear(() => !nuevo, 3));
		Assert.Equal(new[] { propio, uno }, cp.enemies);
		Pos = new Vector3(13, -4, 170);	// into the kill zone
		Assert.True(Hasta(() => cp.enemies.Length == 1, 2));
		Play.Do("wait 0.04");
		Assert.False(uno);
		Assert.True(propio.gameObject.active);
		Assert.Equal(new Vector3(3, 0, 34), propio.transform.position);
	}

	// IA_Transition, the conditions the example's state tables use, asked of live enemies: sight (distance, a ray at head
	// height reaching the collider "player", level collision in between), the attack slot (none, at it, left behind), casting.
	[Fact]
	public void IA_Transition_Conditions()
	{
		Play.Story();
		EnemyController e = CP(0).enemies[0];
		Pos = new Vector3(3, 0, 24);
		Assert.True(Ask(e, T.PLAYER_VISIBLE, 15));
		Assert.False(Ask(e, T.PLAYER_VISIBLE, 9.5f));
		Pos = new Vector3(3, -3, 31);	// below the floor slab
		Assert.False(Ask(e, T.PLAYER_VISIBLE, 15));
		Assert.False(Ask(e, T.IN_ATTACKPOS, 0.6f));
		Assert.True(Ask(e, T.OUT_ATTACKPOS, 1.5f));
		Assert.True(Ask(CP(1).enemies.OfType<SkeletonController>().Single(), T.CAN_CAST, 0));
		Assert.False(Ask(e, T.CAN_CAST, 0));
		Pos = new Vector3(3, 0, 31);
		Assert.True(Hasta(() => e.state == S.COMBAT, 5));
		Assert.True(Ask(e, T.IN_ATTACKPOS, 0.6f));
		Assert.False(Ask(e, T.OUT_ATTACKPOS, 1.5f));
		Pos = new Vector3(3, 0, 36);
		Play.Do("wait 0.02");
		Assert.False(Ask(e, T.IN_ATTACKPOS, 0.6f));
		Assert.True(Ask(e, T.OUT_ATTACKPOS, 1.5f));
	}

	// EnemyManager's slot choice: each enemy takes the free slot nearest it (the spawned asqueroso, coming from the north,
	// the north one); a slot that a collider enters is taken from its enemy, which takes another free one.
	[Fact]
	public void EnemyManager_SlotChoice()
	{
		Play.Story("set Player damageEnemy 0");
		Pos = new Vector3(0, 0, 40);
		Play.Do("wait 0.04");
		Pos = new Vector3(0, 0, 35.5f);
		EnemyController sur = CP(0).enemies[0], norte = CP(0).enemies[1];
		Assert.True(Hasta(() => norte.attackPosition && sur.attackPosition, 3));
		Assert.Equal("north", norte.attackPosition.name);
		Pos = new Vector3(0, 0, 38.2f);	// the north slot now in the spawn zone's box
		Play.Do("wait 0.04");
		Assert.Equal(AttackPosition.State.OFF, Slot("north").state);
		Assert.True(Hasta(() => norte.attackPosition && norte.attackPosition != Slot("north"), 2));
		Assert.Equal(AttackPosition.State.ASSIGNED, norte.attackPosition.state);
	}

	// Auto-aim (EnemyManager.GetBestCandidate): an enemy in reach is the target even with a breakable nearer, in front; with
	// no enemy left in reach, the breakable is.
	[Fact]
	public void EnemyManager_AutoAimEnemiesBeforeBreakables()
	{
		Play.Story("set Player damageEnemy 0");
		EnemyController e = CP(0).enemies[0];
		ObjectController barril = Play.Obj("barril1").GetComponent<ObjectController>();
		Pos = new Vector3(-1, 0, 21);
		Assert.True(Hasta(() => e.state == S.CHASE, 3));
		Pos = new Vector3(-3, 0, 10.4f);	// the barrel 1.4 m behind, the player turned to it
		GameManager.GetInstance().playerTransform.rotation = Quaternion.Euler(0, 180, 0);
		Assert.True(Hasta(() => Vector3.Distance(e.transform.position, GameManager.GetInstance().playerTransform.position) < 3.5f, 3));
		Assert.True(Golpear(() => e.life < 3, 3));
		Assert.False(barril.broken);
		Assert.True(Golpear(() => e.life <= 0, 4));
		Assert.True(Golpear(() => barril.broken, 2));
	}
}
