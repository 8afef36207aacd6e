/*
 * Draws the "bos.png" gizmo icon at this object's position in the Scene view.
 */
using UnityEngine;

public class CameraSpawn : MonoBehaviour
{
	private void OnDrawGizmos()
	{
		Gizmos.DrawIcon(transform.position, "bos.png");
	}
}
