using UnityEngine;

public class FogAntorcha : MonoBehaviour {

	public bool active;
	Transform playerTransform;
	// Use this for initialization
	void Start () {
		playerTransform = GameManager.GetInstance().playerTransform;
	}
	
	// Update is called once per frame
	void Update () {
		if (active) {
			transform.position = playerTransform.position;
		}
		else {
			transform.position = new Vector3(0,-1000,0);
		}
	}
}
