using UnityEngine;

//puntos de aparicion de los enemigos
public class TeleportPoint : MonoBehaviour {
	// Use this for initialization
	public void Start () {
		renderer.enabled = false;
	}
}
