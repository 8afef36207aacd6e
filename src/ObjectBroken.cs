using UnityEngine;

public class ObjectBroken : MonoBehaviour {
	
	// Use this for initialization
    private void Start () 
	{
		animation.Play();
	}
}
