/*
 * Runs survival mode's endless enemy waves around a ring of eight spawn points. Awake positions
 * the points and sizes a slot array that parallels them, and InitSurvivalMode starts the first
 * wave; it must run after Start because waves use the game and music managers. Every wave is a
 * coroutine that shows the round banner, spawns its groups through Spawn and then sets _endActive.
 * Update watches that flag and the checkpoint's enemy list, and once both allow it, NextRound
 * grants rewards, bumps the round and starts the next wave. The wave pattern repeats every ten
 * rounds, and group sizes grow with each completed set of ten.
 */
using UnityEngine;
using System.Collections;

public class SurvivalSpawn : MonoBehaviour, IEnemySpawn
{
	/// <summary>
	/// Each value selects a prefab in GetPrefab.
	/// </summary>
	public enum TypeEnemy {ASQUEROSO, SKELETON, SLELETONSHIELD, MAGE};
	/// <summary>
	/// True from the start of ShowRoundMessage until the banner is hidden again, so 1 + waitEnd
	/// seconds per banner.
	/// </summary>
	private bool _showingMessage = false;
	public bool showingMessage {get{return _showingMessage;}}
	public GUITexture guiTexture;
	public GUIText guiText;
	public CheckPoint checkPoint;
	public Transform asquerosoPrefab;
	public Transform esqueletoPrefab;
	public Transform esqueletoEscudoPrefab;
	public Transform MagoPrefab;
	public Transform mageTeleportZero;
	public Transform survivalParticle;
	/// <summary>
	/// Current round number. Its last digit picks the wave pattern and its tens (round / 10) scale
	/// the group sizes.
	/// </summary>
	public int round = 1;
	public float disSpawn = 10;
	/// <summary>
	/// Multiplier for the x and z offsets of the diagonal points. At 0.7 and disSpawn 10, a
	/// diagonal sits at (7, 0, 7), which is about 9.9 from the centre, so all eight points end up
	/// near the same radius.
	/// </summary>
	public float disSpawnDiagonalReductor = 0.7f;
	/// <summary>
	/// Needs at least eight entries, since UbicarPuntos writes indices 0 to 7.
	/// </summary>
	public Transform[] spawn;
	private GameManager _gameManager;
	private MusicManager _musicManager;
	/// <summary>
	/// Slot i holds the enemy last spawned at spawn[i]. Unity treats a destroyed Transform as
	/// false, so a slot frees itself once its enemy's object is gone.
	/// </summary>
	private Transform[] _enemyInvoke;
	/// <summary>
	/// Set only at the end of a wave coroutine. Until then Update cannot end the round, even while
	/// the checkpoint has no enemies between groups.
	/// </summary>
	private bool _endActive = false;

	void Awake()
	{
		// Allocated before Reset because Reset walks this array.
		_enemyInvoke = new Transform[spawn.Length];
		Reset();
		guiText.enabled = false;
		guiTexture.enabled = false;
		UbicarPuntos();		
		for(var i = 0; i < spawn.Length; i ++)
		{
			// The spawn points stay as markers only and are never drawn.
			spawn[i].renderer.enabled = false;
		}
	}

	void Start ()
	{
		_gameManager = GameManager.GetInstance();
		_musicManager = _gameManager.musicManager;
	}

	void Update()
	{
		// The flag is cleared before NextRound starts, so the next wave is launched only once and
		// not on every frame.
		if(_endActive && checkPoint.enemies.Length <= 0)
		{
			_endActive = false;
			StartCoroutine(NextRound());
		}
	}

	public void UbicarPuntos()
	{
		// Sets cardinal points at distance disSpawn along the axes and diagonal points at unit on
		// both axes, going around the ring in 45 degree steps starting at +z.
		var unit = disSpawn * disSpawnDiagonalReductor;
		spawn[0].localPosition = new Vector3( 0, 0, disSpawn);
		spawn[1].localPosition = new Vector3( unit, 0, unit);
		spawn[2].localPosition = new Vector3( disSpawn, 0, 0);
		spawn[3].localPosition = new Vector3( unit, 0, -unit);
		spawn[4].localPosition = new Vector3( 0, 0, -disSpawn);
		spawn[5].localPosition = new Vector3( -unit, 0, -unit);
		spawn[6].localPosition = new Vector3( -disSpawn, 0, 0);
		spawn[7].localPosition = new Vector3( -unit, 0, unit);		
	}
	
	public void InitSurvivalMode()
	{
		// round % 10 maps rounds 1 to 9 to Round1 to Round9 and multiples of ten to Round10. For
		// example, round 23 runs Round3 with typeRound 2. A negative round matches no case and
		// starts nothing.
		switch(round % 10)
		{
				case  1:{StartCoroutine(Round1());break;}
				case  2:{StartCoroutine(Round2());break;}
				case  3:{StartCoroutine(Round3());break;}
				case  4:{StartCoroutine(Round4());break;}
				case  5:{StartCoroutine(Round5());break;}
				case  6:{StartCoroutine(Round6());break;}
				case  7:{StartCoroutine(Round7());break;}
				case  8:{StartCoroutine(Round8());break;}
				case  9:{StartCoroutine(Round9());break;}
				case  0:{StartCoroutine(Round10());break;}
		}
	}

	IEnumerator NextRound()
	{
		// Rewards given between waves. They also undo the frenesy lock and tornado that Round6 and
		// Round10 switch on.
		HabilityManager.GetInstance().habFrenesy.state = Hability.State.READY;
		(_gameManager as GameManagerSurvival).Tornado(false);
		_gameManager.playerController.PotionADD();
		// Gives a two second pause before the next round number and banner appear.
		yield return new WaitForSeconds(2);
		round ++;
		switch(round % 10)
		{
				case  1:{StartCoroutine(Round1());break;}
				case  2:{StartCoroutine(Round2());break;}
				case  3:{StartCoroutine(Round3());break;}
				case  4:{StartCoroutine(Round4());break;}
				case  5:{StartCoroutine(Round5());break;}
				case  6:{StartCoroutine(Round6());break;}
				case  7:{StartCoroutine(Round7());break;}
				case  8:{StartCoroutine(Round8());break;}
				case  9:{StartCoroutine(Round9());break;}
				case  0:{StartCoroutine(Round10());break;}
		}
	}
	
	IEnumerator Round1()
	{
		// Integer division, so rounds 1 to 9 give 0, 10 to 19 give 1, and so on.
		int typeRound = round / 10;
		// Waiting on the banner means the first enemy appears about six seconds after the wave
		// starts.
		yield return StartCoroutine(ShowRoundMessage(16, 5));
		// Round 1 gives 2 enemies, round 21 gives 4, and round 31 would give 5 but is capped at 4.
		int enemyCount = 2 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			// Each call takes 0.2 s for the effect plus 0.5 s, so enemies arrive about 0.7 s
			// apart.
			yield return StartCoroutine(Spawn(0, TypeEnemy.ASQUEROSO, 0.5f));
		}
		yield return new WaitForSeconds(1);
		_endActive = true;
	}
	
	IEnumerator Round2()
	{
		int typeRound = round / 10;
		yield return StartCoroutine(ShowRoundMessage(16, 5));
		int enemyCount = 2 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.ASQUEROSO, 0.5f));
		}
		// Gives the player two seconds per spawned enemy before the skeletons arrive.
		yield return new WaitForSeconds( enemyCount * 2);
		enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SKELETON, 0.5f));
		}
		yield return new WaitForSeconds(1);
		_endActive = true;
	}
	
	IEnumerator Round3()
	{
		int typeRound = round / 10;
		yield return StartCoroutine(ShowRoundMessage(16, 5));
		int enemyCount = 2 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.ASQUEROSO, 0.5f));
		}
		// Unlike Round2, no pause follows this group, so skeletons arrive straight after the first
		// group.
		enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SKELETON, 0.5f));
		}
		yield return new WaitForSeconds( enemyCount * 5);
		enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SLELETONSHIELD, 0.5f));
		}
		yield return new WaitForSeconds( 1);
		_endActive = true;
	}
	
	IEnumerator Round4()
	{
		int typeRound = round / 10;
		yield return StartCoroutine(ShowRoundMessage(16, 5));
		int enemyCount = 1 + typeRound;
		// Shielded skeletons cap at 6 here, while the skeletons that follow cap at 4.
		if(enemyCount > 6)
		{
			enemyCount = 6;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SLELETONSHIELD, 0.5f));
		}
		yield return new WaitForSeconds( enemyCount * 5);
		enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SKELETON, 0.5f));
		}
		yield return new WaitForSeconds( 1);
		_endActive = true;
	}
	IEnumerator Round5()
	{
		int typeRound = round / 10;
		yield return StartCoroutine(ShowRoundMessage(16, 5));
		int enemyCount = 4 + typeRound;
		if(enemyCount > 8)
		{
			enemyCount = 8;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.ASQUEROSO, 0.5f));
		}
		yield return new WaitForSeconds( enemyCount * 3);
		enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			// Mage spawns wait 5 s after each one instead of 0.5 s.
			yield return StartCoroutine(Spawn(0, TypeEnemy.MAGE, 5f));
		}
		yield return new WaitForSeconds( enemyCount * 5);
		enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SLELETONSHIELD, 0.5f));
		}
		yield return new WaitForSeconds( enemyCount * 5);
		enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SKELETON, 0.5f));
		}
		yield return new WaitForSeconds( 1);
		_endActive = true;
	}
	IEnumerator Round6()
	{
		int typeRound = round / 10;
		yield return StartCoroutine(ShowRoundMessage(16, 5));

		// These reward locks start only after the banner. NextRound sets frenesy back to READY and
		// turns the tornado off again.
		if(_gameManager.frenesy)
		{
			_gameManager.UnDoFrenesy();
		}
		HabilityManager.GetInstance().Reset();
		HabilityManager.GetInstance().habFrenesy.state = Hability.State.OFF;
		(_gameManager as GameManagerSurvival).Tornado(true);

		// With typeRound 4 or more, this gives 8 shielded skeletons, one per spawn point. A second
		// full group can fill only slots whose enemies have been destroyed.
		int enemyCount = 4 + typeRound;
		if(enemyCount > 8)
		{
			enemyCount = 8;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SLELETONSHIELD, 0.5f));
		}	
		yield return new WaitForSeconds( 5 * enemyCount);

		enemyCount = 4 + typeRound;
		if(enemyCount > 8)
		{
			enemyCount = 8;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SLELETONSHIELD, 0.5f));
		}
		yield return new WaitForSeconds( 1);
		_endActive = true;
	}
	IEnumerator Round7()
	{
		int typeRound = round / 10;
		yield return StartCoroutine(ShowRoundMessage(16, 5));
		// The cap of 8 is reached only once typeRound is 7 or more.
		int enemyCount = 1 + typeRound;
		if(enemyCount > 8)
		{
			enemyCount = 8;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SLELETONSHIELD, 0.5f));
		}	
		yield return new WaitForSeconds( 5 * enemyCount);

		enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SKELETON, 0.5f));
		}
		yield return new WaitForSeconds( 5 * enemyCount);

		enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.MAGE, 5f));
		}
		yield return new WaitForSeconds( 1);
		_endActive = true;
	}
	IEnumerator Round8()
	{
		int typeRound = round / 10;
		yield return StartCoroutine(ShowRoundMessage(16, 5));
		int enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.MAGE, 5f));
		}
		yield return new WaitForSeconds( 5 * enemyCount);

		enemyCount = 1 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SKELETON, 0.5f));
		}
		yield return new WaitForSeconds( 1);
		_endActive = true;
	}
	IEnumerator Round9()
	{
		int typeRound = round / 10;
		yield return StartCoroutine(ShowRoundMessage(16, 5));
		int enemyCount = 1 + typeRound;
		// Each of the four groups is capped at 2 and has no pause between groups, so at most 8
		// enemies come in quick succession.
		if(enemyCount > 2)
		{
			enemyCount = 2;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.ASQUEROSO, 0.5f));
		}

		enemyCount = 1 + typeRound;
		if(enemyCount > 2)
		{
			enemyCount = 2;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SKELETON, 0.5f));
		}

		enemyCount = 1 + typeRound;
		if(enemyCount > 2)
		{
			enemyCount = 2;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SLELETONSHIELD, 0.5f));
		}
		
		enemyCount = 1 + typeRound;
		if(enemyCount > 2)
		{
			enemyCount = 2;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.MAGE, 5f));
		}	
		yield return new WaitForSeconds(1);
		_endActive = true;
	}
	IEnumerator Round10()
	{
		int typeRound = round / 10;
		yield return StartCoroutine(ShowRoundMessage(16, 5));

		if(_gameManager.frenesy)
		{
			_gameManager.UnDoFrenesy();
		}
		HabilityManager.GetInstance().Reset();
		HabilityManager.GetInstance().habFrenesy.state = Hability.State.OFF;
		(_gameManager as GameManagerSurvival).Tornado(true);

		// 4 + typeRound is never below 4 for a non-negative round, so both shield groups are
		// always exactly 4. At round 10 the wave is 4 shields, 4 shields, 2 skeletons, 5
		// asquerosos and 2 mages.
		int enemyCount = 4 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SLELETONSHIELD, 0.5f));
		}
		yield return new WaitForSeconds( 5 * enemyCount);

		enemyCount = 4 + typeRound;
		if(enemyCount > 4)
		{
			enemyCount = 4;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SLELETONSHIELD, 0.5f));
		}
		yield return new WaitForSeconds( 5 * enemyCount);

		enemyCount = 1 + typeRound;
		if(enemyCount > 8)
		{
			enemyCount = 8;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.SKELETON, 0.5f));
		}
		yield return new WaitForSeconds( 5 * enemyCount);

		enemyCount = 4 + typeRound;
		if(enemyCount > 8)
		{
			enemyCount = 8;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.ASQUEROSO, 0.5f));
		}
		yield return new WaitForSeconds( enemyCount * 2);

		enemyCount = 1 + typeRound;
		if(enemyCount > 2)
		{
			enemyCount = 2;
		}
		for(int i = 0; i < enemyCount; i ++)
		{
			yield return StartCoroutine(Spawn(0, TypeEnemy.MAGE, 5f));
		}
		yield return new WaitForSeconds( 1);
		_endActive = true;
	}
	IEnumerator ShowRoundMessage(int musicalId, float waitEnd)
	{
		_showingMessage = true;
		// The one second pause before the banner appears is added to waitEnd, so the coroutine
		// lasts 1 + waitEnd seconds.
		yield return new WaitForSeconds( 1);
		guiText.text = "Round " + round;
		guiText.enabled = true;
		guiTexture.enabled = true;
		// Starts the given music event together with the banner.
		_musicManager.MusicalEvent(musicalId, false);
		yield return new WaitForSeconds( waitEnd);
		guiText.enabled = false;
		guiTexture.enabled = false;
		_showingMessage = false;
	}	
	IEnumerator Spawn(int numSpawn, TypeEnemy typeEnemy, float waitEnd)
	{
		// Index 0 is a request for a random free point rather than spawn point 0. Any other value
		// uses that point directly, without checking whether it is occupied.
		if(numSpawn == 0)
		{
			int[] freeSpaces = new int[0];
			for(int i = 0; i < _enemyInvoke.Length; i++)
			{
				// Unity's bool conversion treats both an empty slot and a destroyed enemy as free.
				if( !_enemyInvoke[i])
				{
					var newLength = freeSpaces.Length;
					var newFreeSpaces = new int[newLength + 1];
					freeSpaces.CopyTo(newFreeSpaces, 0);
					newFreeSpaces[newLength] = i;
					freeSpaces = newFreeSpaces;
				}
			}
			// When all eight slots hold live enemies, nothing is spawned, but the waitEnd delay
			// below still runs, so that enemy is skipped.
			if( freeSpaces.Length > 0)
			{
				var newRandom = Random.value;
				// Rounding a lerp across the free slots gives the end slots half the chance of the
				// middle ones. With 3 free slots, r below 0.25 gives 0, r of 0.75 or above gives
				// 2, and the rest gives 1.
				var idSpawn = Mathf.RoundToInt( Mathf.Lerp( 0, freeSpaces.Length - 1, newRandom));
				numSpawn = freeSpaces[idSpawn];				
				// The effect appears 2.5 units above the point, and the enemy follows 0.2 s later.
				var particlePosition = new Vector3(spawn[numSpawn].position.x, spawn[numSpawn].position.y + 2.5f, spawn[numSpawn].position.z);
				Instantiate(survivalParticle, particlePosition, spawn[numSpawn].rotation);
				yield return new WaitForSeconds(0.2f);
				_enemyInvoke[numSpawn] = Instantiate(GetPrefab(typeEnemy), spawn[numSpawn].position, spawn[numSpawn].rotation) as Transform;
				var enemyControllerScript = _enemyInvoke[numSpawn].GetComponent(typeof(EnemyController)) as EnemyController;
				// Mages need the teleport references before SetSpawn and SetCheckPoint are called.
				// The cast assumes the mage prefab carries a MageController.
				if(typeEnemy == TypeEnemy.MAGE)
				{
					(enemyControllerScript as MageController).mageTeleport_zero = mageTeleportZero as Transform;
					(enemyControllerScript as MageController).teleportPoint = checkPoint.teleportPoint;
				}
				// Passing this lets the enemy reach this spawner, for example through Kill.
				enemyControllerScript.SetSpawn(this);
				enemyControllerScript.SetCheckPoint(checkPoint);
				// Registers the enemy with the checkpoint whose enemies array Update polls.
				checkPoint.AddSpawnEnemie(enemyControllerScript);
			}
		}
		else
		{
			var particlePosition = new Vector3(spawn[numSpawn].position.x, spawn[numSpawn].position.y + 2.5f, spawn[numSpawn].position.z);
			Instantiate(survivalParticle, particlePosition, spawn[numSpawn].rotation);
			yield return new WaitForSeconds(0.2f);
			_enemyInvoke[numSpawn] = Instantiate(GetPrefab(typeEnemy), spawn[numSpawn].position, spawn[numSpawn].rotation) as Transform;
			var enemyControllerScript = _enemyInvoke[numSpawn].GetComponent(typeof(EnemyController)) as EnemyController;
			if(typeEnemy == TypeEnemy.MAGE)
			{
				(enemyControllerScript as MageController).mageTeleport_zero = mageTeleportZero as Transform;
				(enemyControllerScript as MageController).teleportPoint = checkPoint.teleportPoint;
			}
			enemyControllerScript.SetSpawn(this);
			enemyControllerScript.SetCheckPoint(checkPoint);
			checkPoint.AddSpawnEnemie(enemyControllerScript);
		}
		// This delay runs on both branches and sets the spacing between consecutive spawns.
		yield return new WaitForSeconds(waitEnd);
	}

	Transform GetPrefab(TypeEnemy typeEnemy)
	{
		switch(typeEnemy)
		{
				case TypeEnemy.ASQUEROSO:{return asquerosoPrefab;}
				case TypeEnemy.SKELETON:{return esqueletoPrefab;}
				case TypeEnemy.SLELETONSHIELD:{return esqueletoEscudoPrefab;}
				case TypeEnemy.MAGE:{return MagoPrefab;}
				// Reached only for an integer cast to TypeEnemy outside the four named values.
				default:{return asquerosoPrefab;}
		}
	}

	public void Reset()
	{
		// Destroy takes effect at the end of the frame, and the slots then read as free. Running
		// wave coroutines and round are not touched, so a wave still in progress will set
		// _endActive again when it finishes.
		for(int i = 0; i < _enemyInvoke.Length; i ++)
		{
			if(_enemyInvoke[i])
			{
				Destroy( _enemyInvoke[i].gameObject);
			}
		}
		// Stops Update from starting a NextRound for the wave that was cleared.
		_endActive = false;
	}

	public void Kill( EnemyController enemyController)
	{
		// Only updates the checkpoint's list. The enemy's slot in _enemyInvoke frees itself only
		// once its object is destroyed.
		checkPoint.RemoveSpawnEnemie(enemyController);
	}
}
