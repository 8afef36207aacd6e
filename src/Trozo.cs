/*
 * On any trigger contact, replaces this piece with a copy of prefab at the same pose, and in
 * FISICAS mode pushes that copy outward.
 */
using UnityEngine;

public class Trozo : MonoBehaviour {


public enum Type {FISICAS, PARTICULAS};
public Transform prefab;
public Type type = Type.PARTICULAS; // PARTICULAS

	void Awake () {
	}
	
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("trozo OnTriggerEnter " + transform.name);
		if (type == Type.FISICAS) {
			Transform vidrio = Instantiate(prefab, transform.position, transform.rotation) as Transform;
			// Destroy is deferred to the end of the frame, so transform.position remains readable
			// below.
			Destroy(gameObject);
			vidrio.rigidbody.AddExplosionForce(vidrio.rigidbody.velocity.magnitude, transform.position, 10);
			Destroy(vidrio.gameObject, 2);
		}else{
			Transform particulas = Instantiate(prefab, transform.position, transform.rotation) as Transform;
			Destroy(gameObject);
		}
    }
}
