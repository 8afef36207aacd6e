/*
 * Runs an enemy through a table-driven state machine built from the IA_state array. Each frame
 * Update asks the current state's transitions through StateChange whether to switch, calls the new
 * state's entry method when one matches, then always runs the current state's per-frame method.
 * Attacks start in Attack or in the COMBAT per-frame step and end when EndAttack, scheduled with
 * Invoke for the length of the attack animation, returns the enemy to CHASE. Damage arrives in two
 * calls: PreImpact stores it and Impact applies it, ending in Die at zero life. Awake must run
 * before Start, whose Reset(true) restores the start pose and, for enemies that are not spawned,
 * runs PowerOn, which enables transition checks.
 */
using System;
using System.Collections;
using UnityEngine;


/// <summary>
/// Extends Target, overriding PreImpact, Impact and Reset, and forwards its IEventDispatcher
/// members to an EventDispatcher it owns.
/// </summary>
public class EnemyController : Target, IEventDispatcher
{

    /// <summary>
    /// Sets up flags, components and the start snapshot that Reset later restores, so every field
    /// read by Start and Reset must be filled here first.
    /// </summary>
    protected void Awake()
    {
        _attacking = false;
        _ready = true;
        _currentTime = 0;
        _timeLastAttack = 0;

        _eventDispatcher = new EventDispatcher(this);//event proc
        debugState = GetComponentInChildren<TextMesh>();
        _enemyAnimation = GetComponent<EnemyAnimation>();

        debugState.renderer.enabled = true;
        debugState.active = true;

        
        // The static INIT_ flags on SurvivalPoints make SetUpAttacks run for the first object with
        // each of the listed names only; later objects with the same name skip it.
        SurvivalPoints parte = SurvivalPoints.GetInstance();

        if (name == "asqueroso") 
        {
            if (!SurvivalPoints.INIT_asqueroso)
            {
                SurvivalPoints.INIT_asqueroso = true;
                _enemyAnimation.SetUpAttacks(sufixAnimation);
            }

        } 
        else if ( name == "esqueleto")
        {
            if (!SurvivalPoints.INIT_esqueleto)
            {
                SurvivalPoints.INIT_esqueleto = true;
                _enemyAnimation.SetUpAttacks(sufixAnimation);
            }
        }
        else if (name == "esqueletoShield")
        {
            if (!SurvivalPoints.INIT_esqueletoShield)
            {
                SurvivalPoints.INIT_esqueletoShield = true;
                _enemyAnimation.SetUpAttacks(sufixAnimation);
            }
        }
        else if (name == "mage")
        {
            if (!SurvivalPoints.INIT_mage)
            {
                SurvivalPoints.INIT_mage = true;
                _enemyAnimation.SetUpAttacks(sufixAnimation);
            }

        }
        else
        {
            // Objects whose name contains "Clone", as Unity names instantiated copies, are not
            // checked against the expected type names and log nothing.
            if (!name.Contains("Clone")) { 
                Debug.LogError("!!!! " + name + " no es uno de los tipos esperados: asqueroso, esqueleto, esqueletoShield " +name.Contains("Clone"));
            }
        }

        // The transform is cached here because Start, Reset and every movement method use
        // myTransform rather than transform.
        myTransform = transform;
        _homePosition = myTransform.position;
        _startLife = life;
        _startPosition = myTransform.position;
        _startRotation = myTransform.rotation;
        // The name check above has to run before this rename, since appending the instance id
        // makes the name match none of the expected type names.
        _id = gameObject.GetInstanceID();
        name = name + _id;

    }

    /// <summary>
    /// Gathers the managers, player references and CharacterController from GameManager, then calls
    /// Reset(true), which needs the snapshot taken in Awake.
    /// </summary>
    protected void Start()
    {

        if (soundController == null)
        {
            // Falls back to a SoundController on this same object when none was assigned in the
            // inspector.
            soundController = transform.GetComponent(typeof(SoundController)) as SoundController;
        }

        _gameManager = GameManager.GetInstance();
        _enemyManager = EnemyManager.GetInstance();
        _cameraController = _gameManager.cameraController;
        _playerTransform = _gameManager.playerTransform;
        _playerController = _gameManager.playerController;

        _controller = myTransform.GetComponent(typeof(CharacterController)) as CharacterController;
        _gravity = _gameManager.gravity;

        _attacking = false;
        _grounded = false;

        // An empty state table only logs an error here; Update and the state properties still
        // index IA_state[_currentStateId].
        if (IA_state.Length == 0)
        {
            Debug.LogError("NO HAY ESTADOS EN " + name + " PONLE UN IDLE POR LO MENOS");
        }
        Reset(true);

    }

    /// <summary>
    /// A non-null spawn changes how Die removes the enemy: it calls Kill on the spawn and destroys
    /// the object instead of deactivating it.
    /// </summary>
    public void SetSpawn(IEnemySpawn enemySpawn)
    {
        _enemySpawn = enemySpawn;
    }

    /// <summary>
    /// Also copies the checkpoint's debug flag through the showDebugState setter, which rewrites
    /// the debug text at once.
    /// </summary>
    public virtual void SetCheckPoint(CheckPoint checkPoint)
    {
        _checkPoint = checkPoint;
        showDebugState = _checkPoint.showDebugState;
    }

    [HideInInspector]
    public bool sufixAnimation = false;

    /// <summary>
    /// Upper bound in seconds of the random delay PowerOn waits before the enemy becomes active;
    /// zero or less skips the wait.
    /// </summary>
    public float powerOnRandomTime = 2;
    /// <summary>
    /// Seconds of _currentTime after which CHASE asks EnemyManager for a different attack position.
    /// </summary>
    public float chaseSwapAttackPosition_time = 5f;
    public float distToAttackPos = 0.6f;
    public float disAround = 1f;

    public int speed = 10;
    public int life = 3; 
    /// <summary>
    /// Below this distance the COMBAT step starts a real attack, and Attack strikes at once instead
    /// of approaching.
    /// </summary>
    public float enemyDistanceAttack = 1.5f;
    /// <summary>
    /// While the player is farther than this, the COMBAT step keeps walking toward them. With the
    /// defaults, at a distance of 1.3 the enemy both keeps moving (1.3 &gt; 1.2) and starts an
    /// attack (1.3 &lt; 1.5).
    /// </summary>
    public float enemyDistanceAproach = 1.2f;
    /// <summary>
    /// Seconds an approaching enemy may spend before it gives up and plays an attack with
    /// AttackDo(false), which deals no damage.
    /// </summary>
    public float enemyMaxAttackTime = 1.5f;

    public SkinnedMeshRenderer skinedMeshRenderer;
    public bool spawn=false;

    public EnemyMaterials enemyMaterials;
    public Transform deadPrefab;
    public SoundController soundController;

    public AttackPosition attackPosition = null;
    public TextMesh debugState;

    /// <summary>
    /// States are looked up by type with a linear search that takes the first match, so only the
    /// first entry of each type is reachable; entry 0 is the state Reset starts from.
    /// </summary>
    public IA_State[] IA_state;
    protected bool      _showDebugState;

    protected EnemyAnimation    _enemyAnimation = null;
    protected PlayerController  _playerController = null;
    protected GameManager       _gameManager = null;
    protected EnemyManager      _enemyManager = null;

    protected EventDispatcher   _eventDispatcher;

    protected Transform         _playerTransform;
    protected CameraController  _cameraController;
    protected CharacterController _controller;

    protected Vector3           _startPosition;
    protected Quaternion        _startRotation;
    protected int               _startLife;

    /// <summary>
    /// Index into IA_state, not a state type; StateChange, SetState and Reset are the methods that
    /// change it.
    /// </summary>
    protected int               _currentStateId = 0;
    protected float             _gravity;

    protected bool              _grounded;
    protected bool              _attackTurn = false;

    protected int               _id;

    /// <summary>
    /// Dispatched by Die before the attack position is freed and the object is removed.
    /// </summary>
    public static string        EVENT_DIE = "die";

    
    /// <summary>
    /// StateChange returns false until this is true; PowerOn sets it, or Reset sets it directly for
    /// spawned enemies.
    /// </summary>
    protected bool              _inicializate = false;
    protected float             _timeLastAttack;
    /// <summary>
    /// Accumulates frame time in Update and is reset to zero only when CHASE asks for an
    /// attack-position swap.
    /// </summary>
    protected float             _currentTime;
    protected IEnemySpawn _enemySpawn = null;
    /// <summary>
    /// Cleared when ALERT starts; while false, the CHASE and COMBAT steps do nothing. It becomes
    /// true halfway through the alert animation, after it stops, or through Ready().
    /// </summary>
    protected bool              _ready;
    
    protected Vector3           _moveDirection;

    protected Vector3           _chase_endPosition;
    protected Vector3 _gonear_endPosition;
    /// <summary>
    /// Lets a spawned enemy survive the Reset from its own Start but destroys it on any later
    /// Reset.
    /// </summary>
    protected bool              firstSpawn = true;

    protected float _attacking_time = 0;

    /// <summary>
    /// True while the enemy is closing in for an attack that has not started playing; Update
    /// suspends transition checks while it is set.
    /// </summary>
    protected bool _attacking = false;
    /// <summary>
    /// True from AttackDo until the Invoke'd EndAttack; together with _attacking it keeps the state
    /// machine from switching mid-attack.
    /// </summary>
    protected bool _attacking_playing = false;

    protected Vector3 _homePosition;
    protected AnimationPlay _attacking_current = null;

    /// <summary>
    /// When true, the next Impact clears it and applies no damage.
    /// </summary>
    protected bool _preImpact_Final = false;

    protected int _preImpact_Damage = 0;
    protected AnimationPlay _preImpact_ap = null;
    protected float _preImpact_angle = 0;


    protected CheckPoint _checkPoint=null;

    

    /// <summary>
    /// Activation coroutine run by Reset for enemies that are not spawned: it clears the attack
    /// slot, restores the base material, waits a random time, then enables transitions and enters
    /// IDLE.
    /// </summary>
    protected virtual IEnumerator PowerOn()
    {
        this.attackPosition = null;
        skinedMeshRenderer.sharedMaterial = enemyMaterials.Reset();
        

        // The delay is uniform in [0, powerOnRandomTime); with the default of 2, an enemy may wait
        // up to about two seconds.
        if (powerOnRandomTime > 0)
        {
            float time = UnityEngine.Random.value * powerOnRandomTime;

            yield return new WaitForSeconds(time);
        }

        // On the first run _inicializate is still false here, so this call returns false without
        // evaluating any transition.
        bool change = StateChange();
        
        _enemyAnimation.SetIdle();
        _inicializate = true;
        // SetState only changes the index; IDLE's entry method is not called, and a table without
        // an IDLE entry only logs an error.
        SetState(IA_State.Type.IDLE);
        
    }

    

    /// <summary>
    /// Tries the current state's transitions in array order and takes the first whose Ask(this) is
    /// true, so with transitions [A false, B true] it moves to B's target. It then searches the
    /// table for that type; returns true only when the current index changed.
    /// </summary>
    protected bool StateChange()
    {
        if (!_inicializate)
            return false;

        int transitionFound = 0;
        bool found = false;

        // A state with no transitions never leaves through this method; only SetState or Reset can
        // move it.
        while (!found && transitionFound < IA_state[_currentStateId].transition.Length)
        {
            bool transitionMatches = IA_state[_currentStateId].transition[transitionFound].Ask(this);
            if (transitionMatches) { found = true; }
            else { transitionFound++; }
        }

        if (found)
        {
            IA_State.Type requestState = IA_state[_currentStateId].transition[transitionFound].newState;
            int idState = 0;
            bool stateFound = false;
            // When the requested type is missing from the table, an error is logged and the
            // current state stays as it was.
            while (!stateFound && idState < IA_state.Length)
            {
                if (IA_state[idState].state == requestState)
                    stateFound = true;
                else
                    idState++;
            }

            if (stateFound)
            {
                _currentStateId = idState;
                if (_showDebugState)
                {
                    debugState.text = stateIAtype.ToString();
                }
                else
                {
                    debugState.text = "";
                }
                return true;
            }
            else
            {
                Debug.LogError("stateFound:False #"+requestState+"#");
            }
        }
        return false;
    }

    public void LostAttackPosition()
    {
        attackPosition = null;
    }

    public IA_State.Type stateIAtype
    {
        get { return IA_state[_currentStateId].state; }
    }
    

    /// <summary>
    /// Two phases per frame: a transition check that runs the entry method of the state it enters,
    /// then the per-frame step of whatever state is current, so a new state's entry and first step
    /// happen in the same frame.
    /// </summary>
    void Update()
    {

        float deltaTime = Time.deltaTime;
        _currentTime += deltaTime;
        // No transitions are checked while an attack is approaching or playing; EndAttack later
        // forces CHASE with SetState.
        if (!_attacking && !_attacking_playing) {
            if ( StateChange())
            {
                switch (IA_state[_currentStateId].state)
                {
                    
                    //IA 
                    case IA_State.Type.IDLE:
                        IA_STATE_IDLE();
                        break;

                    case IA_State.Type.CHASE:
                        IA_STATE_CHASE();
                        break;

                    case IA_State.Type.COMBAT:
                        IA_STATE_COMBAT();
                        break;

                    case IA_State.Type.ALERT:
                        IA_STATE_ALERT();
                        break;

                    case IA_State.Type.GONEAR:
                        IA_STATE_GONEAR();
                        break;

                    case IA_State.Type.GOFAR:
                        IA_STATE_GOFAR();
                        break;

                    case IA_State.Type.NEAR:
                        IA_STATE_NEAR();
                        break;

                    case IA_State.Type.FEAR:
                        IA_STATE_FEAR();
                        break;

                    case IA_State.Type.AGRY:
                        IA_STATE_AGRY();
                        break;

                    case IA_State.Type.CAST:
                        IA_STATE_CAST();
                        break;

                    case IA_State.Type.GOHOME:
                        IA_STATE_GOHOME();
                        break;
                    case IA_State.Type.IDLE_COMBAT:
                        IA_STATE_IDLE_COMBAT();

                        break;
                    default: {
                            break;
                        }
                }
            }
        }
        // This runs even when the transition check was skipped, so the current state keeps moving
        // the enemy during attacks.
        switch (IA_state[_currentStateId].state)
        {
            //IA
            case IA_State.Type.IDLE:
                IA_STATE_IDLE_PERFRAME(deltaTime);
                break;
            case IA_State.Type.CHASE:
                IA_STATE_CHASE_PERFRAME(deltaTime);
                break;
            case IA_State.Type.COMBAT:

                IA_STATE_COMBAT_PERFRAME(deltaTime);
                break;
            case IA_State.Type.ALERT:
                IA_STATE_ALERT_PERFRAME(deltaTime);
                break;
            case IA_State.Type.GONEAR:
                IA_STATE_GONEAR_PERFRAME(deltaTime);
                break;

            case IA_State.Type.GOFAR:
                IA_STATE_GOFAR_PERFRAME(deltaTime);
                break;

            case IA_State.Type.NEAR:
                IA_STATE_NEAR_PERFRAME(deltaTime);
                break;

            case IA_State.Type.FEAR:
                IA_STATE_FEAR_PERFRAME(deltaTime);
                break;

            case IA_State.Type.AGRY:
                IA_STATE_AGRY_PERFRAME(deltaTime);
                break;

            case IA_State.Type.CAST:
                IA_STATE_CAST_PERFRAME(deltaTime);
                break;
            case IA_State.Type.GOHOME:
                IA_STATE_GOHOME_PERFRAME(deltaTime);
                break;
            case IA_State.Type.IDLE_COMBAT:
                IA_STATE_IDLE_COMBAT_PERFRAME(deltaTime);
                break;
            default: { break; }
        }

        

    }

    virtual protected void IA_STATE_IDLE_COMBAT()
    {
        
        _enemyAnimation.SetIdleCombat();
    }

    virtual protected void IA_STATE_IDLE_COMBAT_PERFRAME(float deltaTime)
    {
    }

    /// <summary>
    /// The first enemy to alert switches the game from MOVE to COMBAT; the other chase-type entry
    /// methods do the same. It then faces the player, plays the alert and blocks CHASE and COMBAT
    /// through _ready.
    /// </summary>
    virtual protected void IA_STATE_ALERT()
    {
        if (_gameManager.state == GameManager.State.MOVE)
        {
            _gameManager.state = GameManager.State.COMBAT;
        }
        _ready = false;
        myTransform.LookAt(_gameManager.playerTransform.position);
        
        _enemyAnimation.SetAlert();
        soundController.Play("alert");

    }
    /// <summary>
    /// Releases _ready early: the enemy may act once the alert animation has stopped or has passed
    /// half its length.
    /// </summary>
    virtual protected void IA_STATE_ALERT_PERFRAME(float deltaTime)
    {
        if (!_ready)
        {
            
            if (!_enemyAnimation.isPlaying(_enemyAnimation.ANIMATION_ALERT)) {
                _ready = true;
            }
            else {
               AnimationState alertAnimationState = _enemyAnimation.animation[ _enemyAnimation.ANIMATION_ALERT ];
               // Normalized progress; with a length of 2 s and a time of 1.1 s this is 0.55, which
               // passes the 0.5 test below.
               float alertProgress = alertAnimationState.time / alertAnimationState.length;
                
                if (alertProgress > 0.5f)
                {
                    _ready = true;
                }
            }
            
        }
    }

    virtual protected void IA_STATE_IDLE()
    {
        _enemyAnimation.SetIdleCombat();
    }

    //Miramos en cada frame por si tenemos que hacer algo. el traspaso de un estado a otro se mira en el update
    virtual protected void IA_STATE_IDLE_PERFRAME(float deltaTime)
    {
        // Falls only until a move reports a collision; _grounded is true only when the flags equal
        // exactly Below, so touching a wall at the same time keeps it false.
        if (!_grounded)
        {
            Vector3 downMotion = Vector3.zero;
            downMotion.y -= _gravity * Time.deltaTime;
            CollisionFlags collisionFlags = _controller.Move(downMotion * Time.deltaTime);
            _grounded = collisionFlags == CollisionFlags.Below;
        }
    }

    virtual protected void IA_STATE_CHASE()
    {
        if (_gameManager.state == GameManager.State.MOVE)
        {
            _gameManager.state = GameManager.State.COMBAT;
        }
        
    }
    /// <summary>
    /// Holds a slot from EnemyManager, walks horizontally toward that slot while facing the player,
    /// and tries a swap every chaseSwapAttackPosition_time seconds.
    /// </summary>
    virtual protected void IA_STATE_CHASE_PERFRAME(float deltaTime)
    {
        if (!_ready)
        {
            return;
        }
        
        if (attackPosition == null)
        {
            attackPosition = _enemyManager.GetAttackPosition(this);
        }
        else {
            // When the manager offers another slot, the old one is freed before the new one is
            // claimed through its own GetAttackPosition(this).
            if (_currentTime > chaseSwapAttackPosition_time)
            {
                _currentTime = 0;
                AttackPosition newAttackPosition = _enemyManager.SwapMyAttackPosition(this);
                if (newAttackPosition != null)
                {
                    attackPosition.FreeAttackPosition(this);
                    attackPosition = newAttackPosition.GetAttackPosition(this);
                }
            }
        }

        if ( attackPosition != null)
        {
            
            // The angle is taken against the direction from the player to this enemy, so values
            // near 180 mean the enemy already faces the player and turns slowly; smaller angles
            // snap.
            float angle = Vector3.Angle ( myTransform.TransformDirection (Vector3.forward), myTransform.position - _gameManager.playerTransform.position );
            Vector3 difPos = _gameManager.playerTransform.position - myTransform.position;

            if (angle > 150)
            {
                myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(difPos), Time.deltaTime / 4);
            }
            else {
                myTransform.rotation = Quaternion.LookRotation( difPos);
            }

            Vector3 target = _gameManager.playerTransform.position;
            // Flattening the target height keeps LookAt from tilting the body up or down.
            target.y = transform.position.y;
            myTransform.LookAt(target);

            Vector3 moveVector = Vector3.zero;
            // The direction is normalized before y is zeroed, so height difference lowers
            // horizontal speed: a direction of (0.6, 0.8, 0) leaves a horizontal length of 0.6.
            _moveDirection = (attackPosition.transform.position - myTransform.position).normalized;
            _moveDirection.y = 0;
            moveVector = _moveDirection * speed;
            moveVector.y = moveVector.y - (_gravity * Time.deltaTime);
            CollisionFlags collisionFlags = _controller.Move(moveVector * Time.deltaTime);
            _grounded = collisionFlags == CollisionFlags.Below;


        }
    }

    virtual protected void IA_STATE_COMBAT()
    {
        _enemyAnimation.SetIdleCombat();
    }

    /// <summary>
    /// Every frame applies gravity; only while _attacking does it also step toward the player and
    /// decide between a real attack and a timed-out one.
    /// </summary>
    virtual protected void IA_STATE_COMBAT_PERFRAME(float deltaTime)
    {
        if(!_ready)
        {
            return;
        }
        _moveDirection = Vector3.zero;
        if (_attacking)
        {
            _attacking_time += Time.deltaTime;
            float d = Vector3.Distance(_playerTransform.position, myTransform.position);

            // The timeout attack passes false, so ActionTime finds AttackImpact false and deals no
            // damage to the player.
            if (!_attacking_playing && _attacking_time>enemyMaxAttackTime)
            {
                //He perdido el turno
                //ATAQUE DE MENTIRA
                _attacking_current = AttackDo(false);
                _attacking_playing = true;
                Invoke("EndAttack",animation[_attacking_current.animation].length);
            }
            // Only this branch sets a direction; inside enemyDistanceAproach, _moveDirection stays
            // zero and only gravity moves the controller.
            if (d > enemyDistanceAproach )
            {
                //ME ACERCO
                _moveDirection = (_playerTransform.position - myTransform.position).normalized;
                _moveDirection.y = 0;

                Vector3 target = _gameManager.playerTransform.position;
                target.y = myTransform.position.y;
                myTransform.LookAt(target);
            }

            // The _attacking_playing test, set by the timeout branch above, keeps a second attack
            // from starting in the same frame.
            if (!_attacking_playing &&  d <enemyDistanceAttack){
                //voy hacia el atacar
                _attacking_current = AttackDo(true);
                _attacking_playing = true;
                Invoke("EndAttack",animation[_attacking_current.animation].length);
            }
        }
        Vector3 moveVector = Vector3.zero;
        moveVector = _moveDirection * speed;
        moveVector.y = moveVector.y - (_gravity * Time.deltaTime);
        CollisionFlags collisionFlags = _controller.Move(moveVector * Time.deltaTime);
        _grounded = collisionFlags == CollisionFlags.Below;
    }


    /// <summary>
    /// Runs through Invoke when the attack animation's length has elapsed; it clears all attack
    /// flags, reopening transition checks in Update, and forces CHASE without calling its entry
    /// method.
    /// </summary>
    protected void EndAttack()
    {
        _attacking = false;
        _attacking_time = 0;
        _attacking_playing = false;
        _attacking_current = null;
        SetState(IA_State.Type.CHASE);
      
    }

    /// <summary>
    /// Marks this enemy as the player's current attacker, asks EnemyAnimation for an attack and
    /// plays it. The impact argument only sets AttackImpact and picks the sound; the returned
    /// AnimationPlay supplies the animation length used for Invoke.
    /// </summary>
    virtual protected AnimationPlay AttackDo(bool impact)
    {
        

        _playerController.enemyAttacking = this;
       
        if (impact)
        {

            _enemyAnimation.AttackImpact = true;
            
            int attack;
            AnimationPlay ap;
            _enemyAnimation.GetAttack( out attack, out ap);

            _enemyAnimation.PlayAttack(ap);
            soundController.Play("attack");
            return ap;
        }
        else {
            _enemyAnimation.AttackImpact = false;
            
            
            int attack;
            AnimationPlay ap;
            _enemyAnimation.GetAttack(out attack, out ap);
            _enemyAnimation.PlayAttack(ap);
            soundController.Play("dontAttack");
            return ap;
        }
        
    }
    

    virtual protected void IA_STATE_GONEAR()
    {
        if (_gameManager.state == GameManager.State.MOVE)
        {
            _gameManager.state = GameManager.State.COMBAT;
        }
    }
    /// <summary>
    /// Walks straight at the player, on the same gravity and CharacterController path as CHASE but
    /// without attack positions.
    /// </summary>
    virtual protected void IA_STATE_GONEAR_PERFRAME(float deltaTime)
    {
        Vector3 target = _gameManager.playerTransform.position;
        _moveDirection = (target - myTransform.position).normalized;
        target.y = transform.position.y;
        myTransform.LookAt(target);

        Vector3 moveVector = Vector3.zero;
        _moveDirection.y = 0;
        moveVector = _moveDirection * speed;
        moveVector.y = moveVector.y - (_gravity * Time.deltaTime);
        CollisionFlags collisionFlags = _controller.Move(moveVector * Time.deltaTime);
        _grounded = collisionFlags == CollisionFlags.Below;


        bool movingSides = ((int)collisionFlags & (int)CollisionFlags.Sides) == (int)CollisionFlags.Sides;
    }


    virtual protected void IA_STATE_GOHOME()
    {

    }
    /// <summary>
    /// Walks back to the position captured in Awake while turning toward the player by the same
    /// angle rule as CHASE.
    /// </summary>
    virtual protected void IA_STATE_GOHOME_PERFRAME(float deltaTime)
    {
       
        float d = Vector3.Distance(myTransform.position, homePosition);

        float angle = Vector3.Angle(myTransform.TransformDirection(Vector3.forward), myTransform.position - _gameManager.playerTransform.position);
            Vector3 difPos = _gameManager.playerTransform.position - myTransform.position;

        if (angle > 150)
        {
            myTransform.rotation = Quaternion.Lerp(myTransform.rotation, Quaternion.LookRotation(difPos), Time.deltaTime / 4);
        }
        else {
            myTransform.rotation = Quaternion.LookRotation(difPos);
        }

        //ME ACERCO
        Vector3 moveVector = Vector3.zero;
        _moveDirection = (homePosition - myTransform.position).normalized;
        _moveDirection.y = 0;
        moveVector = _moveDirection * speed;
        moveVector.y = moveVector.y - (_gravity * Time.deltaTime);
        CollisionFlags collisionFlags = _controller.Move(moveVector * Time.deltaTime);
        _grounded = collisionFlags == CollisionFlags.Below;

    }



    virtual protected void IA_STATE_NEAR()
    {
        _enemyAnimation.SetIdleCombat();
    }

    /// <summary>
    /// LookAt uses the player's full position here, so a height difference tilts the enemy.
    /// </summary>
    virtual protected void IA_STATE_NEAR_PERFRAME(float deltaTime)
    {
        Vector3 target = _gameManager.playerTransform.position;
        myTransform.LookAt(target);
    }

    /// <summary>
    /// The base versions of FEAR, AGRY and CAST only log an error, so a table using those states
    /// relies on a subclass override.
    /// </summary>
    virtual protected void IA_STATE_FEAR()
    {
        Debug.LogError("!!! METODO SOBREESCRIBIBLE");
    }

    virtual protected void IA_STATE_FEAR_PERFRAME(float deltaTime)
    {
        Debug.LogError("!!! METODO SOBREESCRIBIBLE");
    }


    virtual protected void IA_STATE_GOFAR()
    {

        if (_gameManager.state == GameManager.State.MOVE)
        {
            _gameManager.state = GameManager.State.COMBAT;
        }

    }
    /// <summary>
    /// Mirror of GONEAR: the direction points away from the player while the enemy keeps facing
    /// them.
    /// </summary>
    virtual protected void IA_STATE_GOFAR_PERFRAME(float deltaTime)
    {
        Vector3 target = _gameManager.playerTransform.position;

        _moveDirection = (myTransform.position - target).normalized;
        target.y = transform.position.y;
        myTransform.LookAt(target);

        Vector3 moveVector = Vector3.zero;
        _moveDirection.y = 0;
        moveVector = _moveDirection * speed;
        moveVector.y = moveVector.y - (_gravity * Time.deltaTime);
        CollisionFlags collisionFlags = _controller.Move(moveVector * Time.deltaTime);
        _grounded = collisionFlags == CollisionFlags.Below;


        bool movingSides = ((int)collisionFlags & (int)CollisionFlags.Sides) == (int)CollisionFlags.Sides;
    }



    virtual protected void IA_STATE_AGRY()
    {
        Debug.LogError("!!! METODO SOBREESCRIBIBLE");
    }

    virtual protected void IA_STATE_AGRY_PERFRAME(float deltaTime)
    {
        Debug.LogError("!!! METODO SOBREESCRIBIBLE");
    }

    virtual protected void IA_STATE_CAST()
    {
        Debug.LogError("!!! METODO SOBREESCRIBIBLE");
    }
    virtual protected void IA_STATE_CAST_PERFRAME(float deltaTime)
    {
        Debug.LogError("!!! METODO SOBREESCRIBIBLE");
    }


    /// <summary>
    /// Same first-match search as StateChange, but forced: it skips transitions and _inicializate
    /// and never calls the entry method of the new state.
    /// </summary>
    public void SetState(IA_State.Type IA_newState)
    {
        int intNewState = 0;
        bool found = false;
        while (!found && intNewState < IA_state.Length)
        {
            if (IA_state[intNewState].state == IA_newState)
                found = true;
            else
                intNewState++;
        }

        if (found)
        {
            _currentStateId = intNewState;
            if (_showDebugState)
            {
                debugState.text = stateIAtype.ToString();
            }
            else
            {
                debugState.text = "";
            }
        }
        else
        {
            Debug.LogError("stateFound:False #"+IA_newState+"#");
        }
    }



    //NOTE : INTERFAZ TARGET
    public void Attack()
    {
        
        // Called through Target; it forces COMBAT without running IA_STATE_COMBAT and records the
        // real time of the request for timeLastAttack.
        if (IA_state[_currentStateId].state != IA_State.Type.COMBAT)
        {
            SetState(IA_State.Type.COMBAT);
        }
        _timeLastAttack = Time.realtimeSinceStartup;
        float d = Vector3.Distance(_playerTransform.position, myTransform.position);
        // Out of range, the enemy only arms an approach that COMBAT's per-frame step completes; a
        // repeat call while already approaching returns without restarting the timer.
        if ( d > enemyDistanceAttack)
        {
            if (_attacking)
            {
                return;
            }
            
            _attacking_time = 0;
           
            _attacking = true;
            _attacking_playing = false;

        }
        else {

            soundController.Play("attack");
            //ME, LLEGA A DONDE PUEDO
            _attacking_current = AttackDo(true);
            _attacking_playing = true;
            _attacking = false;
            
            // EndAttack is scheduled for the animation's length, which is when Update may check
            // transitions again.
            Invoke("EndAttack",animation[_attacking_current.animation].length);
        }
        



    }

    /// <summary>
    /// Only stores the hit; nothing changes until Impact, which uses these values, so PreImpact
    /// must come first.
    /// </summary>
    override public void PreImpact(int damage, AnimationPlay ap, float angle)
    {
        _preImpact_Damage = damage;
        _preImpact_ap = ap;
        _preImpact_angle = angle;
    }

    override public void Impact()
    {

        // Hits on an enemy that is already dead are ignored, so Die runs at most once per life.
        if (life <= 0)
        {
            return;
        }
        
        if (_preImpact_Final) { _preImpact_Final = false; return; }

        
        life -= _preImpact_Damage;
        // With life 3 and damage 1, life becomes 2 and a hit reaction plays; damage of 3 or more
        // reaches zero and leads to Die.
        if (life > 0)
        {
            int newAnimationState = _enemyAnimation.SetImpact(_preImpact_ap.actionDirection);
            _enemyAnimation.ShowBlood(_preImpact_ap.actionDirection);

            if (sufixAnimation)
            {
                // Enemies set up with sufixAnimation play a sound name with EnemyAnimation's
                // suffix appended.
                soundController.Play("impact"+_enemyAnimation.SUFIXANIMATION);
            }
            else 
            { 
                soundController.Play("impact");
            }
        }
        else
        {
            string animationName;
            float delay;
            // The delay returned here is not passed on; Die receives only the animation name and
            // the hit direction.
            _enemyAnimation.GetDead(_preImpact_ap, out animationName, out delay);
            
            Die( animationName, _preImpact_ap.actionDirection);

        }

    }



    /// <summary>
    /// Shakes the camera, zeroes life, notifies listeners, releases the attack slot and the
    /// manager, then spawns a corpse that plays the death animation.
    /// </summary>
    protected void Die( string animationName, AnimationPlay.ActionDirection actionDirection)
    {

        _cameraController.DoTurbulence(AnimationPlay.ActionDirection.CENTER, turb_duration, turb_power, turb_rot);

        life = 0;
        dispatchEvent(EVENT_DIE);
        // Unity's object-to-bool test, false for null or destroyed slots.
        if (attackPosition)
        {
            attackPosition.FreeAttackPosition(this);
        }


        _enemyManager.EnemyDie(this);



        // The corpse takes over the death animation at this enemy's pose, which lets the live
        // object be destroyed or hidden right away.
        Transform deadEnemy = Instantiate(deadPrefab, myTransform.position, myTransform.rotation) as Transform;
         EnemyDead deadEnemyComponent = deadEnemy.GetComponent(typeof(EnemyDead)) as EnemyDead;
        deadEnemyComponent.Die(animationName, actionDirection);

        
        // Spawned enemies are handed to their spawn and destroyed; placed ones are only
        // deactivated so Reset can bring them back.
        if (_enemySpawn != null)
        {

            _enemySpawn.Kill(this);
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActiveRecursively(false);
        }


    }


    public bool attackTurn
    {
        get{
            return _attackTurn;
        }
        set {
            _attackTurn=value;
        }
    }

    public IA_State.Type state
    {
        get { return IA_state[_currentStateId].state; }
    }

    public float timeLastAttack {
        get { return _timeLastAttack; }
    }

    


    /// <summary>
    /// A spawned enemy survives only the first Reset, the one from Start; any later one removes it
    /// from the checkpoint and destroys it. Otherwise a total reset, or any reset of a dead enemy,
    /// restores the Awake snapshot.
    /// </summary>
    public override void Reset(bool total)
    {
        _preImpact_Final = false;
        if (spawn && ! firstSpawn)
        {
            _checkPoint.RemoveSpawnEnemie(this);
            Destroy(gameObject);
        }
        else
        {


            firstSpawn = false;
            // A partial reset of a living enemy changes nothing beyond clearing _preImpact_Final
            // and firstSpawn.
            if (total || life <= 0)
            { 
                _chase_endPosition = Vector3.zero;
                gameObject.SetActiveRecursively(true);
                life = _startLife;
                myTransform.position = _startPosition;
                myTransform.rotation = _startRotation;
                _attackTurn = false;
                _attacking = false;
                _enemyAnimation.Reset();
                // Index 0, the first table entry, is the starting state; it is not looked up by
                // type.
                _currentStateId = 0;
                skinedMeshRenderer.active = true;

                // Spawned enemies skip PowerOn's delay and IDLE switch: transitions are enabled at
                // once from state 0.
                if (!spawn)
                {
                    StartCoroutine(PowerOn());
                }
                else {
                    _inicializate = true;
                    attackPosition = null;
                    skinedMeshRenderer.sharedMaterial = enemyMaterials.Reset();
                }

            }
        }
    }

	//NOTE : el ataque se efectua cuando salta en la animacion
    /// <summary>
    /// //ae.floatParameter tiene el tipo de la animacion de ataque. en el impacto del personaje, se mira esta animacion para el efecto de desplazamiento
    /// </summary>
    virtual public void ActionTime(AnimationEvent ae)
    {
        // Called from an animation event; the float parameter is rounded to an index into
        // animationsAttack, so 0.6 and 1.0 both select attack 1.
        int attackIndex = Mathf.RoundToInt( ae.floatParameter ) ;

        
        // A guarding player takes DamageNO, and the enemy plays a hit reaction from the right as
        // if its blow was blocked.
        if (_playerController.protect)
        {
            _playerController.DamageNO(_enemyAnimation.animationsAttack[attackIndex]);

            _enemyAnimation.SetImpact( AnimationPlay.ActionDirection.RIGHT);
            soundController.Play("attackProtect");
        }
        else if ( _enemyAnimation.AttackImpact)
        {
            // Damage lands only for attacks started with AttackDo(true); timed-out attacks leave
            // AttackImpact false and pass through harmlessly.
            _playerController.Damage(_enemyAnimation.animationsAttack[attackIndex]);
        }

        // Restored after each event, so the default for the next strike is a damaging one.
        _enemyAnimation.AttackImpact =true;
    }

    public int id { get { return _id; } }

    public void SetEnvironment(EnvironmentMaterials.Environment newEnvironment)
    {
        skinedMeshRenderer.sharedMaterial = enemyMaterials.SetEnvironment(newEnvironment);
    }

    public void NextMaterial(AnimationPlay.ActionDirection dir )
    {
        skinedMeshRenderer.sharedMaterial = enemyMaterials.GetNextMaterial(dir);
    }

    /// <summary>
    /// Lets other code end the ALERT wait before the animation reaches its halfway point.
    /// </summary>
    public void Ready() {
        _ready = true;
    }

    public bool ready {
        get { return _ready; }
    }


    

    public Vector3 moveDirection
    {
        get { return _moveDirection; }
    }

    public bool attacking {
        get { return _attacking; }
    }

    public bool showDebugState
    {

        get
        {
            return _showDebugState;

        }
        // Rewrites the label immediately, so IA_state must be non-empty whenever this is set to
        // true.
        set
        {
            _showDebugState = value;
            if (!_showDebugState)
            {
                debugState.text = "";
            }
            else
            {
                debugState.text = stateIAtype.ToString();
            }
        }
    }

    /// <summary>
    /// Base enemies report that they cannot cast.
    /// </summary>
    virtual public bool CanCast()
    {
        return false;
    }


    public Vector3 homePosition { get { return _homePosition; } }

    public IEnemySpawn enemySpawn { get { return _enemySpawn; } }

    #region IEventDispatcher
    /// <summary>
    /// These forward to the dispatcher created in Awake, so listeners can be added or events
    /// dispatched only after Awake has run.
    /// </summary>
    public void AddEventListener(string eventType, ProcessHandler processHandler)
	{
		_eventDispatcher.AddEventListener(eventType, processHandler);
	}
	
	public void RemoveEventListener(string eventType, ProcessHandler processHandler)
	{
		_eventDispatcher.RemoveEventListener(eventType, processHandler);
	}
	
	public void dispatchEvent(string eventType)
	{
		_eventDispatcher.dispatchEvent(eventType);
	}
    #endregion

}
