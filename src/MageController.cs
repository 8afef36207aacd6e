/*
 * Drives a mage enemy that alternates between a protective ball and spell casting. While the ball
 * is up, a hit only breaks it: time slows briefly and the mage then teleports or re-arms, and its
 * cast is a teleport if the player is closer than distancePlayerTeleport, otherwise a fireball.
 * Without the ball, hits reduce life and the mage casts to rebuild the ball. Each cast starts an
 * animation, a light color and particles, and then uses a named Invoke to finish after the cast
 * time. A teleport parks the mage at mageTeleport_zero and hands the target to a MageTrace, which
 * calls ReTelePort to place it.
 */
using System;


using System.Collections;

using System.Collections.Generic;


using UnityEngine;

public class MageController : EnemyController 
{
	
	public Transform mageTeleport_zero;
	
	public Transform reBall;
	public Transform destruccionLeftBall;
	public Transform destruccionRightBall;

	public Transform fireBallPrefab;
	public Transform ballMagic;

	public Light light;

	public float timeScaleReductor = 0.2f;
	public float timeScaleDuration = 0.3f; 
	public float timeUnMuteBlending = 0.1f; 
	
	public Color light_Color_ball = Color.green;
	public Color light_Color_fireBall = Color.red;
	public Color light_Color_teleport = Color.blue;
	public Color light_Color_reball = Color.yellow;
	
	public float vulnerableTime = 1f; 
	public string FIREBALL_ANIMATION = "fireball"; 
	public float fireBall_castTime = 2f;
	
	public string REBALL_ANIMATION = "reBall"; 
	public float reBall_castTime = 3f;
	
	public string TELEPORT_ANIMATION = "telePort";
	public float telePort_castTime = 1f;
	public float distancePlayerTeleport = 5f;
	
	public float castColdDown = 3f;
	
	/// <summary>
	/// End time of the current cast (Time.time plus cast time), so CanCast measures castColdDown
	/// from when the cast finishes, not from when it starts.
	/// </summary>
	private float _cast_currentTime;
	
	public ParticleEmitter castingtParticules_teleport;
	public ParticleEmitter castingtParticules_fireball;
	public ParticleEmitter castingtParticules_reBall;
	
	public Transform telePortParticlesTrace;
	public Transform ballTransform;
	private Transform _creatingBall;
	
	public TeleportPoint[] teleportPoint;
	/// <summary>
	/// Index of the last chosen teleport point; GetTeleportPoint skips it so the mage never lands
	/// twice in a row on the same point. It starts at 0, so point 0 is skipped on the first search.
	/// </summary>
	private int _currentIdTeleportPoint;
	
	private Vector3 _teleportPosition;
	
	private bool _ball = true;
	
	private bool _teleporting;
	
	private bool _firstTime = true;
	
	/// <summary>
	/// Cleared during the ball-break sequence and while teleporting; Impact ignores every hit while
	/// it is false.
	/// </summary>
	private bool _vulnerable = true;
	
	/// <summary>
	/// Alternates teleports on ball breaks: TelePort clears it, and the next break then skips
	/// teleporting and sets it again.
	/// </summary>
	private bool _canTeleport = true;
	
	private bool _canCastBall = true;
	
	protected override void IA_STATE_COMBAT()
	{
		if(_gameManager.state == GameManager.State.MOVE)
		{
			_gameManager.state = GameManager.State.COMBAT;
		}
		
		_enemyAnimation.SetIdleCombat();
	}
	
	protected override void IA_STATE_COMBAT_PERFRAME (float deltaTime)
	{
		// Flattening the target's height keeps LookAt turning the mage only around its vertical
		// axis.
		Vector3 p = _gameManager.playerTransform.position;
		p.y = transform.position.y;
		myTransform.LookAt(p);	
	}	
	
	protected override void IA_STATE_CAST()
	{
		// Cleared until LaunchBall, CreateBall or ReTelePort calls Ready, so CanCast refuses a new
		// cast while one is running.
		_ready = false;
		
		_firstTime = false;
		
		if(_ball){
			float dis = Vector3.Distance(myTransform.position, _playerTransform.transform.position);
			
			if(dis < distancePlayerTeleport)
			{
				_cast_currentTime = Time.time + telePort_castTime;

				_enemyAnimation.PlayAnimation(TELEPORT_ANIMATION, 0.2f);
				
				light.color = light_Color_teleport;	
				
				Invoke("TelePort", telePort_castTime);
				
				castingtParticules_teleport.emit = true;
				
				soundController.Play("cast");
			}
			else{
				_cast_currentTime = Time.time + fireBall_castTime;
				
				_enemyAnimation.PlayAnimation(FIREBALL_ANIMATION, 0.2f);
				
				castingtParticules_fireball.emit = true;
				
				light.color = light_Color_fireBall;	
				
				Invoke("LaunchBall", fireBall_castTime);
				
				soundController.Play("cast");
				
			}
		}
		else
		{
			_cast_currentTime = Time.time + reBall_castTime;
				
			_enemyAnimation.PlayAnimation(REBALL_ANIMATION, 0.2f);
				
			castingtParticules_reBall.emit = true;
			
			light.color = light_Color_reball;		
				
			// The reBall effect appears after 0.5 s, but the ball only becomes active once
			// reBall_castTime has passed; a hit in between destroys the effect through Impact.
			Invoke("CreateBallFX", 0.5f);
				
			Invoke("CreateBall", reBall_castTime);
			
			soundController.Play("cast");
		}
	}
	
	protected override void IA_STATE_CAST_PERFRAME (float deltaTime)
	{
		Vector3 p = _gameManager.playerTransform.position;
		p.y = transform.position.y;
		myTransform.LookAt(p);
	}
	
	public override void Impact()
	{
		// Damage and ball breaks are handled only while alive and not mid-teleport or mid-break;
		// _preImpact_* values come from the PreImpact call before this.
		if(life <= 0)
		{
			return;
		}
		
		if(!_vulnerable)
		{
			return;
		}
		
		if(_ball)
		{
			//BALL DESTROYED
			StartCoroutine(DestroyBall());

		}
		else
		{
			//GOLPE NORMAL
			
			life -= _preImpact_Damage;
			
			if(life > 0)
			{
				int aIndex = _enemyAnimation.SetImpact(_preImpact_ap.actionDirection);
				
				_enemyAnimation.ShowBlood(_preImpact_ap.actionDirection);
				
				if(sufixAnimation){
					soundController.Play("impact" + _enemyAnimation.SUFIXANIMATION);
				}else{
					soundController.Play("impact");			
				}
			}
			else{	
				string animation = "";
				float delay;
				
				_enemyAnimation.GetDead(_preImpact_ap, out animation, out delay);
				
				Die(animation, _preImpact_ap.actionDirection);
			}
			
			// Interrupts a ball rebuild in progress by removing its half-formed effect.
			if(_creatingBall)
			{
				Destroy(_creatingBall.gameObject);
			}
		}
	}
	
	/// <summary>
	/// Breaks the ball: it plays the debris on the side the hit came from, mutes the music, slows
	/// time, then restores everything. WaitForSeconds uses scaled time, so with timeScaleDuration
	/// 0.3 and timeScaleReductor 0.2 the slow motion lasts 1.5 real seconds.
	/// </summary>
	private IEnumerator DestroyBall()
	{
		_enemyAnimation.SetImpact(_preImpact_ap.actionDirection);
			
		ballTransform.LookAt(_playerTransform);
		
		if(_preImpact_ap.actionDirection == AnimationPlay.ActionDirection.RIGHT)
		{
			Instantiate(destruccionRightBall, ballTransform.position, ballTransform.rotation);
		}
		else{
			Instantiate(destruccionLeftBall, ballTransform.position, ballTransform.rotation);
		}
		
		soundController.Play("ballDestruccion");

		_vulnerable = false;
		
		_canCastBall = false;

		_ball = false;
			
		SetActiveBall(false);
		
		_gameManager.musicManager.MuteCombat();

		_gameManager.musicManager.MuteAmbient();

		_gameManager.musicManager.MusicalEvent(6, false);
			
		Time.timeScale = timeScaleReductor;
			
		yield return new WaitForSeconds(timeScaleDuration);
			
		Time.timeScale = 1f;

		_gameManager.musicManager.UnMuteAmbient(timeUnMuteBlending);

		_gameManager.musicManager.UnMuteCombat(timeUnMuteBlending);
			
		// Keeps CanCast from starting the rebuild until 0.5 s have passed.
		Invoke("CanCastBall", 0.5f);		
		
		if(_canTeleport){
			TelePort();
		}else{
			_canTeleport = true;
			// No teleport this time, so the mage becomes hittable again at once; a teleport
			// instead restores vulnerability in ReTelePort.
			_vulnerable = true;
		}

	}
	
	
	protected void SetActiveBall(bool value)
	{
		// A black light marks the mage as unshielded; the cast colors replace it later.
		ballMagic.active = value;
		if(!value)
		{
			light.color = Color.black;
		}
	}
	
	protected void CanCastBall()
	{
		_canCastBall = true;
	}
	
	public bool ball{
		get{return _ball;}
		set{_ball = value;}
	}
	
	public override bool CanCast()
	{
		if(!_ready)
		{
			return false;
		}
		
		if(_gameManager.state != GameManager.State.COMBAT)
		{
			return false;
		}
		
		// Example: a fireball cast at t=10 with fireBall_castTime 2 sets _cast_currentTime to 12,
		// so with castColdDown 3 the next cast is allowed after t=15.
		if(_firstTime || _cast_currentTime + castColdDown < Time.time)
		{
			return true;
		}
		
		// A missing ball skips the cooldown, so the mage starts rebuilding as soon as CanCastBall
		// has fired.
		if(!ball && _canCastBall)
		{
			return true;
		}

		return false;
	}
	
	private void LaunchBall()
	{
		castingtParticules_fireball.emit = false;
		
		light.color = light_Color_ball;
		
		soundController.Play("attack");
		
		Instantiate(fireBallPrefab, ballTransform.position, ballTransform.rotation);

		Ready();

	}
	
	protected void CreateBallFX()
	{
		if(life > 0)
		{
			light.color = light_Color_ball;
			
			castingtParticules_reBall.emit = false;
			
			_creatingBall = Instantiate(reBall, ballTransform.position, ballTransform.rotation) as Transform;
			_creatingBall.parent = ballTransform;
						
			soundController.Play("ballCreate");
		}

	}
	
	private void CreateBall()
	{
		if(life > 0) 
		{
			_ball = true;
			SetActiveBall(true);
			
			Ready();
		}	
	}

	/// <summary>
	/// Guarded by _teleporting, because both the teleport cast and DestroyBall can call it. The
	/// mage is moved to mageTeleport_zero and stays unhittable until the trace calls ReTelePort
	/// with the chosen point.
	/// </summary>
	private void TelePort()
	{
		if(life > 0)
		{
			if(!_teleporting)
			{
			
				_teleporting = true;
				
				_ready = false;
				
				light.color = light_Color_ball;
				
				castingtParticules_teleport.emit = false;
						
				_vulnerable = false;
				
				_canTeleport = false;
				
				soundController.Play("teleport");
				
				Vector3 particleTracePos = myTransform.position;
				
				// The trace starts and ends one unit above ground level.
				particleTracePos.y = particleTracePos.y + 1f;
					
				Transform particle = Instantiate(telePortParticlesTrace, particleTracePos, Quaternion.identity) as Transform;
					
				MageTrace trace = particle.GetComponent<MageTrace>() as MageTrace;
				
				_teleportPosition = GetTeleportPoint().position;
				
				myTransform.position = mageTeleport_zero.position;
				
				Vector3 end = _teleportPosition;
				end.y = end.y + 1f;
					
				trace.from = end;
				trace.mageController = this;
			}
		}	
	}
	
	public void ReTelePort()
	{
		myTransform.position = _teleportPosition;

		_vulnerable = true;
		
		_teleporting = false;

		Ready();
	}
	
	protected void Vulnerable()
	{
		_vulnerable = true;
	}
	
	/// <summary>
	/// Picks the farthest point from the player under a distance limit that starts at 20 and grows
	/// by 5 each pass until some point qualifies. Example: other points at 12, 18 and 30 pick 18;
	/// if they are only at 27 and 40, the passes at 20 and 25 find none, and 30 picks 27.
	/// </summary>
	public Transform GetTeleportPoint()
	{
		float maxDistance = 0;
		int Id = -1;
		
		bool find = false;
		int jump_distancePlayerTeleport = 20;
		
		while(!find)
		{
			for(int i =0; i < teleportPoint.Length; i++)
			{
				if(i != _currentIdTeleportPoint)
				{
					float dis = Vector3.Distance(_playerTransform.position, teleportPoint[i].transform.position);
					if(dis > maxDistance && dis < jump_distancePlayerTeleport)
					{
						find = true;
						maxDistance = dis;
						Id = i;
					}
				}
			}
			jump_distancePlayerTeleport += 5;
		}
		
		_currentIdTeleportPoint = Id;
		
		return teleportPoint[Id].transform;
	}
	
	public override void Reset(bool total)
	{
		_teleporting = false;
		
		_preImpact_Final = false;
		
		castingtParticules_teleport.emit = false;
		castingtParticules_reBall.emit = false;
		castingtParticules_fireball.emit = false;
		
		
		// An enemy created by a spawner after its first spawn is removed from the checkpoint and
		// destroyed instead of being reset.
		if(spawn && !firstSpawn){
			_checkPoint.RemoveSpawnEnemie(this);
			Destroy(gameObject);
		}else{
			firstSpawn = false;
			if(total || life <= 0){	
				
				_chase_endPosition = Vector3.zero;
			
				gameObject.SetActiveRecursively(true);
			
				life = _startLife;
		
				myTransform.position = _startPosition;
				myTransform.rotation = _startRotation;
			
				_attackTurn = false;
				_attacking = false;
		
				_enemyAnimation.Reset();
		
				_currentStateId = 0;
			
				skinedMeshRenderer.active = true;
			
				// Spawned mages skip PowerOn and become ready immediately; placed mages go through
				// the delayed PowerOn.
				if(spawn){
					_inicializate = true;
					attackPosition = null;
					skinedMeshRenderer.sharedMaterial = enemyMaterials.Reset();
				}else{
					StartCoroutine(PowerOn());
				}
			}
		}
	}
	
	protected override IEnumerator PowerOn()
	{
		_teleporting = false;
		
		attackPosition = null;
		skinedMeshRenderer.sharedMaterial = enemyMaterials.Reset();
		
		if(powerOnRandomTime > 0)
		{
			// A random delay between 0 and powerOnRandomTime staggers mages so they do not wake in
			// sync.
			float time = UnityEngine.Random.value * powerOnRandomTime;
			
			yield return new WaitForSeconds(time);
		}
			
		_ball = true;
		
		_firstTime = true;
		
		_vulnerable = true;
		
		_canTeleport = true;
		
		// Placed mages play the rebuild and break effects together as their wake-up visual.
		if(!spawn){
			Instantiate(reBall, ballTransform.position, ballTransform.rotation);
			
			Instantiate(destruccionLeftBall, ballTransform.position, ballTransform.rotation);
		
			Instantiate(destruccionRightBall, ballTransform.position, ballTransform.rotation);
		}
		
		light.color = light_Color_ball;
		
		bool stateChanged = StateChange();
		
		_enemyAnimation.SetIdle();
		
		_inicializate = true;
		
		SetState(IA_State.Type.IDLE);
	}
}
