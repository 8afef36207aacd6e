using UnityEngine;
using System.Collections.Generic;

// Gestiona los checkpoints de la escena (sus hijos; el primero es el de inicio): el actual, el respawn
// y los enemigos y objetos rompibles cerca del jugador.
public class CheckPointManager : MonoBehaviour
{
	public static string EVENT_STATE = "state";
	
	private static CheckPointManager _instance;
	private CheckPoint[] _checkPoints;
	private CheckPoint _current;
	private EventDispatcher _eventDispatcher;
	
	protected void Awake()
	{
		_instance = this;
		_eventDispatcher = new EventDispatcher(this);
		_checkPoints = GetComponentsInChildren<CheckPoint>();
		// current valido antes de los Start de los demas
		_current = _checkPoints[0];
	}
	
	public static CheckPointManager GetInstance()
	{
		return _instance;
	}
	
	public CheckPoint current
	{
		get { return _current; }
	}
	
	public void AddEventListener(string eventType, ProcessHandler processHandler)
	{
		_eventDispatcher.AddEventListener(eventType, processHandler);
	}
	
	public void setCheckPoint(int id)
	{
		_current = GetCheckPoint(id);
		_current.visible = true;
		_eventDispatcher.dispatchEvent(EVENT_STATE);
	}
	
	public CheckPoint GetCheckPoint(int id)
	{
		for (int i = 0; i < _checkPoints.Length; i++)
		{
			if (_checkPoints[i].idCheckPoint == id)
			{
				return _checkPoints[i];
			}
		}
		return null;
	}
	
	// Oculta los enemigos de todos los checkpoints (antes de saltar a otro)
	public void UnactiveAll()
	{
		for (int i = 0; i < _checkPoints.Length; i++)
		{
			_checkPoints[i].visible = false;
		}
	}
	
	public void Reset()
	{
		_current.Reset();
	}
	
	// Enemigos vivos y activos de todos los checkpoints a menos de dist del jugador
	public EnemyController[] GetEnemiesNear(float dist)
	{
		Vector3 posicion = GameManager.GetInstance().playerTransform.position;
		List<EnemyController> cerca = new List<EnemyController>();
		for (int c = 0; c < _checkPoints.Length; c++)
		{
			EnemyController[] enemies = _checkPoints[c].enemies;
			for (int i = 0; i < enemies.Length; i++)
			{
				if (enemies[i] && enemies[i].active && enemies[i].life > 0
					&& Vector3.Distance(posicion, enemies[i].transform.position) <= dist)
				{
					cerca.Add(enemies[i]);
				}
			}
		}
		return cerca.ToArray();
	}
	
	// Objetos rompibles sin romper y activos de todos los checkpoints a menos de dist del jugador
	public ObjectController[] GetObjectsNear(float dist)
	{
		Vector3 posicion = GameManager.GetInstance().playerTransform.position;
		List<ObjectController> cerca = new List<ObjectController>();
		for (int c = 0; c < _checkPoints.Length; c++)
		{
			ObjectController[] objects = _checkPoints[c].objects;
			for (int i = 0; i < objects.Length; i++)
			{
				if (objects[i].active && !objects[i].broken
					&& Vector3.Distance(posicion, objects[i].transform.position) <= dist)
				{
					cerca.Add(objects[i]);
				}
			}
		}
		return cerca.ToArray();
	}
}
