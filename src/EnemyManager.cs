/*
 * Paces enemy attacks around the player and tracks kills, as a per-scene singleton. At random
 * intervals drawn from a range set by difficulty, at most one eligible enemy near the player is
 * told to attack. The range is set in Start and recomputed whenever the checkpoint manager raises
 * its state event, reading the current checkpoint's limits for NORMAL and HARD. Child
 * AttackPosition components move with the player each frame and form a ring that enemies claim by
 * nearness or swap along. It also picks the player's best target by angle plus weighted distance,
 * confirmed by a line-of-sight raycast.
 */
using UnityEngine;


public class EnemyManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so GetInstance returns null before then, and if several exist the last
	/// Awake wins.
	/// </summary>
	private static EnemyManager _instance;
	/// <summary>
	/// Weight on distance in GetBestCandidate's score. At 100, an enemy 2 units away at 30 degrees
	/// scores 230 and beats one 3 units away dead ahead at 300.
	/// </summary>
	public float factorImportanciaDistancia = 100;
	
	private GameManager					_gameManager;
	private CheckPointManager			_checkPointManager;
	
	private GUIText 					guiKills;
	private PlayerController			_playerController;
	private Transform					_playerTransform;
	private AttackPosition[] 			_attackPosition;
	private Transform 					_attackPositionTransform;
	private int							_kills;
	
	private CheckPoint _currentCheckPoint;
	
	private float _combat_time_min;
	private float _combat_time_max;
	private float _currentTime;
	private float _combat_time;
	/// <summary>
	/// Radius EnemyDie uses to decide whether combat is over.
	/// </summary>
	public float nearDistanceEnemies_Player = 15;
	private LayerMask _layer_Enemy_LevelCollision;
	
	
    /// <summary>
    /// Setting the instance in Awake lets other components reach it from their own Start.
    /// </summary>
    protected void Awake() { 
		_instance = this;
		_kills = 0;
		// The attack positions are children of this transform, so moving it in Update carries the
		// whole ring with the player.
		_attackPositionTransform = transform;
	}
	
	public static EnemyManager GetInstance() {
		return _instance;
	}
	
	/// <summary>
	/// Only updates the range; the current interval keeps running until SetRandomTime draws a new
	/// one. HARD takes one second off both ends, so a checkpoint range of 3 to 6 becomes 2 to 5.
	/// </summary>
	public void RefreshbyDificult() {
		switch (_gameManager.gameConfigManager.dificult) {
			case GameConfigManager.Dificult.EASY:
				_combat_time_min = 2f;
				_combat_time_max = 5f;
				break;
			case GameConfigManager.Dificult.NORMAL:
				_combat_time_min = _checkPointManager.current.combat_time_min;
			    _combat_time_max = _checkPointManager.current.combat_time_max;
        		break;	
			case GameConfigManager.Dificult.HARD:
				_combat_time_min = _checkPointManager.current.combat_time_min-1;
			    _combat_time_max = _checkPointManager.current.combat_time_max-1;
        		break;
		}
	}
	
	
	/// <summary>
	/// Needs GameManager and CheckPointManager instances, and for NORMAL or HARD a current
	/// checkpoint, before this runs.
	/// </summary>
	protected void Start() {
		_checkPointManager = CheckPointManager.GetInstance();
		_gameManager = GameManager.GetInstance();
		_layer_Enemy_LevelCollision = _gameManager.layer_Enemie_LevelCollision;
		guiKills = _gameManager.guiKills;
		switch (_gameManager.gameConfigManager.dificult) {
			case GameConfigManager.Dificult.EASY:
				_combat_time_min = 2f;
				_combat_time_max = 5f;
				break;
			case GameConfigManager.Dificult.NORMAL:
				_combat_time_min = _checkPointManager.current.combat_time_min;
			    _combat_time_max = _checkPointManager.current.combat_time_max;
        		break;	
			case GameConfigManager.Dificult.HARD:
				_combat_time_min = _checkPointManager.current.combat_time_min-1;
			    _combat_time_max = _checkPointManager.current.combat_time_max-1;
        		break;
		}
		
		
		_playerController = _gameManager.playerController;
		_playerTransform = _gameManager.playerTransform;
		// Ids equal array indices, which GetNext/GetPrevAttackPosition rely on to step around the
		// ring.
		_attackPosition = GetComponentsInChildren<AttackPosition>();
		for (int i=0;i<_attackPosition.Length;i++) {
			_attackPosition[i].id = i;
		}
		
		_gameManager.AddEventListener(GameManager.EVENT_STATE, gameManagerStateListener);
		_checkPointManager.AddEventListener(CheckPointManager.EVENT_STATE, checkPointStateListener);
		if (guiKills != null) {
			guiKills.text = "Kills : "+_kills;
		}
		// Drawn only after the range above is set, otherwise it would lerp between zeros.
		SetRandomTime();
	}
	
	/// <summary>
	/// Random.value lies in 0 to 1, so with min 2 and max 5 a draw of 0.5 gives 3.5 seconds.
	/// </summary>
	void SetRandomTime () {
		float time = Random.value; 
		_combat_time = Mathf.Lerp(_combat_time_min,_combat_time_max,time);
	}
	protected void Update() {
		_attackPositionTransform.position = _playerTransform.position;
		// The timer keeps counting in the excluded states, so an attack can fire on the first
		// frame after leaving them.
		_currentTime += Time.deltaTime;
		if (_gameManager.state != GameManager.State.SPECIAL_FX
			&& _gameManager.state != GameManager.State.DEAD
			&& _gameManager.state != GameManager.State.MAP
			&& _currentTime > _combat_time) {
			// Uses a fixed radius of 10, not nearDistanceEnemies_Player.
			EnemyController[] enemies = _checkPointManager.GetEnemiesNear(10);
			if (enemies.Length > 0) {
				float time = Mathf.Infinity; 
				int index = -1;
				// Picks the non-mage enemy in COMBAT or CHASE that attacked longest ago; with <= a
				// tie goes to the later index.
				for(int i=0;i<enemies.Length;i++) {
					float cTime = enemies[i].timeLastAttack;
					if (!(enemies[i] is MageController)) {
						if ((enemies[i].state == IA_State.Type.COMBAT || enemies[i].state == IA_State.Type.CHASE)
							&& cTime<=time) {
							time = cTime;
							index = i;	
						}
					}
				}
				if (index != -1) {
					enemies[index].Attack();
				}
			}
			// Reset and redrawn even when no enemy qualified, so the next attempt waits a full
			// interval.
			_currentTime = 0;
			SetRandomTime();
		}
	}
	
	private void gameManagerStateListener(Event e) {
		
	}
	
	/**
	 * Controlamos la variacion de la dificultad por checkpoint
	 */
	private void checkPointStateListener(Event e) {
		// Recomputes the range for the new checkpoint and redraws the interval directly, without
		// resetting the elapsed time.
		float time = Random.value; 
		switch (_gameManager.gameConfigManager.dificult) {
			case GameConfigManager.Dificult.EASY:
				_combat_time_min = 2f;
				_combat_time_max = 5f;
				break;
			case GameConfigManager.Dificult.NORMAL:
				_combat_time_min = _checkPointManager.current.combat_time_min;
			    _combat_time_max = _checkPointManager.current.combat_time_max;
        		break;	
			case GameConfigManager.Dificult.HARD:
				_combat_time_min = _checkPointManager.current.combat_time_min-1;
			    _combat_time_max = _checkPointManager.current.combat_time_max-1;
        		break;
		}		
		_combat_time = Mathf.Lerp(_combat_time_min,_combat_time_max,time);
	}
	
	
	
	/// <summary>
	/// Returns the game to MOVE when no non-idle enemy remains near the player, counts the kill and
	/// clears the player's attacker if it was this enemy.
	/// </summary>
	public void EnemyDie(EnemyController enemy) {
		
		if (!EnemyNearAngry(nearDistanceEnemies_Player)) {
			_gameManager.state = GameManager.State.MOVE;	
		}
		
		_kills++;
		if (_playerController.enemyAttacking != null) {
			if (_playerController.enemyAttacking == enemy) {
				_playerController.enemyAttacking = null;
			}
		}
		if (guiKills != null) {
			guiKills.text = "Kills:"+_kills;
		}
	}
	
	/// <summary>
	/// Stops at the first enemy not in IDLE; an empty list gives false.
	/// </summary>
	private bool EnemyNearAngry(float distance) {
		EnemyController[] enemies = _checkPointManager.GetEnemiesNear(distance);
		int count = enemies.Length;
		bool angry = false;
		int i=0;
		while(!angry && i<count) {
			if (enemies[i].state != IA_State.Type.IDLE) {
				angry = true;
			} else{
				i++;
			}
		}
		return angry;
	}
	
	/// <summary>
	/// With the interval at zero, the next Update in an allowed state runs the attack check at
	/// once.
	/// </summary>
	public void Reset() {
		_combat_time = 0;
	}
	
	private bool AllEnemiesInIdle() {
		return true;
	}
	
	/// <summary>
	/// Enemies in range are scored first; objects are considered only when no enemy is in range.
	/// Lowest score wins, but only if the raycast hits that candidate first; a blocked candidate is
	/// skipped and later ones still compete. Returns null if none qualifies.
	/// </summary>
	public Target GetBestCandidate(float enemy_distance_slice) {
		
		Target best = null;
		float minDistanceAngle = Mathf.Infinity;
		
		EnemyController[] enemies = _checkPointManager.GetEnemiesNear(enemy_distance_slice);
		int count = enemies.Length;
		Vector3 _playerForward = _playerTransform.forward;
		if (count>0) {
			for (int i=0;i<count;i++) {
				Vector3 enemyPosition = enemies[i].myTransform.position;
				Vector3 playerPosition = _playerTransform.position;
				
				float distanceTarget = Vector3.Distance(playerPosition,enemyPosition);
				// Distance is measured before raising both points one unit, so the ray runs at
				// that height.
				playerPosition.y = playerPosition.y+1;
				enemyPosition.y = enemyPosition.y+1;
				Vector3 targetDir = enemyPosition-playerPosition;
				float angleTarget =  Vector3.Angle(targetDir,_playerForward);
				
				float sum = angleTarget+(distanceTarget*factorImportanciaDistancia);
				if (sum < minDistanceAngle) {
					//First ray detect if exist visual revolution
					RaycastHit _hit = new RaycastHit();
					if (Physics.Raycast(playerPosition, targetDir, out _hit, 5000f,_layer_Enemy_LevelCollision)) {
						if (enemies[i].gameObject == _hit.collider.gameObject) {
							minDistanceAngle = sum;
							best = enemies[i];
						}
					}
				}
			}
		} else {
			ObjectController[] objects = _checkPointManager.GetObjectsNear(enemy_distance_slice);
			count = objects.Length;
			if (count > 0) {
				for (int i=0;i<count;i++) {
					Vector3 enemyPosition = objects[i].myTransform.position;
					Vector3 playerPosition = _playerTransform.position;
				
					float distanceTarget = Vector3.Distance(playerPosition,enemyPosition);
					// Here only the player point is raised, the ray is limited to the search range
					// and the match is by name.
					playerPosition.y = playerPosition.y+2;
					Vector3 targetDir = enemyPosition-playerPosition;
					float angleTarget =  Vector3.Angle(targetDir,_playerForward);
				
					float sum = angleTarget+(distanceTarget*factorImportanciaDistancia);
					if (sum < minDistanceAngle) {
						//First ray detect if exist visual revolution
						RaycastHit _hit = new RaycastHit();
						if (Physics.Raycast(playerPosition, targetDir, out _hit, enemy_distance_slice, _layer_Enemy_LevelCollision)) {
							if (objects[i].name == _hit.collider.name) {
								minDistanceAngle = sum;
								best = objects[i];
							}
						}
					}
				}
			}
		}
		return best;
	}
	
	/// <summary>
	/// Offers the next free neighbour in the ring, then the previous one, or null; it does not
	/// claim the returned position. With a single position both neighbours are the enemy's own.
	/// </summary>
	public AttackPosition SwapMyAttackPosition(EnemyController enemy) {

		int attackPositionId = enemy.attackPosition.id;
		AttackPosition leftAttackPosition = GetNextAttackPosition(attackPositionId);
		AttackPosition rightAttackPosition = GetPrevAttackPosition(attackPositionId);
		
		if (leftAttackPosition.state == AttackPosition.State.ON) {
			return leftAttackPosition;
		} else if (rightAttackPosition.state == AttackPosition.State.ON) {
			return rightAttackPosition;
		}
		return null;
	}
	
	
	/// <summary>
	/// Grows the array one element per ON position, keeping array order.
	/// </summary>
	private AttackPosition[] FreeAttackPositions {
		get {
			AttackPosition[] list = new AttackPosition[0];
			for (int i=0;i<_attackPosition.Length;i++) {
				if (_attackPosition[i].state == AttackPosition.State.ON) {
					int currentLenght = list.Length;
					AttackPosition[] listAux = new AttackPosition[currentLenght+1];
					list.CopyTo(listAux,0);
					listAux[currentLenght] = _attackPosition[i];
					list = listAux;
				}
			}
			return list;
		}
	}
	
	/// <summary>
	/// Wraps at the end: with 4 positions, id 3 gives 0.
	/// </summary>
	public AttackPosition GetNextAttackPosition (int id) {
		int newId = id+1;
		if (newId >= _attackPosition.Length) {
			newId = 0;
		}
		return _attackPosition[newId];	
	}
	
	
	/// <summary>
	/// Wraps at the start: with 4 positions, id 0 gives 3.
	/// </summary>
	public AttackPosition GetPrevAttackPosition (int id) {
		int newId = id-1;
		if (newId < 0) {
			newId = _attackPosition.Length-1;
		}
		return _attackPosition[newId];	
	}
	
	public AttackPosition GetAttackPosition(int id) {
		return _attackPosition[id];
	}
	
	/// <summary>
	/// True when no position is ON.
	/// </summary>
	public bool NoAttackPos() {
		AttackPosition[] attacksOn = FreeAttackPositions;
		int count = attacksOn.Length;
		if (count>0) {
			return false;	
		}
		return true;
	}
	
	/// <summary>
	/// Chooses the nearest ON position closer than 99 units, hands the enemy to it and returns it;
	/// null if none is that close.
	/// </summary>
	public AttackPosition GetAttackPosition (EnemyController enemy) {
		AttackPosition[] attacksOn = FreeAttackPositions;
		int count = attacksOn.Length;
		AttackPosition ap = null;
		float dist = 99;
		for(int i=0;i<count;i++) {
			float d = Vector3.Distance(enemy.myTransform.position,attacksOn[i].myPosition);
			if (d<dist) {
				dist = d;
				ap = attacksOn[i];
				
			}
		}
		if (ap!=null) {
			ap.GetAttackPosition(enemy);
		}
		
		return ap;
	}
	
	/// <summary>
	/// Setting this does not refresh the kills label.
	/// </summary>
	public int kills {
		get {
			return _kills;
		}
		set {
			_kills = value;
		}
	}
	
}
