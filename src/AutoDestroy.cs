/*
 * Removes its own game object once the time field's seconds have passed after Start.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour {
    public float time;
    void Start () {
        Invoke("Destroy",time);
    }
    void Destroy () {
        Destroy(gameObject);
    }
}
