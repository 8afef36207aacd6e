/*
 * Turns off this object's renderer `time` seconds after Start.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour
{
	public float time;

	private void Start()
	{
		Invoke("Hide", this.time);
	}

	public void Hide()
	{
		transform.renderer.enabled = false;
	}
}
