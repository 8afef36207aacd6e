using UnityEngine;
using System.Collections.Generic;

// Punto de control de la escena, hijo del CheckPointManager. Sus hijos son sus enemigos (EnemyController),
// sus objetos rompibles (ObjectController), sus spawners (IEnemySpawn) y sus puntos de teletransporte (TeleportPoint).
public class CheckPoint : MonoBehaviour
{
	public int idCheckPoint;
	public Transform playerSpawn;
	public Transform cameraSpawn;
	public Color color1;
	public Color color2;
	public float playerDistanceMin = 1;
	public float playerDistanceRange = 2;
	public float combat_time_min = 2;
	public float combat_time_max = 4;
	public bool showDebugState;
	
	// Musica del checkpoint
	public AudioClip moveAudioClip;
	public AudioClip ambientAudioClip;
	public AudioClip combatAudioClip;
	
	// Se rellenan en Awake con los hijos. enemies: los de la escena (muertos incluidos, desactivados) y los invocados vivos
	public EnemyController[] enemies;
	public ObjectController[] objects;
	public EnemySpawn[] enemySpawn;
	public TeleportPoint[] teleportPoint;
	private IEnemySpawn[] _spawns;
	
	protected void Awake()
	{
		enemies = GetComponentsInChildren<EnemyController>();
		objects = GetComponentsInChildren<ObjectController>();
		enemySpawn = GetComponentsInChildren<EnemySpawn>();
		teleportPoint = GetComponentsInChildren<TeleportPoint>();
		List<IEnemySpawn> spawns = new List<IEnemySpawn>();
		foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
		{
			if (mb is IEnemySpawn)
			{
				spawns.Add(mb as IEnemySpawn);
			}
		}
		_spawns = spawns.ToArray();
	}
	
	protected void Start()
	{
		// En Start: SetCheckPoint usa el debugState que el enemigo coge en su Awake
		for (int i = 0; i < enemies.Length; i++)
		{
			enemies[i].SetCheckPoint(this);
		}
	}
	
	// Accion CHECKPOINT: muestra u oculta los enemigos vivos del checkpoint
	public bool visible
	{
		set
		{
			EnemyController[] lista = enemies;
			for (int i = 0; i < lista.Length; i++)
			{
				if (lista[i] && lista[i].life > 0)
				{
					lista[i].gameObject.SetActiveRecursively(value);
				}
			}
		}
	}
	
	public void AddSpawnEnemie(EnemyController enemy)
	{
		List<EnemyController> lista = new List<EnemyController>(enemies);
		lista.Add(enemy);
		enemies = lista.ToArray();
	}
	
	// Crea un array nuevo: quien recorre el anterior (Reset) no se ve afectado
	public void RemoveSpawnEnemie(EnemyController enemy)
	{
		List<EnemyController> lista = new List<EnemyController>(enemies);
		lista.Remove(enemy);
		enemies = lista.ToArray();
	}
	
	// Respawn: enemigos, objetos rompibles y spawners vuelven a su inicio (los enemigos invocados se destruyen)
	public void Reset()
	{
		EnemyController[] lista = enemies;
		for (int i = 0; i < lista.Length; i++)
		{
			if (lista[i])
			{
				lista[i].Reset(true);
			}
		}
		for (int i = 0; i < objects.Length; i++)
		{
			objects[i].Reset(true);
		}
		for (int i = 0; i < _spawns.Length; i++)
		{
			_spawns[i].Reset();
		}
	}
	
	public AudioClip GetMoveAudioClip()
	{
		return moveAudioClip;
	}
	
	public AudioClip GetAmbientAudioClip()
	{
		return ambientAudioClip;
	}
	
	public AudioClip GetCombatAudioClip()
	{
		return combatAudioClip;
	}
}
