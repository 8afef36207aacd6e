using UnityEngine;

/*
    Clase padre de los puntos sobre los que moveremos la camara
*/

public class CutPoints : MonoBehaviour {
    public CutPoint[] cutPoint;
    
	protected void Awake () {
        cutPoint = this.transform.GetComponentsInChildren<CutPoint>();
	}
}
