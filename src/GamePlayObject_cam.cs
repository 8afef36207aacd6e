/*
 * Makes the game camera copy realPoint's position and rotation for as long as the animation's clip
 * lasts. PlayGO reads the camera and clip length, sets the flag that Update checks each frame, and
 * starts a coroutine that clears it after that many seconds. It relies on Start having already
 * fetched the GameManager.
 */
using UnityEngine;
using System.Collections;

public class GamePlayObject_cam : MonoBehaviour, IGamePlayObjectController
{
	public Transform realPoint;
	public Animation animation;
	public bool playAnimation = true;

	private GameManager gameManager;
	private Transform _cameraTransform;
	private bool doanimation;
	private float _timeEnd;

	protected void Start() {
		doanimation = false;
		
		gameManager = GameManager.GetInstance();
	}

	public void PlayGO() {
		_cameraTransform = gameManager.cameraTransform;
		_timeEnd = animation.clip.length;
		Debug.Log("!!!!!!!!!!!!!! START GamePlayObject_cam::PlayGO _timeEnd:"+_timeEnd);
		doanimation = true;
		StartCoroutine(PowerOn());
		// With playAnimation false the camera still follows realPoint for the clip's length.
		if (playAnimation) {
			animation.Play();
		}

	}

	IEnumerator PowerOn() {
		yield return new WaitForSeconds(_timeEnd);
		doanimation = false;
		Debug.Log("!!!!!!!!!!!!!! END GamePlayObject_cam::PlayGO");

	}
	
	protected void Update() {
		if (doanimation) {
			_cameraTransform.position = realPoint.position;
			_cameraTransform.rotation = realPoint.rotation;
		}
	}
}
