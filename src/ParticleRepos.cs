/*
 * Pins this object to the world position target on every frame.
 */
using UnityEngine;

public class ParticleRepos : MonoBehaviour {
	public	Vector3	target;
	void	Update(){
		transform.position = target;
	}
}
