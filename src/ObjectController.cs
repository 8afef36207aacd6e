/*
 * Turns a breakable prop into a target that breaks on a hit. PreImpact stores the hit's damage,
 * direction and angle, and Impact then picks a side, swaps the intact model for the broken pieces
 * on that side, shakes the camera and dispatches EVENT_BROKEN to listeners. A potion prop also
 * shows its potion and credits it to the player after 1.5 s. Reset(true) restores the intact
 * model.
 */
using UnityEngine;

public class ObjectController : Target, IEventDispatcher 
{
	public enum State
	{
		ON,
		OFF
	}
	
	public bool potion;
	
	public ObjectController.State state;
	
	private GameManager _gameManager;
	
	private EnemyManager _enemyManager;
	
	private EventDispatcher _eventDispatcher;

	private CameraController _cameraController;
	
	public SoundController soundController;
		
    public static string EVENT_BROKEN = "broken";
	
	private bool _broken = false;

	public Transform objTransform;
	public Transform objTransform_roto_derecha;
	public Transform objTransform_roto_izquierda;
	
	public Transform particle_position;
	public Transform prefab_particle;
	
    private int _id;
	
	
	public Transform potionTransform;
	
	/// <summary>
	/// When set on an unbroken object, the next Impact only clears it and leaves the object intact.
	/// </summary>
	protected bool _preImpact_Final = false;
	protected int _preImpact_Damage; 
	protected AnimationPlay _preImpact_ap;
	protected float _preImpact_angle;
	
    private void Awake()
    {
        // Created in Awake, which Unity runs before any Start, so other scripts can register
        // listeners from their own Start.
        _eventDispatcher = new EventDispatcher(this);
    }

    private void Start () 
	{
		myTransform = transform;
		
		_enemyManager = EnemyManager.GetInstance();
		_gameManager = GameManager.GetInstance();
		_cameraController = _gameManager.cameraController;
		
		_id = gameObject.GetInstanceID();
		
		if(soundController ==  null)
		{
			soundController = transform.GetComponent(typeof(SoundController)) as SoundController;
		}
		
		// Fallback lookup by object name, used only when the GameManager singleton is not yet
		// available.
		if(_gameManager == null)
		{
			GameObject _gameManager_GO = GameObject.Find("GameManager");
				
			if(_gameManager_GO == null)
			{
				Debug.LogError("no hay GO GameManager");
			}
				
			_gameManager = _gameManager_GO.GetComponent(typeof(GameManager)) as GameManager;
		}

        // Start calls a full reset, so every prop begins intact with its broken pieces hidden.
        Reset(true);
    }
	
	public override void PreImpact(int damage, AnimationPlay ap, float angle)
	{
		_preImpact_Damage = damage;
		_preImpact_ap = ap;
		_preImpact_angle = angle;
	}
	
	
    public override void Impact()
	{
		if(_preImpact_Final && !_broken)
		{
			_preImpact_Final = false;
			return;
		}
		
		_broken = true;
		
		soundController.Play("broken");
		
		AnimationPlay.ActionDirection direction = _preImpact_ap.actionDirection;
		
		// Side selection: with no direction, or a side-on angle between 40 and 145 degrees, the
		// sign of the angle decides (-90 gives LEFT). Past 145 the hit comes from behind and the
		// swing direction is mirrored, so LEFT at 160 becomes RIGHT.
		float angle = Mathf.Abs(_preImpact_angle);
		
		if(direction == AnimationPlay.ActionDirection.NONE || (angle > 40 && angle <145))
		{
			if(_preImpact_angle < 0)
			{
				direction = AnimationPlay.ActionDirection.LEFT;
			}else{
				direction = AnimationPlay.ActionDirection.RIGHT;
			}
			
		}else if(angle > 130)
		{
			if(direction == AnimationPlay.ActionDirection.LEFT)
			{
				direction = AnimationPlay.ActionDirection.RIGHT;
			}else{
				direction = AnimationPlay.ActionDirection.LEFT;
			}
		}
	
		// Making the collider a trigger lets things pass through the remains.
		collider.isTrigger = true;
		
		if(direction == AnimationPlay.ActionDirection.RIGHT)
		{
			BrokenRight();
		}else{
			BrokenLeft();
		}
		
		if(potion)
		{
			potionTransform.gameObject.SetActiveRecursively(true);
			potionTransform.animation.Play();
			// Called by name after 1.5 s, which leaves time for the potion animation before it is
			// hidden and credited.
			Invoke("doPotion", 1.5f);

		}
	}
	
	public void doPotion(){
		potionTransform.gameObject.SetActiveRecursively(false);
		_gameManager.playerController.PotionADD();
	}
		
	public void BrokenRight()
	{
		
		Instantiate(prefab_particle, particle_position.position, Quaternion.identity);

		objTransform_roto_derecha.gameObject.SetActiveRecursively(true);
		objTransform_roto_derecha.animation.Play();
		
		objTransform.gameObject.SetActiveRecursively(false);
		
		_cameraController.DoTurbulence(AnimationPlay.ActionDirection.RIGHT, turb_duration, turb_power, turb_rot);

		dispatchEvent(EVENT_BROKEN);

	}
	
	public void BrokenLeft()
	{
		Instantiate(prefab_particle, particle_position.position, Quaternion.identity);
		
		objTransform_roto_izquierda.gameObject.SetActiveRecursively(true);
		objTransform_roto_izquierda.animation.Play();
		
		objTransform.gameObject.SetActiveRecursively(false);
		
		_cameraController.DoTurbulence(AnimationPlay.ActionDirection.LEFT, turb_duration, turb_power, turb_rot);
		
		dispatchEvent(EVENT_BROKEN);
	}
	
	public override void Reset(bool total)
	{
		// A partial reset leaves a broken object broken.
		if(total)
		{
			if(potion)
			{
				potionTransform.gameObject.SetActiveRecursively(false);
			}
	    	objTransform.gameObject.SetActiveRecursively(true);
			objTransform_roto_derecha.gameObject.SetActiveRecursively(false);
			objTransform_roto_izquierda.gameObject.SetActiveRecursively(false);
			_broken = false;
		}		
	}
	
	public bool broken
	{
		get{return _broken;}		
	}
	
	public int id
	{
		get { return _id;}	
	}
	
	
    #region IEventDispatcher implementation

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
