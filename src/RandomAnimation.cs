/*
 * Stops the clip, then after a random wait of 0 to 5 seconds enables the looping idle state at
 * full weight, so copies do not idle in sync.
 */
using UnityEngine;
using System.Collections;

public class RandomAnimation : MonoBehaviour {
	// Use this for initialization
	void Start () {
		animation.Stop();
		animation.wrapMode = WrapMode.Loop;
		StartCoroutine(StartIdleAnimation());
	}
	
	public IEnumerator StartIdleAnimation()
	{
		float waitTime = Random.value*5;
		Debug.Log("StartIdleAnimation "+waitTime);
		yield return new WaitForSeconds(waitTime);
		
			animation["idle"].enabled = true;
			animation["idle"].weight = 1;
	}
}
