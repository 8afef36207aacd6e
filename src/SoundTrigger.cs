/*
 * Sends a fixed musical event to MusicManager when a collider tagged Player enters this trigger.
 * With oneShot set, it fires only the first time.
 */
using UnityEngine;

public class SoundTrigger : MonoBehaviour {
	public int musicalEventid;
	public bool oneShot = true;
	private MusicManager musicManager;
	private bool _shot;
	
	// Use this for initialization
	protected void Start () {
		_shot = false;
		musicManager = MusicManager.GetInstance();
	}
	
	protected void OnTriggerEnter(Collider other) {
		if(other.tag == "Player" && !_shot) {
			if ( oneShot ) {
				_shot = true;
			}
			musicManager.MusicalEvent(musicalEventid, false);
		}
	}
}
