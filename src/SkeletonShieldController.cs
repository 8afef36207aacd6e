/*
 * An enemy that blocks hits with a shield until it is thrown off balance. PreImpact records the
 * coming hit and, when the shield is up, the enemy is not vulnerable and frenesy is off, flags it
 * as blocked and plays the protect animation timed to the attack. Impact then consumes that flag,
 * disarms a shielded enemy that is vulnerable or hit during frenesy, or takes damage once the
 * shield is gone. Blocking the enemy's own attack in ActionTime unbalances it for vulnerableTime
 * seconds. Reset restores the shield and, when full, position, animation and difficulty-based
 * life.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Skeleton controller.
/// 
/// </summary>

public class SkeletonShieldController : EnemyController
{
	#region AUXILIAR_CLASS
	#endregion
	
	#region VARIABLES_AND_PROPERTIES
	public Transform shieldTransform;
	public Transform shieldTransform_broken_L;
	public Transform shieldTransform_broken_R;
	public Transform shieldPrefab_broken_L;
	public Transform shieldPrefab_broken_R;
	
	private bool _vulnerable = false;
	private bool _shield = true;
	
	public float timeScaleReductor = 0.2f;
	public float timeScaleDuration = 0.3f;
	public float timeUnMuteBlending = 0.1f;
	public float vulnerableTime = 1f;
	
	private Collider[] _collidersShield;
	#endregion
	
	#region CLASS_METHODS
	/// <summary>
	/// Dropping the shield makes its colliders solid and hands it to physics; raising it
	/// reactivates the shield object. Reset must fill _collidersShield before the property is set
	/// to false.
	/// </summary>
	public bool shield{
		get{
			return _shield;
		}
		set{
			_shield = value;
			if(!_shield){
				sufixAnimation = false;
				
				for(int i=0; i<_collidersShield.Length; i++){
					_collidersShield[i].isTrigger = false;
				}

				shieldTransform.rigidbody.isKinematic = false;
			}else{
				shieldTransform.gameObject.SetActiveRecursively(true);
			}
		}
	}
	
	public override void PreImpact(int damage, AnimationPlay ap, float angle)
	{
		_preImpact_Damage = damage;
		_preImpact_ap = ap;
		_preImpact_angle = angle;
		
		// During frenesy nothing is blocked, so the recorded hit goes straight through to Impact.
		if(!_gameManager.frenesy){
			if(_shield && !_vulnerable){
				_preImpact_Final = true;
				
				//delay de la proteccion para sincronizarse con su animacion
				float protectDelay = ap.action_time - _enemyAnimation.ANIMATION_PROTECT_ACTIONTIME;
				
				// protectDelay is how much later the attack lands than the protect pose;
				// action_time 0.5 against a protect time of 0.2 waits 0.3 s, while zero or less
				// protects at once.
				if(protectDelay>0){
					Invoke("DoProtect", protectDelay);
				}else{
					DoProtect();
				}
			}
		}
	}
	private void DoProtect(){
		_enemyAnimation.SetProtect();	
		soundController.Play("protect");
	}
	
	public override void Impact()
	{
		// A dead enemy ignores further hits.
		if(life <=0){
			return;
		}
		
		// A blocked hit is used up here with no effect, clearing the flag for the next hit.
		if(_preImpact_Final){
			_preImpact_Final = false;
		}else{
			if(_shield){
				// While shielded the enemy takes no damage; the hit only breaks the shield when
				// vulnerable or in frenesy, and otherwise does nothing.
				if(_vulnerable || _gameManager.frenesy){
					StartCoroutine(Disarm());
				}
			}else{
				//daño
				life -= _preImpact_Damage;
				// Damage is subtracted before the check, so a hit leaving life at exactly 0 kills.
				if(life>0){
					//impact
					int i = _enemyAnimation.SetImpact(_preImpact_ap.actionDirection);
					soundController.Play(i);
					_enemyAnimation.ShowBlood(_preImpact_ap.actionDirection);
					
					soundController.Play("impact");
			
				}else{
					string animationToPlay;
					float delay;
					// GetDead fills in the animation that Die plays.
					_enemyAnimation.GetDead(_preImpact_ap, out animationToPlay, out delay);
				
					Die(animationToPlay, _preImpact_ap.actionDirection);				
				}
			}
		}
	}
	
	IEnumerator Disarm(){
		_enemyAnimation.SetDisarm();
			
		// The broken half spawns on the side of the attack direction, any direction other than
		// LEFT using the right half, and is detached so it plays apart from the enemy.
		if(_preImpact_ap.actionDirection == AnimationPlay.ActionDirection.LEFT){			
			Transform t_shield;
			t_shield = Instantiate(shieldPrefab_broken_L, shieldTransform_broken_L.position, shieldTransform_broken_L.rotation) as Transform;
			t_shield.parent = null;
			t_shield.GetComponent<Shield>().PlayAnimation();
		}else{
			Transform t_shield;
			t_shield = Instantiate(shieldPrefab_broken_R, shieldTransform_broken_R.position, shieldTransform_broken_R.rotation) as Transform;
			t_shield.parent = null;
			t_shield.GetComponent<Shield>().PlayAnimation();
		}
		shieldTransform.gameObject.SetActiveRecursively(false);
		
		// The field is set rather than the property, so the shield colliders keep their current
		// state.
		_shield = false;
		// _ready is held false until the slow motion below finishes.
		_ready = false;
		
		_gameManager.musicManager.MuteCombat();
		_gameManager.musicManager.MuteAmbient();
		_gameManager.musicManager.MusicalEvent(7, false);
		
		// WaitForSeconds counts scaled time, so with the default 0.2 scale and 0.3 duration the
		// pause lasts about 1.5 real seconds.
		Time.timeScale = timeScaleReductor;
		yield return new WaitForSeconds(timeScaleDuration);
		Time.timeScale = 1;
		_gameManager.musicManager.UnMuteAmbient(timeUnMuteBlending);
		_gameManager.musicManager.UnMuteCombat(timeUnMuteBlending);
		_ready = true;
	}
	
	
	
	//override function called when acction time event is throwed
	public override void ActionTime(AnimationEvent ae)
	{		
		// The animation event's float parameter, rounded, selects the attack in animationsAttack;
		// 1.0 gives index 1.
		int i = Mathf.RoundToInt(ae.floatParameter);
	
		// A guarding player blocks the attack; a shielded enemy is then thrown off balance and
		// vulnerable until Invulnerable runs vulnerableTime seconds later.
		if(_playerController.protect){
			//attack with shield
			_playerController.DamageNO(_enemyAnimation.animationsAttack[i]);

			if(_shield){
				_ready = false;
				_enemyAnimation.SetDesequilibrio();
				_vulnerable = true;
				Invoke("Invulnerable", vulnerableTime);
				soundController.Play("equilibrio");
			}else{
				_enemyAnimation.SetImpact(_enemyAnimation.animationsAttack[i].actionDirection);
			}
		}else{
			// An unguarded player is damaged only when AttackImpact is set, and it is set again
			// below for the next event.
			if(_enemyAnimation.AttackImpact){
			
				soundController.Play("espadazo");
				_playerController.Damage(_enemyAnimation.animationsAttack[i]);
			}
		}
		
		_enemyAnimation.AttackImpact = true;
	}
	
	/// <summary>
	/// Invoked after the vulnerable window; clears vulnerability and sets _ready again.
	/// </summary>
	public void Invulnerable(){
		_vulnerable = false;
		_ready = true;
	}
	
	public override void Reset(bool total)
	{
		shield = true;
		_vulnerable = false;
		
		// The shield colliders are collected again and made triggers on every reset, undoing the
		// solid state set when the shield fell.
		_collidersShield = shieldTransform.GetComponentsInChildren<Collider>();
		for(int i=0; i<_collidersShield.Length;i++){
			_collidersShield[i].isTrigger = true;
		}
		
		attackPosition = null;
		skinedMeshRenderer.sharedMaterial = enemyMaterials.Reset();
		
		// A negative life forces a full reset even when total is false; a life of exactly 0 does
		// not.
		if(total || life <0){
			// resetearlo a full life.
			shieldTransform.gameObject.SetActiveRecursively(true);
			
			_chase_endPosition = Vector3.zero;
		
			gameObject.SetActiveRecursively(true);
			myTransform.position = _startPosition;
			myTransform.rotation = _startRotation;
			
			_attackTurn = false;
			_attacking = false;
			_enemyAnimation.Reset();
			_currentStateId = 0;
			
			skinedMeshRenderer.active = true;
			
			StartCoroutine(PowerOn());
			
			// Life is offset from its start value by difficulty: with a start of 5, EASY gives 3,
			// NORMAL 5 and HARD 7.
			switch(GameManager.GetInstance().gameConfigManager.dificult){
			case GameConfigManager.Dificult.EASY:
				life = _startLife -2;
				break;
			case GameConfigManager.Dificult.NORMAL:
				life = _startLife;
				break;
			case GameConfigManager.Dificult.HARD:
				life = _startLife +2;
				break;
			}
		}
	}
	#endregion

}
