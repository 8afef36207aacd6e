using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The CheckPointManager of Level1 (checkpoints 0-5 along +z), started as the example does.
public class CheckPointTests
{
	static CheckPointManager Nivel()
	{
		Host.Start("Level1");
		Play.Do("wait 0.02");
		return CheckPointManager.GetInstance();
	}

	static void Golpear(Target t, int damage)
	{
		t.PreImpact(damage, GameManager.GetInstance().playerController.animationsAttack[0], 0);
		t.Impact();
	}

	// setCheckPoint: the current one changes, its hidden live enemies show, EVENT_STATE is sent once; unknown ids give null.
	[Fact]
	public void SetCheckPoint_ChangesCurrentShowsItsEnemiesAndDispatches()
	{
		CheckPointManager cpm = Nivel();
		Assert.Equal(0, cpm.current.idCheckPoint);
		GameObject mago = Play.Obj("mage");
		Assert.False(mago.active);
		List<Event> eventos = new List<Event>();
		cpm.AddEventListener(CheckPointManager.EVENT_STATE, e => eventos.Add(e));

		cpm.setCheckPoint(3);
		Assert.Same(cpm.GetCheckPoint(3), cpm.current);
		Assert.Equal(3, cpm.current.idCheckPoint);
		Assert.True(mago.active);
		Event ev = Assert.Single(eventos);
		Assert.Same(cpm, ev.target);
		Assert.Equal(CheckPointManager.EVENT_STATE, ev.eventType);
		Assert.Null(cpm.GetCheckPoint(9));
	}

	// Reset (respawn) of CP0: the killed asqueroso back alive at its start, the summoned one destroyed and dropped,
	// the broken barrel whole, the spawner free again, a spawn still pending dropped.
	[Fact]
	public void Reset_BringsBackEnemiesBreakablesAndSpawners()
	{
		CheckPointManager cpm = Nivel();
		CheckPoint cp = cpm.current;
		EnemyController asqueroso = cp.enemies[0];
		Vector3 inicio = asqueroso.transform.position;
		EnemySpawn spawner = cp.enemySpawn[0];
		ObjectController barril = Play.Obj("barril2").GetComponent<ObjectController>();
		Assert.True(spawner.Spawn(0));
		Play.Do("wait 0.6");
		Assert.Equal(2, cp.enemies.Length);
		EnemyController invocado = cp.enemies[1];
		asqueroso.transform.position += Vector3.right;
		Golpear(asqueroso, 3);
		Golpear(barril, 1);
		Assert.False(asqueroso.active);
		Assert.True(barril.broken);

		cpm.Reset();
		Play.Do("wait 0.02");
		Assert.True(asqueroso.active);
		Assert.Equal(3, asqueroso.life);
		Assert.Equal(inicio, asqueroso.transform.position);
		Assert.True(invocado == null);
		Assert.Equal(new[] { asqueroso }, cp.enemies);
		Assert.False(barril.broken);
		Assert.True(barril.objTransform.gameObject.active);
		Assert.False(barril.objTransform_roto_derecha.gameObject.active || barril.objTransform_roto_izquierda.gameObject.active);
		Assert.False(spawner.spawnAlive);
		Assert.True(spawner.Spawn(0.5f));
		cpm.Reset();
		Play.Do("wait 1.2");
		Assert.Equal(new[] { asqueroso }, cp.enemies);
	}

	// GetEnemiesNear: only live, active enemies (of any checkpoint) within the distance of the player.
	[Fact]
	public void EnemiesNear_OnlyLiveAndActive()
	{
		CheckPointManager cpm = Nivel();
		Transform jugador = GameManager.GetInstance().playerTransform;
		jugador.position = new Vector3(0, 0, 128);	// CP2's shield skeleton, hidden, 4 ahead
		Assert.Empty(cpm.GetEnemiesNear(10));
		CheckPoint cp2 = cpm.GetCheckPoint(2);
		cp2.visible = true;
		Assert.Equal(cp2.enemies, cpm.GetEnemiesNear(10));
		Assert.Empty(cpm.GetEnemiesNear(3));

		jugador.position = new Vector3(0, 0, 30);	// CP0's asqueroso 5 away
		EnemyController asqueroso = Assert.Single(cpm.GetEnemiesNear(10));
		Golpear(asqueroso, 3);
		Assert.Empty(cpm.GetEnemiesNear(10));
	}
}
