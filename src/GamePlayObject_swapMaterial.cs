/*
 * Replaces this object's renderer material with swapMaterial when PlayGO is called.
 */
using UnityEngine;

public class GamePlayObject_swapMaterial : MonoBehaviour, IGamePlayObjectController
{
	public Material swapMaterial;
	
	public void PlayGO() {
		MeshRenderer meshRenderer = gameObject.transform.GetComponent<MeshRenderer>();
		
		meshRenderer.sharedMaterial = swapMaterial;
	}
}
