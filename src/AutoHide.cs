/*
 * Turns off this object's renderer `time` seconds after Start.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour
{
	public float time;

	private void Start()
	{
		base.Invoke("Hide", this.time);
	}

	public void Hide()
	{
		base.transform.renderer.enabled = false;
	}
}
