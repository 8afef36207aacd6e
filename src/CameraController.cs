/*
 * A third-person orbit camera. Each LateUpdate applies any hit shake to a child transform and then
 * picks one mode: an automatic turn toward a direction, player-driven orbiting in MOVE or COMBAT,
 * or a scripted glide or transform-follow in CUTSCENE. Yaw _x and pitch _y, together with
 * _targetOffSet, are turned into a pose by UpdatePositions, which pulls the camera closer when
 * level geometry blocks the view from the player's head. The offset and rise presets blend between
 * move, combat and protect values in CalcularSegunStatusPlayer, and the state is refreshed through
 * a GameManager event.
 */
using IxtaRen;
using UnityEngine;

public class CameraController : MonoBehaviour
{
	private GameManager _gameManager;

	private LayerMask _levelCollider;

	public bool fog;

	public float distanceOffset;

	public float lineOffset;

	public float distanceOffPlayer;

	public Transform cam;

	public Transform cameraPlayerTransform;

	public Transform cameraTurbulenceTransform;

	public float protectSpeed;

	public Vector3 moveOffSet;

	public float moveMaxY;

	public float combatMaxY;

	public Vector3 combatkOffSet;

	public float protectMaxY;

	public Vector3 protectOffSet;

	public float smoothCamera;

	public float ySpeed;

	public float xSpeed;

	public float yMinLimit;

	public float yMaxLimit;

	public float autoTarget_maxSpeed;

	public float autoTarget_minSpeed;

	public float autoTarger_timeIn;

	/// <summary>
	/// Yaw in degrees, wrapped back into 0–360 after every change in LateUpdate.
	/// </summary>
	public float _x;

	/// <summary>
	/// Pitch in degrees, clamped to yMinLimit..yMaxLimit in UpdatePositions.
	/// </summary>
	public float _y;

	private Transform _playerTransform;

	private PlayerController _playerController;

	private GameManager.State _state;

	/// <summary>
	/// The last settled state; while it differs from _state, a transition blend is running.
	/// </summary>
	private GameManager.State _oldState;

	private Vector3 _originalPosition;

	private Quaternion _originalRotation;

	/// <summary>
	/// A point 5 units behind the player along the view line, used as the end of the wall linecasts
	/// on the next call.
	/// </summary>
	private Vector3 _camPosPosition;

	private Vector3 _trueCamPosition;

	private Quaternion _rotation;

	private Vector3 _travelling_position;

	private Quaternion _travelling_rotation;

	private float _traveling_time;

	private bool _travelling;

	private bool _cutFollow;

	private string _cutFollow_type;

	private Transform _cutFollow_transform;

	/// <summary>
	/// How far the camera rises for each unit it is pulled in by a wall.
	/// </summary>
	private float _nearMaxY;

	private Vector3 _targetOffSet;

	private bool _moveTo;

	private Vector3 _moveTo_position;

	private float _moveTo_time_move;

	private float _moveTo_time_rotation;

	private float _moveTo_currentTime;

	private Quaternion _moveTo_rotation;

	private Vector3 _moveTo_originalPosition;

	private Quaternion _moveTo_originalRotation;

	private float _bounce_duration;

	private float _bounce_power;

	private float _bounce_rot;

	private bool _bounce_do_turbulence;

	public AnimationPlay.ActionDirection _bounce_turbulence;

	private float _bounce;

	private float _bounce_currentTime;

	private bool _autoTarget;

	private float _autoTarget_x;

	private int _autoTarget_dir;

	private float _autoTarget_speed;

	private float _autoTarget_time;

	private Vector3 _autoTarget_direction;

	private float _autoTarget_maxSpeed;

	private float _autoTarget_timeIn;

	private float _targetOffset_time;

	public Vector3 forwardRelative
	{
		get
		{
			Vector3 forward = this.cameraPlayerTransform.TransformDirection(Vector3.forward);
			forward.y = 0f;
			forward = forward.normalized;
			return forward;
		}
	}

	/// <summary>
	/// Rotating the flat forward 90° clockwise about Y gives the right vector, e.g. forward (0,0,1)
	/// gives right (1,0,0).
	/// </summary>
	public Vector3 rightRelative
	{
		get
		{
			Vector3 forward = this.forwardRelative;
			return new Vector3(forward.z, 0f, -forward.x);
		}
	}

	public bool cutFollow
	{
		get
		{
			return this._cutFollow;
		}
		// Turning follow on resets yaw to the player's heading and pitch to 10, so orbiting
		// resumes behind the player afterwards.
		set
		{
			this._cutFollow = value;
			if (this._cutFollow)
			{
				this._x = this._playerTransform.eulerAngles.y;
				this._y = 10f;
			}
		}
	}

	public string cutFollow_type
	{
		get
		{
			return this._cutFollow_type;
		}
		set
		{
			this._cutFollow_type = value;
		}
	}

	public void CamAnim()
	{
		this._cutFollow = false;
	}

	/// <summary>
	/// Returns false while a follow is already active, so the first caller keeps control until
	/// CamAnim() clears it.
	/// </summary>
	public bool CamAnim(Transform cutTransform)
	{
		if (this._cutFollow)
		{
			return false;
		}
		this._cutFollow = true;
		this._cutFollow_transform = cutTransform;
		return true;
	}

	/// <summary>
	/// Restarts the shake from time zero; duration is seconds per pass, power scales the vertical
	/// offset and rot scales the roll.
	/// </summary>
	public void DoTurbulence(AnimationPlay.ActionDirection direction, float duration, float power, float rot)
	{
		this._bounce_currentTime = 0f;
		this._bounce_turbulence = direction;
		this._bounce_duration = duration;
		this._bounce_power = power;
		this._bounce_rot = rot;
		this._bounce_do_turbulence = true;
	}

	private void Start()
	{
		this._autoTarget = false;
		this._bounce = 1f;
		this._bounce_currentTime = 0f;
		this._travelling = false;
		this._gameManager = GameManager.GetInstance();
		this._state = this._gameManager.state;
		this._oldState = GameManager.State.COMBAT;
		this._playerTransform = this._gameManager.playerTransform;
		this._playerController = this._gameManager.playerController;
		this._levelCollider = this._gameManager.levelCollision;
		this._gameManager.AddEventListener(GameManager.EVENT_STATE, new ProcessHandler(this.stateChangeListener));
	}

	/// <summary>
	/// Any state change cancels a running travel blend. Entering CUTSCENE stores it in _oldState,
	/// so leaving the cutscene later starts the glide back in LateUpdate.
	/// </summary>
	private void stateChangeListener(Event e)
	{
		this._travelling = false;
		this._state = this._gameManager.state;
		if (this._state == GameManager.State.CUTSCENE)
		{
			this._oldState = this._state;
		}
	}

	/// <summary>
	/// Snaps to the checkpoint, clears shake and modes, and takes _y and _x from the checkpoint's
	/// pitch and yaw so the next orbit frame starts there.
	/// </summary>
	public void Reset(Transform cameraCheckpointTransform)
	{
		this.cameraPlayerTransform.position = cameraCheckpointTransform.position;
		this.cameraPlayerTransform.rotation = cameraCheckpointTransform.rotation;
		this.cameraTurbulenceTransform.localPosition = Vector3.zero;
		this.cameraTurbulenceTransform.localRotation = Quaternion.identity;
		this._autoTarget = false;
		this._cutFollow = false;
		this._moveTo = false;
		this._y = this.cameraPlayerTransform.rotation.eulerAngles.x;
		if (this._y > 180f)
		{
			this._y -= 360f;
		}
		this._x = this.cameraPlayerTransform.rotation.eulerAngles.y;
	}

	/// <summary>
	/// Casts lines from the head point to points lineOffset left and right of _camPosPosition. It
	/// ignores hits on "cameraPosition" and hits no closer than _targetOffSet.z. It returns the
	/// nearer valid hit minus distanceOffset, e.g. hits at 2.5 and 3 with an offset of 0.3 give
	/// 2.2. With no valid hit it returns 0, which the caller reads as a clear view; a valid hit
	/// no farther than distanceOffset gives the smallest positive distance, at the head point.
	/// </summary>
	private float GetHitDistance(Vector3 playerPosition)
	{
		float result = 0f;
		Vector3 rightEnd = this._camPosPosition + this.rightRelative * this.lineOffset;
		Vector3 leftEnd = this._camPosPosition - this.rightRelative * this.lineOffset;
		RaycastHit rightHit;
		bool rightBlocked = Physics.Linecast(playerPosition, rightEnd, out rightHit, this._levelCollider.value) && rightHit.collider.name != "cameraPosition" && rightHit.distance < this._targetOffSet.z;
		RaycastHit leftHit;
		bool leftBlocked = Physics.Linecast(playerPosition, leftEnd, out leftHit, this._levelCollider.value) && leftHit.collider.name != "cameraPosition" && leftHit.distance < this._targetOffSet.z;
		if (rightBlocked && leftBlocked)
		{
			if (rightHit.distance < leftHit.distance)
			{
				result = rightHit.distance - this.distanceOffset;
			}
			else
			{
				result = leftHit.distance - this.distanceOffset;
			}
		}
		else if (rightBlocked)
		{
			result = rightHit.distance - this.distanceOffset;
		}
		else if (leftBlocked)
		{
			result = leftHit.distance - this.distanceOffset;
		}
		if ((rightBlocked || leftBlocked) && result <= 0f)
		{
			result = Mathf.Epsilon;
		}
		return result;
	}

	/// <summary>
	/// The direction comes from the full, unobstructed distance, while the placement uses the
	/// possibly shortened distance, so a wall shortens the camera's reach without turning it.
	/// </summary>
	private void UpdatePositions(Vector3 playerPosition)
	{
		Vector3 offset = this._targetOffSet;
		Vector3 headPoint = playerPosition;
		// A head point 1.9 above the player's position is where the wall check starts.
		headPoint.y += 1.9f;
		playerPosition.y += offset.y;
		// _camPosPosition still holds the previous call's value here, so the wall test trails by
		// one update.
		float hitDistance = this.GetHitDistance(headPoint);
		Vector3 fullOffset = new Vector3(0f, 0f, -offset.z);
		if (hitDistance != 0f)
		{
			float pulledIn = offset.z - hitDistance;
			// Example: a z of 4 pulled in to 2.5 with _nearMaxY 0.5 raises the camera by 0.75.
			playerPosition.y += this._nearMaxY * pulledIn;
			offset.z = hitDistance;
		}
		Vector3 reachOffset = new Vector3(0f, 0f, -offset.z);
		this._y = this.ClampAngle(this._y, this.yMinLimit, this.yMaxLimit);
		this._rotation = Quaternion.Euler(this._y, this._x, 0f);
		// The x offset shifts the orbit point sideways along the camera's right.
		Vector3 sideShift = this.rightRelative * offset.x;
		Vector3 orbitPosition = this._rotation * fullOffset + this._playerTransform.position + sideShift;
		Vector3 viewDirection = (this._playerTransform.position - orbitPosition).normalized;
		this._camPosPosition = this._playerTransform.position - viewDirection * 5f;
		// reachOffset.z is the negated distance, so this steps back from the raised player point,
		// away from the player along the view line.
		this._trueCamPosition = playerPosition + viewDirection * reachOffset.z;
	}

	public void AutoTarget(Vector3 direction, float timeIn)
	{
		this.AutoTarget(direction, this.autoTarget_maxSpeed, timeIn);
	}

	/// <summary>
	/// Uses the inspector's autoTarget_maxSpeed and autoTarger_timeIn.
	/// </summary>
	public void AutoTarget(Vector3 direction)
	{
		this.AutoTarget(direction, this.autoTarget_maxSpeed, this.autoTarger_timeIn);
	}

	/// <summary>
	/// The speed starts at 0 and ramps up in LateUpdate; the target yaw is rounded to a whole
	/// degree.
	/// </summary>
	public void AutoTarget(Vector3 direction, float maxSpeed, float timeIn)
	{
		this._autoTarget_timeIn = timeIn;
		this._autoTarget_maxSpeed = maxSpeed;
		this._autoTarget_direction = direction;
		this._autoTarget_speed = 0f;
		this._autoTarget_time = 0f;
		this._autoTarget_x = Mathf.Round(Quaternion.LookRotation(this._autoTarget_direction).eulerAngles.y);
		float increasingArc;
		float decreasingArc;
		// These compare the increasing and decreasing arcs and take the shorter. With _x 350 and
		// target 10, the increasing arc is 20 and the decreasing one 340, so the camera turns
		// upward through 360, which wraps to 0.
		if (this._autoTarget_x > this._x)
		{
			increasingArc = this._autoTarget_x - this._x;
			decreasingArc = 360f - this._autoTarget_x + this._x;
		}
		else
		{
			decreasingArc = this._x - this._autoTarget_x;
			increasingArc = 360f - this._x + this._autoTarget_x;
		}
		if (increasingArc < decreasingArc)
		{
			this._autoTarget_dir = 1;
		}
		else
		{
			this._autoTarget_dir = -1;
		}
		this._autoTarget = true;
	}

	/// <summary>
	/// Runs after the frame's movement so it reads this frame's player position.
	/// </summary>
	private void LateUpdate()
	{
		Vector3 position = this._playerTransform.position;
		if (this._bounce_do_turbulence)
		{
			this._bounce_currentTime += Time.deltaTime / this._bounce_duration;
			// The time is measured in passes of _bounce_duration; a LEFT shake flips the sign.
			this._bounce = Mathfx.Bounce(this._bounce_currentTime % 1f) * this._bounce_power;
			Vector3 shakeOffset = Vector3.zero;
			Vector3 shakeRoll = Vector3.zero;
			if (this._bounce_turbulence == AnimationPlay.ActionDirection.LEFT)
			{
				this._bounce *= -1f;
			}
			shakeOffset.y = this._bounce;
			shakeRoll.z = this._bounce * this._bounce_rot;
			// The shake ends once the time reaches 1, and the final write zeroes the offsets.
			if (!(this._bounce_currentTime < 1f) || this._bounce_currentTime <= -1f)
			{
				this._bounce_do_turbulence = false;
				shakeOffset.y = 0f;
				shakeRoll.z = 0f;
				this._bounce_currentTime = 0f;
			}
			// Only LEFT and RIGHT add roll; CENTER and BACK shake vertically only.
			// Quaternion.EulerAngles takes radians.
			if (this._bounce_turbulence == AnimationPlay.ActionDirection.RIGHT || this._bounce_turbulence == AnimationPlay.ActionDirection.LEFT)
			{
				this.cameraTurbulenceTransform.localRotation = Quaternion.EulerAngles(shakeRoll);
			}
			this.cameraTurbulenceTransform.localPosition = shakeOffset;
		}
		if (this._autoTarget)
		{
			this._autoTarget_time += Time.deltaTime;
			float angle = Vector3.Angle(transform.TransformDirection(Vector3.forward), this._autoTarget_direction);
			// The speed goal scales with the remaining angle, e.g. maxSpeed 50 at 90° gives 12.5
			// degrees per frame, never below autoTarget_minSpeed; the Lerp reaches it after timeIn
			// seconds.
			float speedGoal = Mathf.Max(this.autoTarget_minSpeed, this._autoTarget_maxSpeed * angle / 360f);
			this._autoTarget_speed = Mathf.Lerp(this._autoTarget_speed, speedGoal, this._autoTarget_time / this._autoTarget_timeIn);
			this.CalcularSegunStatusPlayer();
			float step = this._autoTarget_speed * this._autoTarget_dir;
			// With no ramp time, steps under 5 degrees end the turn.
			if (this._autoTarget_timeIn == 0f && Mathf.Abs(step) < 5f)
			{
				step = 0f;
				this._autoTarget = false;
			}
			this._x += step;
			if (this._x > 360f)
			{
				this._x -= 360f;
			}
			if (this._x < 0f)
			{
				this._x += 360f;
			}
			this.UpdatePositions(position);
			this.cameraPlayerTransform.position = this._trueCamPosition;
			this.cameraPlayerTransform.rotation = this._rotation;
			// The turn stops when the remaining yaw gap is within two steps.
			if (Mathf.Abs(this._autoTarget_x - this._x) < this._autoTarget_speed * 2f)
			{
				this._autoTarget = false;
				this._travelling = false;
			}
		}
		else
		{
			// Other states leave the camera transform as it is.
			GameManager.State state = this._state;
			switch (state)
			{
			case GameManager.State.MOVE:
			case GameManager.State.COMBAT:
			{
				this.CalcularSegunStatusPlayer();
				this._x += Input.GetAxis("Mouse X") * this.xSpeed * 0.02f;
				this._y -= Input.GetAxis("Mouse Y") * this.ySpeed * 0.02f;
				if (this._x > 360f)
				{
					this._x -= 360f;
				}
				if (this._x < 0f)
				{
					this._x += 360f;
				}
				this.UpdatePositions(position);
				// On the first frame after a cutscene, the current pose is recorded and yaw is
				// reset to the player's heading without moving the camera. Later frames blend from
				// the recorded pose to the live orbit pose over one second before the state
				// settles.
				if (this._oldState != this._state && this._oldState == GameManager.State.CUTSCENE)
				{
					if (!this._travelling)
					{
						this._travelling = true;
						this._originalPosition = this.cameraPlayerTransform.position;
						this._originalRotation = this.cameraPlayerTransform.rotation;
						this._traveling_time = 0f;
						this._x = this._playerTransform.rotation.eulerAngles.y;
						if (this._x > 360f)
						{
							this._x -= 360f;
						}
						if (this._x < 0f)
						{
							this._x += 360f;
						}
					}
					else
					{
						this._traveling_time += Time.deltaTime;
						// The blend target is this frame's computed pose, so the glide tracks a
						// moving player.
						this._trueCamPosition = Vector3.Lerp(this._originalPosition, this._trueCamPosition, this._traveling_time);
						this._rotation = Quaternion.Lerp(this._originalRotation, this._rotation, this._traveling_time);
						this.cameraPlayerTransform.position = this._trueCamPosition;
						this.cameraPlayerTransform.rotation = this._rotation;
						if (this._traveling_time >= 1f)
						{
							this._travelling = false;
							this._oldState = this._state;
						}
					}
				}
				else
				{
					this.cameraPlayerTransform.position = this._trueCamPosition;
					this.cameraPlayerTransform.rotation = this._rotation;
				}
				break;
			}
			case GameManager.State.CUTSCENE:
				// A MoveTo glide takes priority over follow; MoveTo also clears follow.
				if (this._moveTo)
				{
					this._moveTo_currentTime += Time.deltaTime;
					if (this._moveTo_currentTime < this._moveTo_time_move)
					{
						float t = this._moveTo_currentTime / this._moveTo_time_move;
						float t2 = this._moveTo_currentTime / this._moveTo_time_rotation;
						// With a rotation time of 0, t2 would divide by zero, so the rotation uses
						// the move fraction instead.
						if (this._moveTo_time_rotation == 0f)
						{
							this.cameraPlayerTransform.rotation = Quaternion.Lerp(this._moveTo_originalRotation, this._moveTo_rotation, t);
						}
						else
						{
							this.cameraPlayerTransform.rotation = Quaternion.Lerp(this._moveTo_originalRotation, this._moveTo_rotation, t2);
						}
						this.cameraPlayerTransform.position = Vector3.Lerp(this._moveTo_originalPosition, this._moveTo_position, t);
					}
					else
					{
						// Once time_move has elapsed the glide stops and the camera keeps its last
						// pose.
						this._moveTo = false;
					}
				}
				else if (this._cutFollow)
				{
					this.cameraPlayerTransform.position = this._cutFollow_transform.position;
					this.cameraPlayerTransform.rotation = this._cutFollow_transform.rotation;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Starts a timed glide from the current camera pose, cancelling follow and auto-turn. The
	/// preset _x of -186 wraps to 174 on the next orbit frame.
	/// </summary>
	public void MoveTo(Vector3 position, Quaternion rotation, float time_move, float time_rotation)
	{
		this._cutFollow = false;
		this._moveTo = false;
		this._x = -186f;
		this._y = 12f;
		this._moveTo_time_move = time_move;
		this._moveTo_time_rotation = time_rotation;
		this._moveTo_originalPosition = this.cameraPlayerTransform.position;
		this._moveTo_originalRotation = this.cameraPlayerTransform.rotation;
		this._moveTo_position = position;
		this._moveTo_rotation = rotation;
		this._moveTo_currentTime = 0f;
		this._autoTarget = false;
		this._moveTo = true;
	}

	/// <summary>
	/// During a MOVE/COMBAT switch not coming from a cutscene, the first frame only starts the
	/// timer and later frames blend the presets over one second. Otherwise the current offset and
	/// rise ease toward the preset that fits now, with protect taking priority.
	/// </summary>
	private void CalcularSegunStatusPlayer()
	{
		if (this._oldState != this._state && this._oldState != GameManager.State.CUTSCENE)
		{
			if (!this._travelling)
			{
				this._travelling = true;
				this._traveling_time = 0f;
			}
			else
			{
				this._traveling_time += Time.deltaTime;
				float t = this._traveling_time;
				if (this._state == GameManager.State.MOVE)
				{
					// A negative t is clamped by Lerp, so entering MOVE snaps straight to the move
					// presets while entering COMBAT ramps up.
					t *= -1f;
				}
				this._targetOffSet = Vector3.Lerp(this.moveOffSet, this.combatkOffSet, t);
				this._nearMaxY = Mathf.Lerp(this.moveMaxY, this.combatMaxY, t);
				if (this._traveling_time >= 1f)
				{
					this._travelling = false;
					this._oldState = this._state;
				}
			}
		}
		else
		{
			Vector3 offset;
			float maxY;
			if (this._playerController.protect)
			{
				offset = this.protectOffSet;
				maxY = this.protectMaxY;
			}
			else if (this._state == GameManager.State.MOVE)
			{
				offset = this.moveOffSet;
				maxY = this.moveMaxY;
			}
			else
			{
				offset = this.combatkOffSet;
				maxY = this.combatMaxY;
			}
			// The timer restarts only when both the rise and the offset differ. If only one
			// changes, the running timer is already past 1 and the new value lands at once.
			if (maxY != this._nearMaxY && offset != this._targetOffSet)
			{
				this._targetOffset_time = 0f;
			}
			this._targetOffset_time += Time.deltaTime * this.protectSpeed;
			this._targetOffSet = Vector3.Lerp(this._targetOffSet, offset, this._targetOffset_time);
			this._nearMaxY = Mathf.Lerp(this._nearMaxY, maxY, this._targetOffset_time);
		}
	}

	/// <summary>
	/// The string "MOVE" selects the move presets; any other value selects combat.
	/// </summary>
	private void CalcularSegunStatus(string type)
	{
		if (type == "MOVE")
		{
			this._targetOffSet = this.moveOffSet;
			this._nearMaxY = this.moveMaxY;
		}
		else
		{
			this._targetOffSet = this.combatkOffSet;
			this._nearMaxY = this.combatMaxY;
		}
	}

	/// <summary>
	/// Wraps by one turn only beyond ±360 before clamping, e.g. 370 becomes 10 and is then clamped
	/// to min..max.
	/// </summary>
	private float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360f)
		{
			angle += 360f;
		}
		if (angle > 360f)
		{
			angle -= 360f;
		}
		return Mathf.Clamp(angle, min, max);
	}
}
