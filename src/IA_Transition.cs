/*
 * One configurable enemy AI transition. Ask picks a check by type and tests it against one enemy.
 * The distance and angle fields are thresholds for those checks, and newState names the state
 * stored with the transition. Static references to the game manager, enemy manager, layer mask and
 * player transform are shared by all transitions. They are filled only by Init, so Init must run
 * before any Ask.
 */
using UnityEngine;

[System.Serializable]
public class IA_Transition {
	public enum Type{
					PLAYER_VISIBLE,
					IN_ATTACKPOS,
					OUT_ATTACKPOS,
					ATTACK_TURN,
					PLAYER_DEAD,
					IS_READY,
					NO_ATTACKPOS,
					SI_ATTACKPOS,
					PLAYER_DIS_LOWER,
					PLAYER_DIS_UPPER,
					PLAYER_DIS_AROUND,
					PLAYER_DIS_DONTAROUND,
					CAN_CAST,
					CANT_CAST,
					DIS_HOME_UPPER,
					DIS_HOME_LOWER,
					CANT_INVOKE,
					CAN_INVOKE,
					DIS_HOME_UPPER_CAN_INVOKE,
					DIS_HOME_LOWER_CAN_INVOKE,
					DISPLAYER_HOME_LOWER,
					DISPLAYER_HOME_UPPER,
					DISPLAYER_HOME_UPPER_CAN_INVOKE,
					DISPLAYER_HOME_LOWER_CAN_INVOKE,
					PLAYER_ANGLE_UPPER}
	public Type transition;
	public float distance;
	public float angle;
	public IA_State.Type newState;
	static GameManager _gameManager;
	static EnemyManager _enemyManager;
	static LayerMask _layer_Player_LevelCollision;
	static Transform _playerTransform;
	
	public static void Init(){
		_gameManager = GameManager.GetInstance();
		_enemyManager = EnemyManager.GetInstance();
		_layer_Player_LevelCollision = _gameManager.layer_Player_LevelCollision;
		_playerTransform = _gameManager.playerTransform;
	}
	
	
	/// <summary>
	/// Any type without a case returns false. The NO, NOT and DONT variants return the negation of
	/// their pair.
	/// </summary>
	public bool Ask(EnemyController target){
		switch (transition) {
			case Type.PLAYER_VISIBLE:	return PlayerVisible(target);
			case Type.IN_ATTACKPOS:		return inAttackPos(target);
			case Type.OUT_ATTACKPOS:	return outAttackPos(target);
			case Type.ATTACK_TURN:		return attackTurn(target);
			case Type.PLAYER_DEAD:		return playerDead(target);
			case Type.IS_READY:			return isReady(target);
			case Type.NO_ATTACKPOS:		return noAttackPos(target);
			case Type.SI_ATTACKPOS:		return !noAttackPos(target);
		
			case Type.PLAYER_DIS_UPPER:		return PlayerDisUpper(target);
			case Type.PLAYER_DIS_LOWER:		return PlayerDisLower(target);
			case Type.PLAYER_DIS_AROUND:		return PlayerDisAround(target);
			case Type.PLAYER_DIS_DONTAROUND:		return !PlayerDisAround(target);
			
			case Type.CAN_CAST:		return CanCast(target);
			case Type.CANT_CAST:		return !CanCast(target);
			
			case Type.DIS_HOME_UPPER:		return DisHomeUpper(target);
			case Type.DIS_HOME_LOWER:		return DisHomeLower(target);
			
			case Type.DIS_HOME_UPPER_CAN_INVOKE:		return DisHomeUpperCanInvoke(target);
			case Type.DIS_HOME_LOWER_CAN_INVOKE:		return DisHomeLowerCanInvoke(target);
			case Type.CANT_INVOKE: 						return CantInvoke(target);
			case Type.CAN_INVOKE:		return CanInvoke(target);
			
			case Type.DISPLAYER_HOME_UPPER:				return DisPlayerHomeUpper(target);
			case Type.DISPLAYER_HOME_LOWER:				return DisPlayerHomeLower(target);
			case Type.DISPLAYER_HOME_UPPER_CAN_INVOKE:	return DisPlayerHomeUpperCanInvoke(target);
			case Type.DISPLAYER_HOME_LOWER_CAN_INVOKE:	return DisPlayerHomeLowerCanInvoke(target);
			
			case Type.PLAYER_ANGLE_UPPER:	return PlayerAngleUpper(target);
			default: 					return false;
		}
	}
	
	/// <summary>
	/// Compares on the horizontal plane only. With angle 90, a player straight behind the enemy is
	/// at 180 degrees and returns true; a player straight ahead is at 0 and returns false.
	/// </summary>
	bool PlayerAngleUpper(EnemyController target){
		Vector3 posAtEnemy = target.myTransform.position;
		Vector3 pos = _playerTransform.position;
		posAtEnemy.y = 0.0f;
		pos.y = 0.0f;
		Vector3 direction = pos - posAtEnemy;
		Vector3 forward = target.myTransform.forward;
		float tmpAngle = Vector3.Angle(direction,forward);
		if (tmpAngle > angle){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Both checks are always evaluated before the results are combined.
	/// </summary>
	bool DisPlayerHomeLowerCanInvoke(EnemyController target){
		bool a;
		bool b;
		a = this.DisPlayerHomeLower(target);
		b = CanInvoke(target);
		if (a && b){
			return true;
		}
		return false;
	}
	
	bool DisPlayerHomeUpperCanInvoke(EnemyController target){
		bool a;
		bool b;
		a = this.DisPlayerHomeUpper(target);
		b = CanInvoke(target);
		if (a && b){
			return true;
		}
		return false;
		
	}
	
	bool DisPlayerHomeLower(EnemyController target){
		return !this.DisPlayerHomeUpper(target);
		
	}
	
	/// <summary>
	/// Measures the player's distance to the enemy's home, not the enemy's own distance. Exactly
	/// equal to distance counts as lower.
	/// </summary>
	bool DisPlayerHomeUpper(EnemyController target){
		float tmp;
		tmp = Vector3.Distance(_playerTransform.position, target.homePosition);
		if (tmp > distance) return true;
		return false;
	}
	
	bool CanInvoke(EnemyController target){
		return !this.CantInvoke(target);
	}
	
	/// <summary>
	/// Only a SkeletonController can report that it cannot invoke, so every other enemy counts as
	/// able to invoke.
	/// </summary>
	bool CantInvoke(EnemyController target){
		bool val = false;
		if (target as SkeletonController){
			val = (target as SkeletonController).CantInvoke();
		}
		return val;
	}
	
	bool DisHomeLowerCanInvoke(EnemyController target){
		bool a;
		bool b;
		a = this.DisHomeLower(target);
		b = this.CanInvoke(target);
		if (a && b){
			return true;
		}
		return false;
		
	}
	
	bool DisHomeUpperCanInvoke(EnemyController target){
		bool a;
		bool b;
		a = this.DisHomeUpper(target);
		b = this.CanInvoke(target);
		if (a && b){
			return true;
		}
		return false;
		
	}
	
	bool DisHomeLower(EnemyController target){
		return !DisHomeUpper(target);
	}
	
	/// <summary>
	/// The enemy's own distance from its home. Equal to distance counts as lower.
	/// </summary>
	bool DisHomeUpper(EnemyController target){
		float tmp;
		tmp = Vector3.Distance(target.myTransform.position, target.homePosition);
		if (tmp > distance) return true;
		return false;
	}
	
	bool CanCast(EnemyController target){
		return target.CanCast();
	}
	
	/// <summary>
	/// True when the player is near a ring of radius distance. With distance 10 and disAround 2, a
	/// player at 11.5 gives 1.5 &lt; 2 and returns true; at 12 it returns false.
	/// </summary>
	bool PlayerDisAround(EnemyController target){
		Vector3 pos = _playerTransform.position;
		float tmp = Vector3.Distance(pos,target.myTransform.position);
		if (Mathf.Abs(tmp - distance) < target.disAround) return true;
		return false;
	}
	
	bool PlayerDisUpper(EnemyController target){
		Vector3 pos = _playerTransform.position;
		float tmp = Vector3.Distance(pos,target.myTransform.position);
		if (tmp > distance) return true;
		return false;
	}
	
	/// <summary>
	/// At exactly distance, both PlayerDisUpper and PlayerDisLower return false.
	/// </summary>
	bool PlayerDisLower(EnemyController target){
		Vector3 pos = _playerTransform.position;
		float tmp = Vector3.Distance(pos,target.myTransform.position);
		if (tmp < distance) return true;
		return false;
	}
	
	/// <summary>
	/// An enemy that already holds an attack position never reports none. Otherwise the answer
	/// comes from the enemy manager.
	/// </summary>
	bool noAttackPos(EnemyController target){
		if(target.attackPosition != null){
			return false;
		}else{
			bool takenPos = _enemyManager.NoAttackPos();
			return takenPos;
		}
	}
	
	bool isReady(EnemyController target){
		return target.ready;
	}
	
	/// <summary>
	/// Both points are raised 2 units before the distance and ray tests. The ray is cut at distance
	/// and masked to player and level collision, so level geometry in between is hit first. Only a
	/// collider named "player" counts as seen.
	/// </summary>
	bool PlayerVisible(EnemyController target){
		Vector3 posAtEnemy = target.myTransform.position;
		Vector3 pos = _playerTransform.position;
		posAtEnemy.y += 2.0f;
		pos.y += 2.0f;
		float tmp = Vector3.Distance(posAtEnemy, pos);
		if (tmp < distance){
			Vector3 direction = pos - posAtEnemy;
			RaycastHit hit = new RaycastHit();
			if ((Physics.Raycast(posAtEnemy,direction,out hit, distance,_layer_Player_LevelCollision))){
				if (hit.collider.name == "player"){
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Horizontal distance to the assigned attack position, inclusive of distance.
	/// </summary>
	bool inAttackPos(EnemyController target){
		if (target == null){
			return false;
		}
		if(target.attackPosition == null){
			return false;
		}
		Vector3 posAtEnemy = target.myTransform.position;
		Vector3 posAt = target.attackPosition.transform.position;
		posAtEnemy.y = 0.0f;
		posAt.y = 0.0f;
		float tmp = Vector3.Distance(posAtEnemy,posAt);
		if (tmp <= distance){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Not the exact inverse of inAttackPos. A null target or missing position returns true, and an
	/// attacking enemy returns false at any distance.
	/// </summary>
	bool outAttackPos(EnemyController target){
		if (target == null){
			return true;
		}
		if(target.attackPosition == null){
			return true;
		}
		if (target.attacking) return false;
		Vector3 posAtEnemy = target.myTransform.position;
		Vector3 posAt = target.attackPosition.transform.position;
		posAtEnemy.y = 0.0f;
		posAt.y = 0.0f;
		float tmp = Vector3.Distance(posAtEnemy,posAt);
		if (tmp > distance){
			return true;
		}
		return false;
	}
	
	bool attackTurn(EnemyController target){
		return false;
	}
	
	bool playerDead(EnemyController target){
		return false;
	}
}
