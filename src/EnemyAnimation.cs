/*
 * Drives an enemy's legacy Animation component: Start prepares looping locomotion clips on a low
 * layer, and Update picks walk or strafe clips from the enemy's movement relative to the player.
 * SetUpAttacks attaches timed events to attack clips, and those events call back through
 * ActionTimeEvent into EnemyController. Any clip name can take the SUFIXANIMATION suffix when the
 * controller's sufixAnimation flag is set. ShowBlood shakes the camera, fires one random blood
 * emitter for a hit direction and asks the controller to change material.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyAnimation : MonoBehaviour
{
	/// <summary>
	/// Appended to the base clip names when EnemyController.sufixAnimation is true, so each
	/// suffixed name must exist as a clip or the indexer lookups in Start fail.
	/// </summary>
	public string SUFIXANIMATION = "";

	/// <summary>
	/// Crossfade durations in seconds used by SetProtect, SetDisarm and SetDesequilibrio.
	/// </summary>
	public float ANIMATION_PROTECT_BLENDING;
	public float ANIMATION_PROTECT_ACTIONTIME;
	public float ANIMATION_DISARM_BLENDING;
	public float ANIMATION_DISARM_ACTIONTIME;
	public float ANIMATION_DESEQUILIBRIO_BLENDING;
	
	public string ANIMATION_IDLE = "idle";

	public string ANIMATION_IDLE_COMBAT = "idle";
	public string ANIMATION_WALK_COMBAT = "walk";
	public string ANIMATION_WALK_COMBAT_BACK = "walk";
	public string ANIMATION_ALERT = "miedo";
	public string ANIMATION_MIEDO = "miedo";
	public string ANIMATION_STRAFE_R = "strafe_derecha";
	public string ANIMATION_STRAFE_R_BACK = "strafe_derecha";
	public string ANIMATION_STRAFE_L = "strafe_izquierda";
	public string ANIMATION_STRAFE_L_BACK = "strafe_izquierda";
	public string ANIMATION_CAST = "idle";
	public string ANIMATION_PROTECT = "idle";
	public string ANIMATION_DISARM = "idle";
	public string ANIMATION_DESEQUILIBRIO = "idle";
	
	/// <summary>
	/// The position in this array is the index passed to ActionTimeEvent as floatParameter, so
	/// reordering it changes which attack the controller is told fired.
	/// </summary>
	public AnimationPlay[] animationsAttack;

	public AnimationPlay[] animationsImpact;

	public AnimationPlay[] animationsDead;
	
	public bool AttackImpact = true;
	
	private GameManager _gameManager;
	private BloodEmitter[] _bloodEmitter;
	private AnimationPlay.ActionDirection _bloodDirecion;
	private float _bloodAnticipate;
	private CameraController _cameraController;
	private EnemyController _enemyController;
	private Transform _transform;
	private Transform _playerTransform;
	private PlayerController _playerController;

	/// <summary>
	/// Adds one ActionTimeEvent to each attack clip at that attack's action_time, and with
	/// sufixAnimation also to each suffixed clip. Each call adds another event to the clips.
	/// </summary>
	public void SetUpAttacks(bool sufixAnimation)
	{
		for(int i = 0; i < animationsAttack.Length; i++)
		{
			AnimationEvent myEvent = new AnimationEvent();
			myEvent.time = animationsAttack[i].action_time;
			myEvent.functionName = "ActionTimeEvent";
			myEvent.floatParameter = i;
			
			// Events belong to the clip, so Unity calls ActionTimeEvent on this object when
			// playback crosses action_time.
			animation[animationsAttack[i].animation].clip.AddEvent(myEvent);
		}
		
		if(sufixAnimation)
		{
			for(int i = 0; i < animationsAttack.Length; i++)
			{
				AnimationEvent myEvent = new AnimationEvent();
				myEvent.time = animationsAttack[i].action_time;
				myEvent.functionName = "ActionTimeEvent";
				myEvent.floatParameter = i;
				
				animation[animationsAttack[i].animation + SUFIXANIMATION].clip.AddEvent(myEvent);
			}
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		_gameManager = GameManager.GetInstance();
		_cameraController = _gameManager.cameraController;
		_enemyController = GetComponent<EnemyController>();
		_bloodAnticipate = _gameManager.bloodAnticipate;
		_bloodEmitter = GetComponentsInChildren<BloodEmitter>();
		_transform = transform;
		_playerTransform = _gameManager.playerTransform;
		_playerController = _gameManager.playerController;

		// Only the locomotion clips below are set to loop, so attack, impact and death clips keep
		// the component default and play once.
		animation.wrapMode = WrapMode.Default;
		
		animation[ANIMATION_IDLE].wrapMode = WrapMode.Loop;
		animation[ANIMATION_IDLE_COMBAT].wrapMode = WrapMode.Loop;
		animation[ANIMATION_WALK_COMBAT].wrapMode = WrapMode.Loop;
		animation[ANIMATION_WALK_COMBAT_BACK].wrapMode = WrapMode.Loop;
		animation[ANIMATION_STRAFE_R].wrapMode = WrapMode.Loop;
		animation[ANIMATION_STRAFE_R_BACK].wrapMode = WrapMode.Loop;
		animation[ANIMATION_STRAFE_L].wrapMode = WrapMode.Loop;
		animation[ANIMATION_STRAFE_L_BACK].wrapMode = WrapMode.Loop;
		
		// Layer -1 sits below the default layer 0, so a one-shot clip crossfaded on layer 0 takes
		// weight over the locomotion loops. ALERT gets the low layer but keeps its default wrap
		// mode.
		animation[ANIMATION_IDLE].layer = -1;
		animation[ANIMATION_IDLE_COMBAT].layer = -1;
		animation[ANIMATION_WALK_COMBAT].layer = -1;
		animation[ANIMATION_WALK_COMBAT_BACK].layer = -1;
		animation[ANIMATION_STRAFE_R].layer = -1;
		animation[ANIMATION_STRAFE_R_BACK].layer = -1;
		animation[ANIMATION_STRAFE_L].layer = -1;
		animation[ANIMATION_STRAFE_L_BACK].layer = -1;
		animation[ANIMATION_ALERT].layer = -1;

		if(_enemyController.sufixAnimation)
		{
			animation[ANIMATION_IDLE + SUFIXANIMATION].wrapMode = WrapMode.Loop;
			animation[ANIMATION_IDLE_COMBAT + SUFIXANIMATION].wrapMode = WrapMode.Loop;
			animation[ANIMATION_WALK_COMBAT + SUFIXANIMATION].wrapMode = WrapMode.Loop;
			animation[ANIMATION_WALK_COMBAT_BACK + SUFIXANIMATION].wrapMode = WrapMode.Loop;
			animation[ANIMATION_STRAFE_R + SUFIXANIMATION].wrapMode = WrapMode.Loop;
			animation[ANIMATION_STRAFE_R_BACK + SUFIXANIMATION].wrapMode = WrapMode.Loop;
			animation[ANIMATION_STRAFE_L + SUFIXANIMATION].wrapMode = WrapMode.Loop;
			animation[ANIMATION_STRAFE_L_BACK + SUFIXANIMATION].wrapMode = WrapMode.Loop;

			animation[ANIMATION_IDLE + SUFIXANIMATION].layer = -1;
			animation[ANIMATION_IDLE_COMBAT + SUFIXANIMATION].layer = -1;
			animation[ANIMATION_WALK_COMBAT + SUFIXANIMATION].layer = -1;
			animation[ANIMATION_WALK_COMBAT_BACK + SUFIXANIMATION].layer = -1;
			animation[ANIMATION_STRAFE_R + SUFIXANIMATION].layer = -1;
			animation[ANIMATION_STRAFE_R_BACK + SUFIXANIMATION].layer = -1;
			animation[ANIMATION_STRAFE_L + SUFIXANIMATION].layer = -1;
			animation[ANIMATION_STRAFE_L_BACK + SUFIXANIMATION].layer = -1;
			animation[ANIMATION_ALERT + SUFIXANIMATION].layer = -1;
		}
	}
	
	/// <summary>
	/// Called by name from the events added in SetUpAttacks; ae.floatParameter holds the attack
	/// index.
	/// </summary>
	protected virtual void ActionTimeEvent(AnimationEvent ae)
	{
		_enemyController.ActionTime(ae);
	}
	
	void Update()
	{
		// Locomotion runs only while moving between states, or in COMBAT while attacking; other
		// states leave the current clip alone.
		if(_enemyController.state == IA_State.Type.CHASE || 
			_enemyController.state == IA_State.Type.GONEAR || 
			_enemyController.state == IA_State.Type.GOFAR || 
			_enemyController.state == IA_State.Type.GOHOME ||
			(_enemyController.state == IA_State.Type.COMBAT && _enemyController.attacking))
		{
			Vector3 dir = _enemyController.moveDirection;
			// Height is dropped so the 0.5 speed threshold and the dot products use only
			// horizontal movement.
			dir.y = 0;
			float magnitude = dir.magnitude;
			
			if(Mathf.Abs(magnitude) > .5f)
			{
				Vector3 playerPos = _playerTransform.position;
				playerPos.y = 0;
				Vector3 enemyPos = _transform.position;
				enemyPos.y = 0;
				
				Vector3 enemigoRight = _transform.TransformDirection(Vector3.right);
				Vector3 enemigoForward = _transform.TransformDirection(Vector3.forward);
				
				// Points from the player to the enemy. With the enemy's right along +x and the
				// player at x=3, dirPI is -x and dotRight is -1, so a negative dotRight means the
				// player is on the enemy's right.
				Vector3 dirPI = (enemyPos - playerPos).normalized;
				float distance = Vector3.Distance(playerPos, enemyPos);
				float dotRight = Vector3.Dot(enemigoRight, dirPI);
				// Only the sign is used: negative means the move direction is behind the enemy's
				// facing, which selects the back variants.
				float dotForward = Vector3.Dot(enemigoForward, dir);
				
				if(dotForward < 0)
				{
					// Within 5 units and not almost straight ahead (|dotRight| > 0.02) the enemy
					// strafes around the player; otherwise it walks.
					if(distance < 5 && Mathf.Abs(dotRight) > .02f)
					{
						if(dotRight < 0)
						{
							SetStrafeRightBack();
						}
						else
						{
							SetStrafeLeftBack();
						}
					}
					else
					{
						SetWalkCombatBack();
					}
				}
				else
				{
					if(distance < 5 && Mathf.Abs(dotRight) > .02f)
					{
						if(dotRight < 0)
						{
							SetStrafeRight();
						}
						else
						{
							SetStrafeLeft();
						}
					}
					else
					{
						SetWalkCombat();
					}
				}
			}
			else
			{
				// In COMBAT while attacking, a near-zero move does not switch to idle, so the
				// attack clip keeps playing.
				if(_enemyController.state != IA_State.Type.COMBAT)
					SetIdleCombat();
			}
		}
	}

	/// <summary>
	/// Unlike the locomotion setters, cast, protect, disarm and desequilibrio ignore the suffix.
	/// </summary>
	public void SetCast()
	{
		animation.CrossFade(ANIMATION_CAST, .2f);
	}
	
	public void SetIdle()
	{
		if(_enemyController.sufixAnimation)
			animation.CrossFade(ANIMATION_IDLE + SUFIXANIMATION, .2f);
		else
			animation.CrossFade(ANIMATION_IDLE, .2f);
	}

	public void SetIdleCombat()
	{
		if(_enemyController.sufixAnimation)
			animation.CrossFade(ANIMATION_IDLE_COMBAT + SUFIXANIMATION, .2f);
		else
			animation.CrossFade(ANIMATION_IDLE_COMBAT, .2f);
	}
	
	public void SetWalkCombat()
	{
		if(_enemyController.sufixAnimation)
			animation.CrossFade(ANIMATION_WALK_COMBAT + SUFIXANIMATION, .2f);
		else
			animation.CrossFade(ANIMATION_WALK_COMBAT, .2f);
	}
	
	public void SetWalkCombatBack()
	{
		if(_enemyController.sufixAnimation)
			animation.CrossFade(ANIMATION_WALK_COMBAT_BACK + SUFIXANIMATION, .2f);
		else
			animation.CrossFade(ANIMATION_WALK_COMBAT_BACK, .2f);
	}
	
	public void SetStrafeRight()
	{
		if(_enemyController.sufixAnimation)
			animation.CrossFade(ANIMATION_STRAFE_R + SUFIXANIMATION, .2f);
		else
			animation.CrossFade(ANIMATION_STRAFE_R, .2f);
	}
	
	public void SetStrafeRightBack()
	{
		if(_enemyController.sufixAnimation)
			animation.CrossFade(ANIMATION_STRAFE_R_BACK + SUFIXANIMATION, .2f);
		else
			animation.CrossFade(ANIMATION_STRAFE_R_BACK, .2f);
	}
	
	public void SetStrafeLeft()
	{
		if(_enemyController.sufixAnimation)
			animation.CrossFade(ANIMATION_STRAFE_L + SUFIXANIMATION, .2f);
		else
			animation.CrossFade(ANIMATION_STRAFE_L, .2f);
	}
	
	public void SetStrafeLeftBack()
	{
		if(_enemyController.sufixAnimation)
			animation.CrossFade(ANIMATION_STRAFE_L_BACK + SUFIXANIMATION, .2f);
		else
			animation.CrossFade(ANIMATION_STRAFE_L_BACK, .2f);
	}
	
	public void SetAlert()
	{
		if(_enemyController.sufixAnimation)
			animation.CrossFade(ANIMATION_ALERT + SUFIXANIMATION, .2f);
		else
			animation.CrossFade(ANIMATION_ALERT, .2f);
	}
	
	public bool isPlaying(string animationName)
	{
		return animation.IsPlaying(animationName);
	}

	/// <summary>
	/// The index is RoundToInt(value * (n - 1)); for n = 3, values below 0.25 give 0, 0.25 to 0.75
	/// give 1 and above 0.75 give 2, so the end entries come up half as often as the middle ones.
	/// An empty array throws.
	/// </summary>
	public void GetAttack(out int index, out AnimationPlay ap)
	{
		float random = Random.value;
		index = Mathf.RoundToInt(random * (animationsAttack.Length - 1));
		
		ap = animationsAttack[index];
	}
	
	public void PlayAttack(AnimationPlay ap)
	{	
		if(_enemyController.sufixAnimation)
			animation.CrossFade(ap.animation + SUFIXANIMATION, ap.blending);
		else
			animation.CrossFade(ap.animation, ap.blending);		
	}
	
	/// <summary>
	/// Returns the chosen impact index plus 3 to the caller. The impact clip is played without the
	/// suffix.
	/// </summary>
	public int SetImpact(AnimationPlay.ActionDirection direction)
	{
		int index = AnimationPlay.GetRandomAnimationByAccionDirection(animationsImpact, direction);
		
		animation.CrossFade(animationsImpact[index].animation, animationsImpact[index].blending);
		return index + 3;
	}

	public void SetDesequilibrio()
	{
		animation.CrossFade(ANIMATION_DESEQUILIBRIO, ANIMATION_DESEQUILIBRIO_BLENDING);
	}
	
	public void SetProtect()
	{
		animation.CrossFade(ANIMATION_PROTECT, ANIMATION_PROTECT_BLENDING);
	}

	public void SetDisarm()
	{
		animation.CrossFade(ANIMATION_DISARM, ANIMATION_DISARM_BLENDING);
	}

	public void PlayAnimation(string animationName, float blendingTime)
	{
		animation.CrossFade(animationName, blendingTime);
	}

	/// <summary>
	/// The death clip is chosen to match the attack's direction. The delay is the attack's
	/// action_time minus the death clip's, for example 0.6 - 0.4 = 0.2, and it is negative when the
	/// death clip's action time is later.
	/// </summary>
	public void GetDead(AnimationPlay ap, out string animationName, out float delay)
	{
		int index = AnimationPlay.GetRandomAnimationByAccionDirection(animationsDead, ap.actionDirection);
		animationName = animationsDead[index].animation;
		delay = ap.action_time - animationsDead[index].action_time;
	}
	
	public void Reset()
	{
	}

	/// <summary>
	/// Camera turbulence and NextMaterial run whether or not a matching emitter exists.
	/// </summary>
	public void ShowBlood(AnimationPlay.ActionDirection direction)
	{
		_cameraController.DoTurbulence(direction, _enemyController.turb_duration, _enemyController.turb_power, _enemyController.turb_rot);

		BloodEmitter[] emisores = new BloodEmitter[0];
		// Builds the list of emitters facing the hit direction by growing an array one slot per
		// match.
		for(int i = 0; i < _bloodEmitter.Length; i++)
		{
			if(_bloodEmitter[i].direction == direction)
			{
				int length = emisores.Length;
				BloodEmitter[] tmp = new BloodEmitter[length + 1];
				emisores.CopyTo(tmp, 0);
				tmp[length] = _bloodEmitter[i];
				emisores = tmp;
			}
		}
		
		if(emisores.Length > 0)
		{
			float random = Random.value;
			// Uses the same rounding as GetAttack, so with several emitters the first and last are
			// picked half as often as the others.
			int index = Mathf.RoundToInt(random * (emisores.Length - 1));
			emisores[index].ShowParticle();
		}
		else
		{
			// A missing emitter for a direction is only logged, naming the direction and the
			// object.
			Debug.LogError("No se ecuentra ningún BloodEmitter de dirección " + direction + " en el enemigo " + name);
		}
		
		_enemyController.NextMaterial(direction);
	}
}
