/*
 * Moves the player with a CharacterController, either from input laid on the camera's forward and
 * right axes or along moves, turns and head-look blends that cut-scenes request, which replace
 * input while they run. While the script is enabled, Update also applies gravity through _fall.
 * Attacks pick a random AnimationAttack, turn to the best nearby target and call its Impact once
 * the animation passes action_time. A second Fire1 inside the combo window chains the next attack
 * after that impact. The game state is cached from GameManager's state event, and leaving MOVE or
 * COMBAT cancels attack and protection.
 */
using UnityEngine;

/**
 * Control del jugador: movimiento relativo a la camara, ataques con auto-apuntado, proteccion, daño,
 * muerte, pociones, frenesi y los movimientos de las cut-scenes. Su estado sigue al del GameManager
 * (EVENT_STATE) y no atiende al input hasta que el GameManager lo activa (IActivable).
 */
public class PlayerController : MonoBehaviour, IActivable {
	
	public float speed = 6f;
	public float rotationSpeed = 10f;
	public int full_life = 5;
	public int damage = 1;				// daño de cada ataque del jugador
	public int damageEnemy = 1;			// vida que quita cada golpe recibido
	public float attackDistance = 4f;	// radio de busqueda del objetivo (EnemyManager.GetBestCandidate)
	public int startPotions = 1;
	public int potions;
	public float turb_duration = 0.5f;
	public float turb_power = 0.3f;
	public float turb_rot = 0.2f;
	public string ANIMATION_DEAD = "dead";
	
	public AnimationAttack[] animationsAttack;	// normales y combos por mano, y los de FRENESY
	public AnimationPlay[] animationsImpact;	// reaccion al golpe por direccion
	
	public SoundController soundController;
	public Transform frenesiFuegoBrazoL;
	public Transform frenesiFuegoBrazoR;
	public Transform frenesyCam;
	public Transform macheteHome;
	public Transform macheteLeft;
	public Transform macheteRight;
	public Renderer cuerpo;				// material que tiñen los colores del checkpoint
	
	/// <summary>
	/// Chooses which NORMAL attacks GetAtaque may pick. Attacks with swordSwap enabled change it
	/// partway through their animation.
	/// </summary>
	public AnimationPlay.SwordHand swordHand = AnimationPlay.SwordHand.RIGHT_HAND;
	public float verticalSpeed;
	public float horizontalSpeed;
	public bool protect;
	public bool inCutSceneActivable;
	public EnemyController enemyAttacking;
	
	private GameManager _gameManager;
	private GameManager.State _state;
	private CameraController _cameraController;
	private EnemyManager _enemyManager;
	private SangreManager _sangreManager;
	private PlayerAnimation _playerAnimation;
	private CharacterController _controller;
	private HeadLookController _headLookController;
	private bool _enableScript;
	private bool _frenesy;
	private int _life;
	/// <summary>
	/// Vertical speed in units per second. Gravity lowers it each enabled frame, and ground contact
	/// or Reset sets it back to 0.
	/// </summary>
	private float _fall;
	
	// ataque en curso
	private AnimationAttack _attack;
	private Target _target;
	/// <summary>
	/// Makes Impact fire at most once per attack. A combo may only start after it is set.
	/// </summary>
	private bool _impactDone;
	/// <summary>
	/// Set when Fire1 is pressed inside the combo window, and cleared by StartAttack.
	/// </summary>
	private bool _combo;
	
	// movimientos de cut-scene (como NpcLipsync)
	private enum CutMove { NONE, MOVE, ROTATE };
	private CutMove _cutMove = CutMove.NONE;
	private Quaternion _originalRotation;
	private Vector3 _moveTo_direction;
	private float _moveTo_time;
	private float _moveTo_speed_rotation;
	private float _moveTo_currentTime;
	private Quaternion _moveTo_rotation;
	private float _rotate_time;
	private float _rotate_currentTime;
	private float _rotate_perSecond;
	private float _headLook_originalEffect;
	private float _headLook_effect;
	private float _headLook_currentTime;
	private float _headLook_time;
	private bool _headLook = false;
	
	void Start () {
		_gameManager = GameManager.GetInstance();
		_cameraController = _gameManager.cameraController;
		_enemyManager = EnemyManager.GetInstance();
		_sangreManager = SangreManager.GetInstance();
		_playerAnimation = GetComponent(typeof(PlayerAnimation)) as PlayerAnimation;
		_controller = GetComponent(typeof(CharacterController)) as CharacterController;
		_headLookController = GetComponent(typeof(HeadLookController)) as HeadLookController;
		if (soundController == null) {
			soundController = GetComponent(typeof(SoundController)) as SoundController;
		}
		
		// Read once here because the listener only runs on later changes.
		_state = _gameManager.state;
		_gameManager.AddEventListener(GameManager.EVENT_STATE, new ProcessHandler(stateChangeListener));
		
		// Set before life, because the life setter passes the clamped value on to SangreManager.
		_sangreManager.full_life = full_life;
		life = full_life;
	}
	
	/// <summary>
	/// Caches the new state so Update, Damage and Die read it without asking GameManager.
	/// </summary>
	private void stateChangeListener(Event e) {
		_state = _gameManager.state;
		if (_state != GameManager.State.MOVE && _state != GameManager.State.COMBAT) {
			// fuera del juego se cancela el ataque y la proteccion
			if (protect || _attack != null) {
				_playerAnimation.SetIdle();
			}
			protect = false;
			_attack = null;
		}
	}
	
	void Update () {
		if (!_enableScript) {
			return;
		}
		
		// Blends the head-look effect linearly. For example, from 0.2 to 1 over 2 s gives 0.6
		// after 1 s, and the blend snaps to 1 once the time is reached.
		if (_headLook) {
			_headLook_currentTime += Time.deltaTime;
			if (_headLook_currentTime < _headLook_time) {
				float t = _headLook_currentTime/_headLook_time;
				_headLookController.effect = Mathf.Lerp(_headLook_originalEffect, _headLook_effect, t);
			} else {
				_headLookController.effect = _headLook_effect;
				_headLook = false;
			}
		}
		
		Vector3 mover = Vector3.zero;
		verticalSpeed = 0;
		horizontalSpeed = 0;
		
		// A cut-scene move or turn takes the place of all input handling until its time runs out.
		// On the frame it ends, the player does not move horizontally.
		switch (_cutMove) {
			case CutMove.MOVE: {
				_moveTo_currentTime += Time.deltaTime;
				if (_moveTo_currentTime < _moveTo_time) {
					mover = _moveTo_direction;
					// Quaternion.Lerp clamps its factor to 1, so with speed_rotation 2 the target
					// rotation is reached at 0.5 s and held after that.
					transform.rotation = Quaternion.Lerp(_originalRotation, _moveTo_rotation, _moveTo_currentTime*_moveTo_speed_rotation);
				} else {
					_cutMove = CutMove.NONE;
				}
			} break;
			
			case CutMove.ROTATE: {
				_rotate_currentTime += Time.deltaTime;
				if (_rotate_currentTime < _rotate_time) {
					transform.RotateAround(transform.position, Vector3.up, _rotate_perSecond*Time.deltaTime);
				} else {
					_cutMove = CutMove.NONE;
				}
			} break;
			
			default: {
				if (_state == GameManager.State.MOVE || _state == GameManager.State.COMBAT) {
					Proteger();
					Atacar();
					// no se anda mientras se protege, ataca o recibe un golpe
					if (!protect && _attack == null && !_playerAnimation.rtPlaying) {
						mover = Andar();
					}
				}
			} break;
		}
		
		// gravedad
		_fall -= _gameManager.gravity*Time.deltaTime;
		mover.y += _fall;
		CollisionFlags flags = _controller.Move(mover*Time.deltaTime);
		if ((flags & CollisionFlags.Below) != 0) {
			_fall = 0;
		}
	}
	
	private Vector3 Andar() {
		verticalSpeed = Input.GetAxis("Vertical");
		horizontalSpeed = Input.GetAxis("Horizontal");
		
		Vector3 dir = _cameraController.forwardRelative*verticalSpeed + _cameraController.rightRelative*horizontalSpeed;
		// With unit camera axes and both axes at 1, the vector is about 1.41 long. Capping it at 1
		// keeps diagonal movement from being faster.
		if (dir.magnitude > 1) {
			dir = dir.normalized;
		}
		if (dir != Vector3.zero) {
			// Turns a fraction of the remaining angle each frame. For example, 10*0.02 s = 0.2 of
			// the remaining angle.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed*Time.deltaTime);
		}
		// Returns a velocity. Update scales it by deltaTime together with the fall.
		return dir*speed;
	}
	
	private void Proteger() {
		if (Input.GetButton("Fire2")) {
			// Protection cannot start while a hit reaction or attack animation (rtPlaying) is
			// running.
			if (!protect && !_playerAnimation.rtPlaying) {
				protect = true;
				_playerAnimation.SetProtected();
			}
		} else if (protect) {
			protect = false;
			_playerAnimation.SetIdle();
		}
	}
	
	private void Atacar() {
		// GetButtonDown is true only on the frame of the press, so holding Fire1 neither repeats
		// attacks nor latches a combo.
		bool fire1 = Input.GetButtonDown("Fire1") && !inCutSceneActivable;
		
		if (_attack == null) {
			if (fire1 && !protect && !_playerAnimation.rtPlaying) {
				int id = GetAtaque();
				if (id >= 0) {
					StartAttack(id);
				}
			}
			return;
		}
		
		float t = _playerAnimation.currentTime;
		if (!_impactDone && t >= _attack.action_time) {
			_impactDone = true;
			if (_target != null) {
				_target.Impact();
			}
			if (_attack == null) {
				return;	// el impacto ha lanzado una cut-scene que cancela el ataque
			}
		}
		// Checked every frame once the time has passed. Setting the same hand again has no further
		// effect.
		if (_attack.swordSwap.enabled && t >= _attack.swordSwap.time) {
			SwordSwap(_attack.swordSwap.swordPosition);
		}
		Combo_Animation combo = _attack.comboAnimation;
		if (fire1 && combo.enabled && t >= combo.time_start && t <= combo.time_end) {
			_combo = true;
		}
		
		// Waiting for the impact lets the current hit land before the combo replaces it. Without a
		// combo, the attack ends when the animation stops attacking.
		if (_combo && _impactDone) {
			StartAttack(combo.id);
		} else if (!_playerAnimation.attacking) {
			_attack = null;
		}
	}
	
	/**
	 * Ataque al azar: en frenesi de los FRENESY, si no de los normales de la mano de la espada.
	 * -1 si no hay ninguno.
	 */
	private int GetAtaque() {
		int[] available = new int[animationsAttack.Length];
		int count = 0;
		for (int i = 0; i < animationsAttack.Length; i++) {
			AnimationAttack a = animationsAttack[i];
			if (_frenesy ? a.attackType == AnimationAttack.AttackType.FRENESY
				: (a.attackType == AnimationAttack.AttackType.NORMAL && a.swordHand == swordHand)) {
				available[count] = i;
				count++;
			}
		}
		if (count == 0) {
			return -1;
		}
		// Maps a random value in [0,1] to a slot. For count 3 the result is value*2 rounded, so
		// the middle slot gets about half the picks and each end about a quarter.
		return available[Mathf.RoundToInt(Random.value*(count-1))];
	}
	
	private void StartAttack(int id) {
		_attack = animationsAttack[id];
		_impactDone = false;
		_combo = false;
		
		// auto-apuntado: el mejor objetivo cercano recibe el PreImpact y el jugador se gira hacia el
		_target = _enemyManager.GetBestCandidate(attackDistance);
		if (_target != null) {
			Vector3 dir = _target.myTransform.position - transform.position;
			dir.y = 0;
			// Vector3.Angle is unsigned (0..180). A negative dot with the player's right makes it
			// negative, so a target 30° to the left gives -30.
			float angle = Vector3.Angle(transform.forward, dir);
			if (Vector3.Dot(transform.TransformDirection(Vector3.right), dir) < 0) {
				angle = -angle;
			}
			_target.PreImpact(damage, _attack, angle);
			// LookRotation needs a non-zero vector, so a target at the same horizontal spot leaves
			// the rotation unchanged.
			if (dir != Vector3.zero) {
				transform.rotation = Quaternion.LookRotation(dir);
			}
		}
		_playerAnimation.RTPlay(_attack);
	}
	
	// golpe de un enemigo no bloqueado
	public void Damage(AnimationPlay ap) {
		// Hits are ignored while dead, which also stops Die from running twice.
		if (_state == GameManager.State.DEAD) {
			return;
		}
		// The setter clamps at 0. For example, with 1 life and damageEnemy 1 the result is 0, so
		// Die runs instead of the impact reaction.
		life -= damageEnemy;
		if (life <= 0) {
			Die();
			return;
		}
		
		// el golpe interrumpe el ataque y la proteccion
		_attack = null;
		protect = false;
		_playerAnimation.SetIdle();
		// Picks an impact animation that matches the direction the blow came from.
		int index = AnimationPlay.GetRandomAnimationByAccionDirection(animationsImpact, ap.actionDirection);
		_playerAnimation.RTPlay(animationsImpact[index]);
		_cameraController.DoTurbulence(ap.actionDirection, turb_duration, turb_power, turb_rot);
	}
	
	// golpe bloqueado con la proteccion: no quita vida
	public void DamageNO(AnimationPlay ap) {
		// A blocked hit takes no life and shakes the camera at half power and half rotation.
		_cameraController.DoTurbulence(ap.actionDirection, turb_duration, turb_power*0.5f, turb_rot*0.5f);
	}
	
	// bola de fuego del mago: la proteccion no la para
	public void DamageMagic() {
		_gameManager.DamageMagic();
		// A fresh AnimationPlay set to RIGHT gives Damage a direction for the impact animation and
		// the camera turbulence.
		AnimationPlay ap = new AnimationPlay();
		ap.actionDirection = AnimationPlay.ActionDirection.RIGHT;
		Damage(ap);
	}
	
	public void Die() {
		if (_state == GameManager.State.DEAD) {
			return;
		}
		// Setting life to 0 goes through the setter, so the blood overlay and the life bar show
		// empty before the state changes to DEAD.
		life = 0;
		_attack = null;
		protect = false;
		_cutMove = CutMove.NONE;
		_gameManager.state = GameManager.State.DEAD;
		_gameManager.ReSpawn();
		animation.CrossFade(ANIMATION_DEAD, 0.2f);
	}
	
	// tras el respawn (GameManager.DoSpawn / ReSpawnCoroutine), ya en el punto de spawn
	public void Reset() {
		// Called before life is set, so SangreManager is reset first and then receives full_life
		// from the setter.
		_sangreManager.Reset();
		life = full_life;
		protect = false;
		_attack = null;
		_frenesy = false;
		enemyAttacking = null;
		_cutMove = CutMove.NONE;
		_fall = 0;
		verticalSpeed = 0;
		horizontalSpeed = 0;
		_playerAnimation.SetIdle();
	}
	
	public void SetColor(Color color1, Color color2) {
		if (cuerpo != null) {
			cuerpo.material.SetColor("_Color", color1);
			cuerpo.material.SetColor("_SpecColor", color2);
		}
	}
	
	public void PotionADD() {
		potions++;
		// sin pociones la habilidad estaba en NEEDPOWER
		Hability habPotion = HabilityManager.GetInstance().habPotion;
		// Adding a potion returns the potion ability from NEEDPOWER to READY.
		if (habPotion.state == Hability.State.NEEDPOWER) {
			habPotion.state = Hability.State.READY;
		}
	}
	
	// la vida la suma el GameManager
	public void PotionUse() {
		potions--;
	}
	
	public void FrenesiON() {
		_frenesy = true;
	}
	
	public void FrenesiOFF() {
		_frenesy = false;
	}
	
	public void SwordSwap(AnimationPlay.SwordHand hand) {
		swordHand = hand;
	}
	
	public void MoveTo(Vector3 position, Quaternion rotation, float time_move, float speed_rotation) {
		_originalRotation = transform.rotation;
		_moveTo_time = time_move;
		_moveTo_speed_rotation = speed_rotation;
		_moveTo_direction = position - transform.position;
		_moveTo_rotation = rotation;
		_moveTo_currentTime = 0;
		
		// Turns the offset into a velocity. For example, 3 units over 1.5 s gives 2 units/s, which
		// Update scales by deltaTime until time_move has passed.
		_moveTo_direction *= (1/_moveTo_time);
		
		_cutMove = CutMove.MOVE;
	}
	
	public void Rotate(float angle, float time) {
		_rotate_currentTime = 0;
		// Degrees per second. For example, Rotate(90, 2) turns 45° each second about the world up
		// axis.
		_rotate_perSecond = angle/time;
		_rotate_time = time;
		
		_cutMove = CutMove.ROTATE;
	}
	
	public void LookAt(Vector3 position, float time, float effect) {
		// The blend starts from the current effect, so a new LookAt continues from wherever the
		// last one left off.
		_headLook_originalEffect = _headLookController.effect;
		_headLook_time = time;
		_headLook_effect = effect;
		_headLook_currentTime = 0;
		_headLook = true;
		
		// The target moves at once; only the effect is blended over time.
		_headLookController.target = position;
	}
	
	public int life {
		get {
			return _life;
		}
		set {
			_life = value;
			// Keeps life within [0, full_life]. For example, with full_life 5, setting 7 stores 5,
			// and the result goes to SangreManager and the life bar.
			if (_life > full_life) {
				_life = full_life;
			} else if (_life < 0) {
				_life = 0;
			}
			_sangreManager.life = _life;
			_gameManager.barraVida.SetValue(_life, full_life);
		}
	}
	
	public GameManager.State state {
		get {
			return _state;
		}
	}
	
	public bool enableScript {
		get {
			return _enableScript;
		}
		set {
			_enableScript = value;
		}
	}
}
