using UnityEngine;

public class GamePlayObject_swapMaterial : MonoBehaviour, IGamePlayObjectController
{
	public Material swapMaterial;
	
	public void PlayGO() {
		MeshRenderer renderer = (gameObject.transform.GetComponent<MeshRenderer>());
		
		renderer.sharedMaterial = swapMaterial;
	}
}
