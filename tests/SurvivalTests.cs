using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Survival mode (GameManagerSurvival + SurvivalSpawn) from Host.Start("Survival"): the first wave starts
// 10 s in (intro cut-scene), each wave shows its "Round N" banner for 1 + 5 s before spawning.
public class SurvivalTests
{
	// Survival started with these inspector settings (`set`), run to the first wave's start (1.5 s in with pruebas).
	static SurvivalSpawn Survival(params string[] sets)
	{
		Host.Start("Survival");
		Play.Do(sets);
		Play.Do(sets.Contains("set GameManager pruebas true") ? "wait 1.5" : "wait 10");
		return Play.Get<SurvivalSpawn>();
	}

	// Runs the seconds frame by frame; returns the kinds spawned in order (A asqueroso, S skeleton, E shield
	// skeleton, M mage). Each must appear on a ring point (disSpawn 10 from the centre) that no live enemy holds.
	static string Spawned(SurvivalSpawn ss, float seconds)
	{
		HashSet<EnemyController> seen = new HashSet<EnemyController>();
		EnemyController[] holder = new EnemyController[ss.spawn.Length];
		string kinds = "";
		for (float t = 0; t < seconds; t += 0.02f)
		{
			Play.Do("wait 0.02");
			foreach (EnemyController e in ss.checkPoint.enemies.Where(seen.Add))
			{
				kinds += "ASEM"[Array.IndexOf(new[] { typeof(EnemyController), typeof(SkeletonController), typeof(SkeletonShieldController), typeof(MageController) }, e.GetType())];
				int i = Array.FindIndex(ss.spawn, p => Vector3.Distance(p.position, e.transform.position) < 0.05f);
				Assert.True(i >= 0, "not on a spawn point: " + e.transform.position);
				Assert.InRange(Vector3.Distance(ss.transform.position, e.transform.position), 9.8f, 10.01f);
				Assert.False(holder[i], "spawn point " + i + " already held");
				holder[i] = e;
			}
		}
		return kinds;
	}

	// Presses Fire1 every 0.2 s until the condition holds (at most the seconds).
	static void Attack(Func<bool> until, float seconds)
	{
		for (float t = 0; t < seconds && !until(); t += 0.2f) Play.Do("press Fire1", "wait 0.18");
	}

	// "Round 1" banner with musical event 16, two asquerosos on the ring; killing them (typed attacks)
	// ends the round: a potion, then the "Round 2" banner.
	[Fact]
	public void Survival_RoundBannerRingSpawnsAndClearedRoundRewards()
	{
		SurvivalSpawn ss = Survival("set Player damage 3");
		string[] s = Play.Do("wait 1.1", "screen").Split('\n');
		Assert.Contains("text ronda_texto: Round 1", s);
		Assert.Contains("texture ronda", s);
		Assert.Contains("audio MUSICAL_EVENT: evento16", s);
		Assert.Equal("AA", Spawned(ss, 7));
		Assert.DoesNotContain("texture ronda", Play.Do("screen").Split('\n'));

		PlayerController pc = Play.Get<PlayerController>();
		Assert.Equal(1, pc.potions);
		Attack(() => ss.checkPoint.enemies.Length == 0, 15);
		Assert.Equal(2, Play.Get<EnemyManager>().kills);
		Play.Do("wait 0.1");
		Assert.Equal(2, pc.potions);
		Assert.Equal(1, ss.round);
		s = Play.Do("wait 3", "screen").Split('\n');
		Assert.Contains("text ronda_texto: Round 2", s);
		Assert.Contains("text kills: Kills:2", s);
	}

	// SurvivalSpawn's waves: the round's last digit picks the pattern (0 = Round10), its tens add to each group
	// up to the group's cap; every spawn takes a free ring slot and is skipped when all eight are held; Round6 and
	// Round10 lock the frenzy and start the tornado once the banner is gone.
	[Theory]
	[InlineData(31, 10f, "AAAA", false)]       // Round1: 2 + 3 asquerosos, capped at 4
	[InlineData(29, 16f, "AASSEEMM", false)]   // Round9: 1 + 2 of each kind, capped at 2
	[InlineData(7, 18f, "ESM", false)]         // Round7: shield, skeleton, mage, 5 s apart
	[InlineData(10, 12f, "EEEE", true)]        // Round10: 4 + 1 shields capped at 4 (next group 20 s later)
	[InlineData(16, 38f, "EEEEEEEE", true)]    // Round6: 5 + 5 shields, uncapped; only 3 slots left for the second five
	public void Rounds_KindsCountsCapsAndTornado(int round, float seconds, string kinds, bool tornado)
	{
		SurvivalSpawn ss = Survival("set GameManager pruebas true", "set SurvivalSpawn round " + round, "set Player damageEnemy 0");
		ParticleEmitter[] emitters = Play.Obj("tornado").GetComponentsInChildren<ParticleEmitter>();
		Hability frenesy = HabilityManager.GetInstance().habFrenesy;
		Play.Do("wait 5.9");
		Assert.True(emitters.All(e => !e.emit));
		Assert.NotEqual(Hability.State.OFF, frenesy.state);
		Assert.Equal(kinds, Spawned(ss, seconds - 5.9f));
		Assert.True(emitters.All(e => e.emit == tornado));
		Assert.Equal(tornado, frenesy.state == Hability.State.OFF);
		Assert.Equal(round, ss.round);
	}

	// GameManagerSurvival.ReSpawn: the player's death fades out and loads EndSurvival, which shows the kills and
	// the round kept in SurvivalPoints (a fresh one per run, kept across the load).
	[Fact]
	public void Death_EndsRunWithKillsAndRoundKept()
	{
		SurvivalSpawn ss = Survival("set SurvivalSpawn round 21", "set Player damage 3");
		Assert.Equal("AAAA", Spawned(ss, 9));
		EnemyManager em = Play.Get<EnemyManager>();
		Attack(() => em.kills >= 2, 15);
		Play.Do("set Player damageEnemy 5");
		PlayerController pc = Play.Get<PlayerController>();
		for (int i = 0; i < 300 && pc.life > 0; i++) Play.Do("wait 0.1");
		Assert.Equal(0, pc.life);
		Play.Do("wait 2");
		Assert.Equal("Survival", Engine.loadedLevel);
		string[] s = Play.Do("wait 0.6", "screen").Split('\n');
		Assert.Equal("EndSurvival", Engine.loadedLevel);
		Assert.True(SurvivalPoints.GetInstance());
		Assert.Contains("text survivalRound: You has Dead in Round 21", s);
		Assert.True(em.kills >= 2);
		Assert.Contains("text survivalKills: Total Kills : " + em.kills, s);
	}
}
