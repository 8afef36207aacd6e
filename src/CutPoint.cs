using UnityEngine;

/*
    Clase que define un punto sobre el cual pondremos la camara
*/

public class CutPoint : MonoBehaviour {
    // Use this for initialization
    private void Awake () {
    }
}
