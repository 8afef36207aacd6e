/*
 * Spawns one enemy from enemyPrefab the first time a Player-tagged collider enters the trigger,
 * links it to this spawner and to checkPoint, and registers it there. Reset destroys that enemy
 * and re-arms the spawner, and Kill removes an enemy from checkPoint's list.
 */
using UnityEngine;

public class AsquerosoSpawn : MonoBehaviour, IEnemySpawn {

	public CheckPoint 		checkPoint;
	public Transform 		enemyPrefab;
	
	private bool 		_spawn;
	private Transform 	_enemyInvoke;

	protected void Awake () {
		_spawn = false;
		
		// dejamos invi el particle que tiene activado inicialmente
		this.renderer.enabled = false;
	}

	protected void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Player" && ! _spawn)
		{
			// Set before instantiating, so later Player entries spawn nothing until Reset clears
			// it.
			_spawn = true;
			_enemyInvoke = Instantiate( enemyPrefab, transform.position, transform.rotation) as Transform;

			EnemyController enemyController = _enemyInvoke.GetComponent(typeof(EnemyController)) as EnemyController;
			enemyController.SetSpawn(this);
			enemyController.SetCheckPoint(checkPoint);
			checkPoint.AddSpawnEnemie(enemyController);
		}
	}
	
	public void Reset() 
	{
		
		if (_enemyInvoke)
		{
			Destroy(_enemyInvoke.gameObject);
		}
		
		_spawn = false;	
	}
	
	
	public void Kill(EnemyController enemyController)
	{
		checkPoint.RemoveSpawnEnemie(enemyController);
	}
	
	private void OnDrawGizmos() 
	{
		Gizmos.DrawIcon (new Vector3(transform.position.x, transform.position.y, transform.position.z), "enemy.png");
	}
	
}
