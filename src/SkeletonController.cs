/*
 * Runs a skeleton summoner that melee-attacks and casts to call enemies from a set of spawn
 * points. CanCast permits a cast only while summons remain in totInvoke, the invokeTime pause has
 * passed, and a spawn point is free below the MaxInvokeAlive cap. IA_STATE_CAST sizes the batch,
 * and InvokeEnemies picks free spawns at random. Reset restores the body and sets life and
 * totInvoke by difficulty.
 */
using System;



using System.Collections.Generic;


using UnityEngine;

public class SkeletonController : EnemyController 
{
	public int MaxInvokeAlive = 3;
	
	public int MaxInvokeSpell = 2;
	
	public EnemySpawn[] enemySpawn;
	
	public float delayInvokeMin = 0.5f;
	public float delayInvokeMax = 1.5f;
	
	public float invokeTime = 0; // pausas entre invocaciones
	
	public Transform fireBallPrefab;
	
	public int totInvoke;
	
	public float timeCastToReady = 1;
	
	private float _invoke_currentTime = 0;
	
	private int _numInvoke = 0;
	
	private bool _firstTime = true;
	
	public override void ActionTime(AnimationEvent ae)
	{
		// The event's float parameter carries the index into animationsAttack for the attack that
		// landed.
		int ind = Mathf.RoundToInt(ae.floatParameter);
		
		if(_playerController.protect)
		{
			_playerController.DamageNO(_enemyAnimation.animationsAttack[ind]);
			
			_enemyAnimation.SetImpact(AnimationPlay.ActionDirection.RIGHT);
			
			soundController.Play("attackProtect");
			
		}else  if(_enemyAnimation.AttackImpact)
		{
			soundController.Play("espadazo");
			
			_playerController.Damage(_enemyAnimation.animationsAttack[ind]);
		}
				
		// Set again after every hit, so a blocked hit does not carry over to the next one.
		_enemyAnimation.AttackImpact = true;
	}
	
	protected override void IA_STATE_CAST()
	{
		if(_gameManager.state == GameManager.State.MOVE)
		{
			_gameManager.state = GameManager.State.COMBAT;
		}
		
		_firstTime = false;
		
		int alive = 0;
		
		for(int e = 0; e < enemySpawn.Length; e++){
			if(enemySpawn[e].spawnAlive){
					alive++;
			}
			
		}
		
		// Batch size is the smallest of the remaining summons, free slots and MaxInvokeSpell.
		// Example: totInvoke 10, 8 done, 1 alive, cap 3 gives free 2, remaining 2, spell cap 2, so
		// 2 are called.
		if(_numInvoke < totInvoke && alive < MaxInvokeAlive)
		{
			int free = MaxInvokeAlive - alive;
			
			int toInvoke = totInvoke - _numInvoke;
		
			if(toInvoke > MaxInvokeAlive)
			{
				toInvoke = MaxInvokeAlive;
			}
			
			if(toInvoke > free)
			{
				toInvoke = free;
			}
			
			if(toInvoke > MaxInvokeSpell)
			{
				toInvoke = MaxInvokeSpell;
			}
			
			if(toInvoke > 0)
			{
				_enemyAnimation.SetCast();
				
				soundController.Play("cast");
				
				_invoke_currentTime = Time.time;
			
				InvokeEnemies(toInvoke);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the list of free spawns on each pass and stops when none are left or the count
	/// reaches zero. One random value drives both the delay and the choice, so with 3 free spawns
	/// and 0.5 the wait is 1.0 s and index 1 is picked.
	/// </summary>
	private void InvokeEnemies(int currentInvoke)
	{
		bool done = false;
		while(!done)
		{
			EnemySpawn[] availables = new EnemySpawn[0];
		
			for(int e = 0; e < enemySpawn.Length; e++){

				int cur = availables.Length;
				if(!enemySpawn[e].spawnAlive){
					EnemySpawn[] temp = new EnemySpawn[cur + 1];
					
                    availables.CopyTo(temp, 0);
					
					temp[cur] = enemySpawn[e];
					
					availables = temp;
				}
			}
		
		
			if(availables.Length <= 0)
			{
				done = true;
			}
			else
			{
				float random_01 = UnityEngine.Random.value;
				
				float waitTime = Mathf.Lerp(delayInvokeMin, delayInvokeMax, random_01);
		
				int enemyId = Mathf.RoundToInt(Mathf.Lerp(0, availables.Length-1, random_01));
			
				availables[enemyId].Spawn(waitTime);
				
				currentInvoke--;
				
				_numInvoke++;
				
				if(currentInvoke == 0)
				{
					done = true;	
				}
			}
		}
	}
	
	public override void  SetCheckPoint(CheckPoint checkPoint)
	{
		showDebugState = checkPoint.showDebugState;
		
		enemySpawn = checkPoint.enemySpawn;
	}
	
	protected override void IA_STATE_CAST_PERFRAME(float deltaTime)
	{
	}
	
	public override bool CanCast()
	{
		if(_numInvoke >= totInvoke)
		{
			return false;
		}
				
		if(!_ready)
		{
			return false;
		}
			
		if(!_firstTime)
		{
			if(_invoke_currentTime + invokeTime > Time.time)
			{
				return false;
			}
		}
		
		int alive = 0;
		for(int e = 0; e < enemySpawn.Length; e++){
			if(enemySpawn[e].spawnAlive){
				alive++;
			}

		}
		
		if(alive >= MaxInvokeAlive)
		{
			return false;
		}
		
		bool spawn = false;
		
		int i = 0;
		
		while(!spawn && i < enemySpawn.Length)
		{
			if(!enemySpawn[i].spawnAlive)
			{
				spawn = true;
			}else{
				i++;	
			}
		}
		
		return spawn;
	}
	
	public override void Reset(bool total)
	{
		_numInvoke = 0;
		
		_firstTime = true;
		
		attackPosition = null;
					
		skinedMeshRenderer.sharedMaterial = enemyMaterials.Reset();
		
		
		// Difficulty overrides the life just restored from _startLife: EASY 2/3, NORMAL 4/10, HARD
		// 5/20 (life/totInvoke).
		if(total || life < 0){	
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
	
			StartCoroutine(PowerOn());
			
			switch (GameManager.GetInstance().gameConfigManager.dificult) 
			{
			case GameConfigManager.Dificult.EASY:
				life = 2;
				totInvoke = 3;
				break;
			case GameConfigManager.Dificult.NORMAL:
				totInvoke = 10;
                life = 4;
				break;
			case GameConfigManager.Dificult.HARD:
				totInvoke = 20;
                life = 5;
				break;
			}
		}
	}
	
	/// <summary>
	/// True only once every summon has been used and no spawned enemy is still alive.
	/// </summary>
	public bool CantInvoke()
	{
		if(_numInvoke < totInvoke){
			return false;
		}
		for(int e = 0; e < enemySpawn.Length; e++){
			if(enemySpawn[e].spawnAlive){
				return false;
			}
		}
		return true;
	}

	public int numInvoke{
		get{ return _numInvoke;}
	}
}
