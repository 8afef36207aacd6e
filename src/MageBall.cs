/*
 * Destroys its own object timeDestroy seconds after Start, 2 by default.
 */
using UnityEngine;

public class MageBall : MonoBehaviour {
    public float timeDestroy = 2f;

    private void Awake() {

    }
    private void Start() {
        Invoke("Destroyit", timeDestroy);
    }
    private void Destroyit() {
        Destroy(gameObject);
    }
}
