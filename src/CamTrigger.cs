/*
 * A trigger zone that turns the camera automatically when the player walks in while moving
 * forward. It picks one of two child arrow directions depending on whether the player faces along
 * the zone's forward axis. Start reads both directions once, so moving the arrows afterwards has
 * no effect. It needs children named "fordward" and "unfordward".
 */
using IxtaRen;
using UnityEngine;

public class CamTrigger : MonoBehaviour
{
	public float maxSpeed = 50f;

	public float timeIn = 1f;

	public bool showArrows = true;

	private Transform dir_fordward;

	private Transform dir_unfordward;

	private Vector3 _dir_fordward;

	private Vector3 _dir_unfordward;

	private CameraController _cameraController;

	private Transform _playerTransform;

	private Vector3 _relativeForward;

	private PlayerController _playerController;

	protected void Start()
	{
		this._cameraController = GameManager.GetInstance().cameraController;
		this._playerTransform = GameManager.GetInstance().playerTransform;
		this._relativeForward = transform.TransformDirection(Vector3.forward);
		this._playerController = GameManager.GetInstance().playerController;
		this.dir_fordward = transform.FindChild("fordward");
		this.dir_unfordward = transform.FindChild("unfordward");
		this._dir_fordward = this.dir_fordward.TransformDirection(Vector3.forward);
		this._dir_unfordward = this.dir_unfordward.TransformDirection(Vector3.forward);
		// The arrows are hidden only after their directions are read, so hiding them does not
		// change where the camera turns.
		if (!this.showArrows)
		{
			this.dir_fordward.active = false;
			this.dir_unfordward.active = false;
		}
	}

	protected void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			Vector3 playerForward = this._playerTransform.TransformDirection(Vector3.forward);
			// A positive dot product means the player's facing is within 90° of the zone's
			// forward.
			float facing = Vector3.Dot(this._relativeForward.normalized, playerForward.normalized);
			// Entries with zero or negative verticalSpeed are ignored.
			if (this._playerController.verticalSpeed > 0f)
			{
				if (facing > 0f)
				{
					// The forward case uses the camera's own default speed and ramp time, while
					// the reverse case uses this zone's maxSpeed and timeIn.
					this._cameraController.AutoTarget(this._dir_fordward);
				}
				else
				{
					this._cameraController.AutoTarget(this._dir_unfordward, this.maxSpeed, this.timeIn);
				}
			}
		}
	}
}
