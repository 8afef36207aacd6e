using UnityEngine;

public class CutCreatorSurvival : MonoBehaviour {
    private Cut CUT;
    private CutPoints[] _cutPoints;
    
    public bool activarGrabacion = true;              // Activar grabacion de la cutscene al arrancar el juego.
    public bool desactivarPuntosTrasGrabar = true;    // Desactivar estructura de puntos de la camara tras haber grabado la cutscene
    
    // Use this for initialization
    protected void Start () {
        _cutPoints = this.transform.GetComponentsInChildren<CutPoints>();
        
        CUT = Cut.GetInstance();
        CUT.cutPoints = _cutPoints;

        if(activarGrabacion) {
            YourOwnCutScene();
        } else {
            OcultarPuntosDeGrabacion();
        }
    }

    /*   AQUI DEJAREMOS LAS CUTSCENES QUE TENGAMOS QUE GRABAR   */
    private void YourOwnCutScene() {

        /*   INTRODUCCION   */
        
        CUT.INIT("introSurvival", 0);
        CUT.STATE(0, CutState.Type.STATIC);
        
        CUT.SUBTITLE(true, 1f);
        
        CUT.CAMERAPOS("cam1");
        CUT.CAMERAMOV("cam2", 8f);
        
        CUT.WAIT(1f);
        
        CUT.MUSIC_EVENT(false, 9);
        
        CUT.WAIT(6f);
        
        CUT.CAMERAFADEOUT(1f);
        
        CUT.WAIT(1f);
        
        CUT.SUBTITLE(false, 1f);
        CUT.SUBTITLE(false, 0.2f);
        
        CUT.CAMERAPOS("cam3");
        CUT.CAMERAFADEIN(5f);
        
        CUT.SAVE();

        if(desactivarPuntosTrasGrabar) {
            OcultarPuntosDeGrabacion();
        }
    }
    
    
    private void OcultarPuntosDeGrabacion() {
        this.gameObject.SetActiveRecursively(false);
    }
}
