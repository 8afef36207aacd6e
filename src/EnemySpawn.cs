/*
 * Spawns one enemy at a time at spawnPosition and links it to a checkpoint. Spawn sets _spawn and
 * runs DoSpawn now or after a delay. DoSpawn first plays this object's animation and calls itself
 * again after the default clip's length, then instantiates the enemy and registers it. Kill and
 * Reset clear _spawn, so another spawn is accepted.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour, IEnemySpawn {
	public CheckPoint checkPoint;
	public Transform enemyPrefab;
	public Transform spawnPosition;
	public string animationName = "Take 001";
	private Transform _enemyInvoke;
	
	private bool _spawn;
	private bool _fitsTime = true;
	
	private void Awake() {
		spawnPosition.renderer.enabled = false;
		_spawn = false;
	}
	
	public bool spawnAlive {
		get {
			return _spawn;	
		}
	}
	
	public bool Spawn (float delay){
		if (!_spawn) {
			_spawn = true;
			Invoke("DoSpawn", delay);
			return true;
		}		
		return false;
	}
	
	public bool Spawn (){
		if (!_spawn) {
			_spawn = true;
			DoSpawn();
			return true;
		}
		return false;
	}
	
	private void DoSpawn(){
		if (_fitsTime) {
			_fitsTime = false;
			if (animation) {
				animation.Play(animationName);
				Invoke("DoSpawn", animation.clip.length);
			} else {
				DoSpawn();
			}
		} else {
			_enemyInvoke = Instantiate (enemyPrefab, spawnPosition.position, spawnPosition.rotation) as Transform;
			EnemyController enemyController = _enemyInvoke.GetComponent(typeof(EnemyController)) as EnemyController;
			enemyController.SetSpawn(this);
			enemyController.SetCheckPoint(checkPoint);
			checkPoint.AddSpawnEnemie(enemyController);
		}
	}

    public void Reset() {
		if (_enemyInvoke) {
			Destroy(_enemyInvoke.gameObject);
		}
		
		CancelInvoke("DoSpawn");
		_spawn = false;
		_fitsTime = true;
		
		if (animation) {
			animation.Rewind(animationName);
		}
    }
	
	/// <summary>
	/// _fitsTime stays false here, so a spawn after Kill instantiates at once without replaying the
	/// animation; only Reset rearms it.
	/// </summary>
	public void Kill(EnemyController enemyController) {
		_spawn = false;
		checkPoint.RemoveSpawnEnemie(enemyController);
	}
	
    private void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position, "enemy.png");
    }
}
