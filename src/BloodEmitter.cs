/*
 * Spawns a copy of particle at this object's position and rotation on request.
 */
using UnityEngine;

public class BloodEmitter : MonoBehaviour {

	public AnimationPlay.ActionDirection direction;
	public Transform particle;
	// Use this for initialization
	void Start () {
	
	}
		
	public void ShowParticle()
	{
		Instantiate(particle, transform.position, transform.rotation);
	}
}
