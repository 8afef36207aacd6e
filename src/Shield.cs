/*
 * Plays its animation once, then destroys its object when the clip ends.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

	public void PlayAnimation () {
		animation.Play();
		Invoke("Destroy", animation.clip.length);
	}
	
	private void Destroy ()
	{
		Destroy(gameObject);
	}
}
