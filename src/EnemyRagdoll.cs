/*
 * Removes the ragdoll timeToDestroy seconds after it starts and spawns prefabFx at FxSpawn's
 * position with the ragdoll's rotation.
 */
using UnityEngine;
using System.Collections;

public class EnemyRagdoll: MonoBehaviour {
		
	public Transform prefabFx;
	public Transform FxSpawn;
	public float timeToDestroy = 3;
		
	private void Start() {
		StartCoroutine(AutoDestroy());
	}
	
	private IEnumerator AutoDestroy() {
		Debug.Log("AutoDestroy");
		yield return new WaitForSeconds(timeToDestroy);	
		Destroy(gameObject);	
		Instantiate(prefabFx, FxSpawn.position, transform.rotation);
	}
}
