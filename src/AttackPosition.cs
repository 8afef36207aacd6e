/*
 * Marks one slot around a target that an enemy can claim; the slot's state follows a count of
 * non-enemy colliders inside its trigger sphere. Start makes the sphere a centered trigger and
 * calls Reset, and each trigger enter or exit changes the count before TestCollidersTrigger
 * recomputes the state. The slot is ON when empty, OFF while occupied or forced off, and ASSIGNED
 * once GetAttackPosition hands it to an enemy. If the slot becomes occupied while assigned, the
 * enemy gets LostAttackPosition and is released, and FreeAttackPosition returns the slot to ON.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class AttackPosition : MonoBehaviour {
	
	public bool 			forceOFF;
	
	public Transform 		myTransform;

	public enum Direction{NULL,N,NE,E,SE,S,SO,O,NO}
	
	public Direction		direction	=	Direction.NULL;
	
	public enum State{ON, OFF, ASSIGNED}

	/// <summary>
	/// Element type.
	/// </summary>
	public enum Type{FIRST, SECOND}
	
	/// <summary>
	/// Element type.
	/// </summary>
	public Type type = Type.FIRST;
	
	public int id;

	private EnemyManager	_enemyManager;
	private EnemyController _enemy;
	private State			_state;
	
	// Use this for initialization
	protected void Start () {
	
		_enemyManager = EnemyManager.GetInstance();
		
		myTransform = this.transform;
		
		sphereCollider = GetComponent(typeof(SphereCollider)) as SphereCollider;
		
		// Every instance takes the shared static radius of 0.5.
		_radius = sphereColliderRadius;
		
		sphereCollider.radius = _radius;
		sphereCollider.center = Vector3.zero;
		sphereCollider.isTrigger = true;
		
		_collidersTrigger = 0;
		
		Reset();
	}
	
	public void Reset() 
	{
		_state = State.OFF;
		TestCollidersTrigger();
		
	}
	
	public Vector3 myPosition 
	{
		get	{	return myTransform.position; }
	}
	
	protected void OnDrawGizmos() 
	{
		// cambiamos color
        switch (state)
        {
		case State.ON:
            Gizmos.color = Color.green; break;
        case State.OFF:
            Gizmos.color = Color.red; break;
        case State.ASSIGNED:
        	Gizmos.color = Color.yellow; break;
			
		}
			
		Gizmos.DrawWireSphere(transform.position, 0.5f);
	}
	
	
	public State state 
	{
		get	{	return _state; }
	}

	public void FreeAttackPosition(EnemyController enemy)
	{
		// A mismatch is only logged, and the slot is freed either way.
		if (_enemy != null && enemy.id != _enemy.id)
		{
			Debug.LogError("FreeAtacckposition no coinciden id");
		}
		
		if (_state != State.ASSIGNED)
		{
			Debug.LogError("FreeAtacckposition liverar algo no asignado");
		}
		
		_enemy = null;
		_state = State.ON;
	}
	
	/// <summary>
	/// Claims without checking state and replaces any enemy already held.
	/// </summary>
	public AttackPosition GetAttackPosition(EnemyController enemy)
	{		
		_enemy = enemy;
		_state = State.ASSIGNED;
		return this;
	}

		
	protected  void OnTriggerEnter(Collider other)
	{
		if (other.tag == "TargetIgnore" || other.tag == "Enemy")
        {
			return;
		}
			
		_collidersTrigger ++;
		TestCollidersTrigger();

	}
	
	protected void OnTriggerExit(Collider other)
	{		
		
		if (other.tag == "TargetIgnore" || other.tag == "Enemy")
        {
			return;
		}
		
		_collidersTrigger--;	
		TestCollidersTrigger();
			
	}

	private void TestCollidersTrigger()
	{
		// forzado a off--> siempre estará off
		if(this.forceOFF)
		{
			_state = State.OFF;
			return;
		}
		
		
		// Only an OFF slot turns ON here, so an ASSIGNED slot stays assigned when the count drops
		// to zero, and a negative count is clamped back to 0.
		if (_collidersTrigger <= 0 && state == State.OFF)
		{
			// todos los colliders han salido del trigger
			_collidersTrigger = 0; // protección
			
			// y ningún estaba sobre él
			_state = State.ON;
			
		}	
		else if (_collidersTrigger > 0)
		{
			// alguien está en su trigger

			State prevState  =  _state;
			
			_state = State.OFF;
			
			// The enemy is notified and then cleared, so the slot ends OFF with no owner.
			if (prevState == State.ASSIGNED)
			{
				_enemy.LostAttackPosition();
				_enemy = null;
			}
			
		}
	}


	private static float 		sphereColliderRadius = 0.5f;
	
	private SphereCollider		sphereCollider;
	private int 				_collidersTrigger;
	private float				_radius;
	
}
