/*
 * A third-person orbit camera. Each LateUpdate applies any hit shake to a child transform and then
 * picks one mode: an automatic turn toward a direction, player-driven orbiting in MOVE or COMBAT,
 * or a scripted glide or transform-follow in CUTSCENE. Yaw _x and pitch _y, together with
 * _targetOffSet, are turned into a pose by UpdatePositions, which pulls the camera closer when
 * level geometry blocks the view from the player's head. The offset and rise presets blend between
 * move, combat and protect values in CalcularSegunStatusPlayer, and the state is refreshed through
 * a GameManager event.
 */
using System.Runtime.CompilerServices;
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

	private Quaternion _moveTo_oroginalRotation;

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

	private float _autoTarger_timeIn;

	private float _targetOffset_time;

	public Vector3 forwardRelative
	{
		get
		{
			Vector3 vector = this.cameraPlayerTransform.TransformDirection(Vector3.forward);
			vector.y = 0f;
			vector = vector.normalized;
			return vector;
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
			Vector3 vector = this.forwardRelative;
			Vector3 result = new Vector3(vector.z, 0f, -vector.x);
			return result;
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
		this._gameManager.AddEventListener(GameManager.EVENT_STATE, new ProcessHandler(this.stateChageListener));
	}

	/// <summary>
	/// Any state change cancels a running travel blend. Entering CUTSCENE stores it in _oldState,
	/// so leaving the cutscene later starts the glide back in LateUpdate.
	/// </summary>
	private void stateChageListener(Event e)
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
		Vector3 end = this._camPosPosition + this.rightRelative * this.lineOffset;
		Vector3 end2 = this._camPosPosition - this.rightRelative * this.lineOffset;
		RaycastHit raycastHit;
		bool flag = Physics.Linecast(playerPosition, end, out raycastHit, this._levelCollider.value) && raycastHit.collider.name != "cameraPosition" && raycastHit.distance < this._targetOffSet.z;
		RaycastHit raycastHit2;
		bool flag2 = Physics.Linecast(playerPosition, end2, out raycastHit2, this._levelCollider.value) && raycastHit2.collider.name != "cameraPosition" && raycastHit2.distance < this._targetOffSet.z;
		if (flag && flag2 == true)
		{
			if (raycastHit.distance < raycastHit2.distance)
			{
				result = raycastHit.distance - this.distanceOffset;
			}
			else
			{
				result = raycastHit2.distance - this.distanceOffset;
			}
		}
		else if (flag)
		{
			result = raycastHit.distance - this.distanceOffset;
		}
		else if (flag2)
		{
			result = raycastHit2.distance - this.distanceOffset;
		}
		if ((flag || flag2) && result <= 0f)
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
		Vector3 vector = this._targetOffSet;
		Vector3 vector2 = playerPosition;
		// A head point 1.9 above the player's position is where the wall check starts.
		vector2.y += 1.9f;
		playerPosition.y += vector.y;
		// _camPosPosition still holds the previous call's value here, so the wall test trails by
		// one update.
		float hitDistance = this.GetHitDistance(vector2);
		Vector3 vector3 = new Vector3(0f, 0f, -vector.z);
		if (hitDistance != 0f)
		{
			float num = vector.z - hitDistance;
			// Example: a z of 4 pulled in to 2.5 with _nearMaxY 0.5 raises the camera by 0.75.
			playerPosition.y += this._nearMaxY * num;
			vector.z = hitDistance;
		}
		Vector3 vector4 = new Vector3(0f, 0f, -vector.z);
		this._y = this.ClampAngle(this._y, this.yMinLimit, this.yMaxLimit);
		this._rotation = Quaternion.Euler(this._y, this._x, 0f);
		// The x offset shifts the orbit point sideways along the camera's right.
		Vector3 obj = this.rightRelative * vector.x;
		Vector3 vector5 = this._rotation * vector3 + this._playerTransform.position + obj;
		Vector3 normalized = (this._playerTransform.position - vector5).normalized;
		this._camPosPosition = this._playerTransform.position - normalized * 5f;
		// vector4.z is the negated distance, so this steps back from the raised player point, away
		// from the player along the view line.
		this._trueCamPosition = playerPosition + normalized * vector4.z;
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
		this._autoTarger_timeIn = timeIn;
		this._autoTarget_maxSpeed = maxSpeed;
		this._autoTarget_direction = direction;
		this._autoTarget_speed = 0f;
		this._autoTarget_time = 0f;
		Quaternion quaternion = Quaternion.LookRotation(this._autoTarget_direction);
		this._autoTarget_x = Mathf.Round(quaternion.eulerAngles.y);
		float num;
		float num2;
		// These compare the increasing and decreasing arcs and take the shorter. With _x 350 and
		// target 10, the increasing arc is 20 and the decreasing one 340, so the camera turns
		// upward through 360, which wraps to 0.
		if (this._autoTarget_x > this._x)
		{
			num = this._autoTarget_x - this._x;
			num2 = 360f - this._autoTarget_x + this._x;
		}
		else
		{
			num2 = this._x - this._autoTarget_x;
			num = 360f - this._x + this._autoTarget_x;
		}
		if (num < num2)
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
			Vector3 zero = Vector3.zero;
			Vector3 zero2 = Vector3.zero;
			if (this._bounce_turbulence == AnimationPlay.ActionDirection.LEFT)
			{
				this._bounce *= -1f;
			}
			zero.y = this._bounce;
			zero2.z = this._bounce * this._bounce_rot;
			// The shake ends once the time reaches 1, and the final write zeroes the offsets.
			if (!(this._bounce_currentTime < 1f) || this._bounce_currentTime <= -1f)
			{
				this._bounce_do_turbulence = false;
				zero.y = 0f;
				zero2.z = 0f;
				this._bounce_currentTime = 0f;
			}
			// Only LEFT and RIGHT add roll; CENTER and BACK shake vertically only.
			// Quaternion.EulerAngles takes radians.
			if (this._bounce_turbulence == AnimationPlay.ActionDirection.RIGHT || this._bounce_turbulence == AnimationPlay.ActionDirection.LEFT)
			{
				this.cameraTurbulenceTransform.localRotation = Quaternion.EulerAngles(zero2);
			}
			this.cameraTurbulenceTransform.localPosition = zero;
		}
		if (this._autoTarget)
		{
			this._autoTarget_time += Time.deltaTime;
			float num = Vector3.Angle(base.transform.TransformDirection(Vector3.forward), this._autoTarget_direction);
			// The speed goal scales with the remaining angle, e.g. maxSpeed 50 at 90° gives 12.5
			// degrees per frame, never below autoTarget_minSpeed; the Lerp reaches it after timeIn
			// seconds.
			float num2 = this._autoTarget_maxSpeed * num / 360f;
			float b = Mathf.Max(this.autoTarget_minSpeed, num2);
			this._autoTarget_speed = Mathf.Lerp(this._autoTarget_speed, b, this._autoTarget_time / this._autoTarger_timeIn);
			this.CalcularSegunStatusPlayer();
			float num3 = this._autoTarget_speed * (float)this._autoTarget_dir;
			// With no ramp time, steps under 5 degrees end the turn.
			if (this._autoTarger_timeIn == 0f && Mathf.Abs(num3) < 5f)
			{
				num3 = 0f;
				this._autoTarget = false;
			}
			this._x += num3;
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
							Quaternion rotation = Quaternion.Lerp(this._moveTo_oroginalRotation, this._moveTo_rotation, t);
							this.cameraPlayerTransform.rotation = rotation;
						}
						else
						{
							Quaternion rotation2 = Quaternion.Lerp(this._moveTo_oroginalRotation, this._moveTo_rotation, t2);
							this.cameraPlayerTransform.rotation = rotation2;
						}
						Vector3 vector = Vector3.Lerp(this._moveTo_originalPosition, this._moveTo_position, t);
						this.cameraPlayerTransform.position = vector;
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
	public void MoveTo(Vector3 direction, Quaternion rotation, float time_move, float time_rotation)
	{
		this._cutFollow = false;
		this._moveTo = false;
		this._x = -186f;
		this._y = 12f;
		this._moveTo_time_move = time_move;
		this._moveTo_time_rotation = time_rotation;
		this._moveTo_originalPosition = this.cameraPlayerTransform.position;
		this._moveTo_oroginalRotation = this.cameraPlayerTransform.rotation;
		this._moveTo_position = direction;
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
				float num = this._traveling_time;
				if (this._state == GameManager.State.MOVE)
				{
					// A negative t is clamped by Lerp, so entering MOVE snaps straight to the move
					// presets while entering COMBAT ramps up.
					num *= -1f;
				}
				this._targetOffSet = Vector3.Lerp(this.moveOffSet, this.combatkOffSet, num);
				this._nearMaxY = Mathf.Lerp(this.moveMaxY, this.combatMaxY, num);
				if (this._traveling_time >= 1f)
				{
					this._travelling = false;
					this._oldState = this._state;
				}
			}
		}
		else
		{
			Vector3 vector;
			float num2;
			if (this._playerController.protect)
			{
				vector = this.protectOffSet;
				num2 = this.protectMaxY;
			}
			else if (this._state == GameManager.State.MOVE)
			{
				vector = this.moveOffSet;
				num2 = this.moveMaxY;
			}
			else
			{
				vector = this.combatkOffSet;
				num2 = this.combatMaxY;
			}
			// The timer restarts only when both the rise and the offset differ. If only one
			// changes, the running timer is already past 1 and the new value lands at once.
			if (num2 != this._nearMaxY && vector != this._targetOffSet)
			{
				this._targetOffset_time = 0f;
			}
			this._targetOffset_time += Time.deltaTime * this.protectSpeed;
			this._targetOffSet = Vector3.Lerp(this._targetOffSet, vector, this._targetOffset_time);
			this._nearMaxY = Mathf.Lerp(this._nearMaxY, num2, this._targetOffset_time);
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
