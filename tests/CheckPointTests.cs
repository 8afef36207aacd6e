using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CheckPointTests
{
	// Solo el jugador: CheckPointManager lo busca a traves de GameManager.
	class GameManagerPrueba : GameManager
	{
		void Awake() { _instance = this; _playerTransform = transform; }
		void Start() { }
		void Update() { }
	}

	static GameObject Hijo(Transform padre, string name, Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = padre;
		go.transform.position = pos;
		return go;
	}

	// Abre la carga: jugador en el origen y un manager con un checkpoint hijo por id (el primero es el de inicio).
	static CheckPointManager Escena(params int[] ids)
	{
		Engine.Reset();
		Engine.BeginLoad();
		new GameObject("Player").AddComponent<GameManagerPrueba>();
		CheckPointManager manager = new GameObject("CheckPointManager").AddComponent<CheckPointManager>();
		foreach (int id in ids)
		{
			Hijo(manager.transform, "CheckPoint" + id, Vector3.zero).AddComponent<CheckPoint>().idCheckPoint = id;
		}
		return manager;
	}

	static EnemyController Enemigo(Transform padre, Vector3 pos)
	{
		GameObject go = Hijo(padre, "asqueroso", pos);
		go.AddComponent<CharacterController>();
		go.AddComponent<Animation>();
		go.AddComponent<EnemyAnimation>();
		EnemyController e = go.AddComponent<EnemyController>();
		e.enemyMaterials = go.AddComponent<EnemyMaterials>();
		e.IA_state = new[] { new IA_State { state = IA_State.Type.IDLE, transition = new IA_Transition[0] } };
		e.skinedMeshRenderer = Hijo(go.transform, "malla", pos).AddComponent<SkinnedMeshRenderer>();
		GameObject debug = Hijo(go.transform, "debug", pos);
		debug.AddComponent<MeshRenderer>();
		debug.AddComponent<TextMesh>();
		e.powerOnRandomTime = 0;
		return e;
	}

	static ObjectController Rompible(Transform padre, Vector3 pos)
	{
		ObjectController o = Hijo(padre, "barril", pos).AddComponent<ObjectController>();
		o.objTransform = Hijo(o.transform, "entero", pos).transform;
		o.objTransform_roto_derecha = Hijo(o.transform, "rotoD", pos).transform;
		o.objTransform_roto_izquierda = Hijo(o.transform, "rotoI", pos).transform;
		return o;
	}

	[Fact]
	public void SetCheckPointCambiaElActualYLanzaElEvento()
	{
		CheckPointManager manager = Escena(0, 3, 5);
		Engine.EndLoad();
		Assert.Equal(0, manager.current.idCheckPoint);

		List<Event> eventos = new List<Event>();
		manager.AddEventListener(CheckPointManager.EVENT_STATE, e => eventos.Add(e));
		manager.setCheckPoint(5);

		Assert.Same(manager.GetCheckPoint(5), manager.current);
		Assert.Equal(5, manager.current.idCheckPoint);
		Event evento = Assert.Single(eventos);
		Assert.Same(manager, evento.target);
		Assert.Equal(CheckPointManager.EVENT_STATE, evento.eventType);
		Assert.Null(manager.GetCheckPoint(9));
	}

	[Fact]
	public void ResetDevuelveEnemigosRompiblesYSpawners()
	{
		CheckPointManager manager = Escena(0);
		CheckPoint cp = manager.GetComponentsInChildren<CheckPoint>()[0];
		EnemyController enemigo = Enemigo(cp.transform, new Vector3(5, 0, 0));
		ObjectController barril = Rompible(cp.transform, new Vector3(2, 0, 0));
		EnemySpawn spawner = Hijo(cp.transform, "spawner", Vector3.zero).AddComponent<EnemySpawn>();
		spawner.checkPoint = cp;
		spawner.spawnPosition = Hijo(spawner.transform, "punto", Vector3.zero).transform;
		spawner.spawnPosition.gameObject.AddComponent<MeshRenderer>();
		Engine.EndLoad();
		Engine.Step();
		Assert.Equal(new[] { spawner }, cp.enemySpawn);

		// Un enemigo invocado, el de la escena muerto y lejos, el barril roto, el spawner ocupado
		Engine.BeginLoad();
		EnemyController invocado = Enemigo(null, new Vector3(1, 0, 0));
		invocado.spawn = true;
		Engine.EndLoad();
		invocado.SetCheckPoint(cp);
		cp.AddSpawnEnemie(invocado);
		Engine.Step();
		Assert.Equal(new[] { enemigo, invocado }, cp.enemies);
		enemigo.life = 0;
		enemigo.gameObject.SetActiveRecursively(false);
		enemigo.transform.position = new Vector3(9, 9, 9);
		barril.objTransform.gameObject.SetActiveRecursively(false);
		barril.objTransform_roto_derecha.gameObject.SetActiveRecursively(true);
		Assert.True(spawner.Spawn(100));

		manager.Reset();

		Assert.True(enemigo.active);
		Assert.Equal(3, enemigo.life);
		Assert.Equal(new Vector3(5, 0, 0), enemigo.transform.position);
		Assert.Equal(new[] { enemigo }, cp.enemies);
		Engine.Step();
		Assert.True(invocado == null);
		Assert.True(barril.objTransform.gameObject.active);
		Assert.False(barril.objTransform_roto_derecha.gameObject.active);
		Assert.False(spawner.spawnAlive);
	}

	[Fact]
	public void EnemigosYRompiblesCercaSoloVivosYVisibles()
	{
		CheckPointManager manager = Escena(0, 1);
		CheckPoint[] cps = manager.GetComponentsInChildren<CheckPoint>();
		CheckPoint cp0 = cps[0], cp1 = cps[1];
		EnemyController a3 = Enemigo(cp0.transform, new Vector3(3, 0, 0));
		EnemyController a8 = Enemigo(cp0.transform, new Vector3(0, 0, 8));
		Enemigo(cp0.transform, new Vector3(20, 0, 0));
		EnemyController muerto = Enemigo(cp0.transform, new Vector3(2, 0, 0));
		EnemyController otro = Enemigo(cp1.transform, new Vector3(-4, 0, 0));
		ObjectController barril = Rompible(cp1.transform, new Vector3(0, 0, 2));
		Engine.EndLoad();
		Engine.Step();
		muerto.life = 0;
		muerto.gameObject.SetActiveRecursively(false);

		// Salto al checkpoint 0: el 1 queda oculto y el muerto no vuelve
		manager.UnactiveAll();
		manager.setCheckPoint(0);
		Assert.Equal(new[] { a3, a8 }, manager.GetEnemiesNear(10));

		cp1.visible = true;
		Assert.Equal(new[] { a3, a8, otro }, manager.GetEnemiesNear(10));
		Assert.Equal(new[] { a3, otro }, manager.GetEnemiesNear(5));
		Assert.Equal(new[] { barril }, manager.GetObjectsNear(5));
		Assert.Empty(manager.GetObjectsNear(1));
	}
}
