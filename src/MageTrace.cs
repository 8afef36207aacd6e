/*
 * Moves this object toward the point stored in from each frame; within one unit, it asks
 * mageController to teleport again once, stops emitting particles, and destroys itself after
 * blendingOut seconds.
 */
using UnityEngine;

public class MageTrace : MonoBehaviour {
	public Vector3 from;
	public float speed = 1;
	public float blendingOut = 2;
	
	private float _currentTime = 0;
	private Transform _transform;

	public MageController mageController;

	/// <summary>
	/// Makes ReTelePort fire only on the first frame within range.
	/// </summary>
	private bool reTeleport = false; 

	void Start() {
		this._transform = transform;
	}
	
	void Update() {
		Vector3 targetPosition = this.transform.position;
		
		float distance = Vector3.Distance(this.from, targetPosition);
		if (distance < 1) {
			if (!reTeleport)
			{
				reTeleport = true;
				mageController.ReTelePort ();
			}
			particleEmitter.emit = false;
			_currentTime += Time.deltaTime;
			if (_currentTime > this.blendingOut) {
				Destroy (this.gameObject);
			}
		} else {
			Vector3 direction = (from - targetPosition).normalized;
			_transform.position += direction * (speed * Time.deltaTime);
		}
	}
}
