/*
 * At Start, collects the CutPoints under this object and hands them to the Cut instance, then
 * either makes the scripted step calls for each cutscene of this level or only deactivates the
 * point hierarchy. Each cutscene is a run of calls on that one instance that opens with INIT(name,
 * 0) and closes with SAVE(). A STATE(n, type) call inside a run begins state n, so one name can
 * hold several states, as "puertaEngranaje" holds 0 to 4. Points, particles, sounds and scene
 * objects are given to the calls as name strings, and other scripts select a run by name and state
 * number.
 */
using UnityEngine;

public class CutCreator : MonoBehaviour {
    /// <summary>
    /// Instance from Cut.GetInstance(); every step call in YourOwnCutScene goes through it, so
    /// Start must set it before that method runs.
    /// </summary>
    private Cut CUT;
    /// <summary>
    /// Filled once in Start and passed to the Cut instance as a whole array.
    /// </summary>
    private CutPoints[] _cutPoints;
    
    /// <summary>
    /// When false, Start makes none of the step calls and only deactivates this object's hierarchy.
    /// </summary>
    public bool activarGrabacion = true;              // Activar grabacion de la cutscene al arrancar el juego.
    /// <summary>
    /// Read only at the end of YourOwnCutScene; when false, the points stay active after all runs
    /// are saved.
    /// </summary>
    public bool desactivarPuntosTrasGrabar = true;    // Desactivar estructura de puntos de la camara tras haber grabado la cutscene
    
    // Use this for initialization
    protected void Start () {
        // Takes CutPoints on this object and its children; the default overload skips inactive
        // ones, so points disabled in the scene are not passed on. Each CutPoints fills its own
        // cutPoint array in Awake, which Unity runs before this Start for objects active at load.
        _cutPoints = this.transform.GetComponentsInChildren<CutPoints>();
        
        CUT = Cut.GetInstance();
        // Assigned before YourOwnCutScene, so the instance already holds these points when the
        // calls that name them are made.
        CUT.cutPoints = _cutPoints;

        // With recording off the points are hidden at once; with it on, hiding waits until after
        // the last SAVE and depends on desactivarPuntosTrasGrabar.
        if(activarGrabacion) {
            YourOwnCutScene();
        } else {
            OcultarPuntosDeGrabacion();
        }
    }

    /*   AQUI DEJAREMOS LAS CUTSCENES QUE TENGAMOS QUE GRABAR   */
    private void YourOwnCutScene() {

        /*   LOS MENSAJES DE AYUDA INICIALES   */
        
        CUT.INIT("potionHelp", 0);
        // The three help runs use DINAMIC, while the longer scripted runs below mostly use STATIC.
        CUT.STATE(0, CutState.Type.DINAMIC);
        CUT.INSTANTIATE("gui_potion", "gui_potion", "point");
        CUT.WAIT(3f);
        // Uses the same "gui_potion" string as the INSTANTIATE above; renaming one side alone
        // breaks the pair, and the same holds for gui_wrath and gui_protect.
        CUT.DESTROY("gui_potion");
        CUT.SAVE();

        CUT.INIT("wrathHelp", 0);
        CUT.STATE(0, CutState.Type.DINAMIC);
        CUT.INSTANTIATE("gui_wrath", "gui_wrath", "point");
        CUT.MUSIC_EVENT(false, 13);
        CUT.WAIT(2f);
        CUT.DESTROY("gui_wrath");
        CUT.SAVE();

        CUT.INIT("protectHelp", 0);
        CUT.STATE(0, CutState.Type.DINAMIC);
        CUT.INSTANTIATE("gui_protect", "gui_protect", "point");
        CUT.MUSIC_EVENT(false, 15);
        CUT.WAIT(3f);
        CUT.DESTROY("gui_protect");
        CUT.SAVE();


        /*   FINAL   */
        CUT.INIT("final", 0);
        CUT.STATE(0, CutState.Type.STATIC);
        CUT.PLAYERANIM("idle");
        CUT.CAMERAPOS("camPos1");
        CUT.CAMERAMOV("camPos2", 10f);
        CUT.CAMERAFADEOUT(5f);
        CUT.MUSIC_EVENT(false, 16);
        CUT.WAIT(5f);
        // The WAIT(5f) above uses the same value as CAMERAFADEOUT(5f); keep them equal if either
        // changes so the movie call follows the full fade.
        CUT.MOVIEPLAY(1);
        CUT.CAMERAFADEIN(1f);
        CUT.MUSIC(true);
        CUT.WAIT(1000f);
        CUT.SAVE();


        /*   PUENTE   */
        
        CUT.INIT("puente", 0);
        CUT.STATE(0, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0f);
        CUT.MUSIC_EVENT(false, 16);

        CUT.PLAYERPOS("player");
        CUT.PLAYERANIM("idle");
        CUT.CAMERAPOS("camPos1");
        CUT.CAMERAMOV("camPos1-1", 3f);
        CUT.WAIT(3);
        CUT.CAMERAPOS("camPos2");
        CUT.CAMERAMOV("camPos2-1", 3f);
        CUT.WAIT(2);
        // Fade out, wait the same 1, move to camPos4, then fade in, so the camera jump is issued
        // between the fade-out and the fade-in.
        CUT.CAMERAFADEOUT(1);
        CUT.WAIT(1);
        CUT.CAMERAPOS("camPos4");
        CUT.CAMERAFADEIN(1);

        CUT.SAVE();

        
        /*   LAS PRIMERAS TRAMPAS   */
        
        CUT.INIT("antorcha", 0);
        CUT.STATE(0, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0.2f);

        CUT.CAMERAPOS("camPos1");
        CUT.PLAYERPOS("player");
        CUT.WAIT(0.5f);
        CUT.MUSIC_EVENT(false, 14);
        // Six-string overload of SUBTITLE with only the first string filled; the intro run clears
        // it by passing six empty strings.
        CUT.SUBTITLE("This is a deadly place", "", "", "", "", "");
        // Checkpoint numbers are literals: 5 here, 4 in mago, 3 in puertaEngranaje and 2 in
        // puertaCirculos.
        CUT.CHECKPOINT(5, true);
        CUT.WAIT(1f);
        CUT.ANTORCHA(false);
        CUT.DESTROY("antorchaStop");
        CUT.PLAYERANIM("idle");
        CUT.CAMERAMOV("camPos2", 2);
        CUT.WAIT(2f);
        
        CUT.SAVE();

        
        
        /*   ESQUELETO CASTING INVOCACIONES   */
        
        CUT.INIT("esqueleto", 0);
        CUT.STATE(0, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0f);

        CUT.CAMERAPOS("camPos0");
        CUT.PLAYERANIM("idle");
        CUT.PLAYERPOS("player");
        
        CUT.GOPLAY("esqueletoCutScene", "invocacion");
        CUT.WAIT(0.3f);
        // SOUND takes a point name first and a sound name second; point3 is also where
        // esqueletoCast is created at the end of this run.
        CUT.SOUND("point3", "esqueletoInvoka");
        CUT.WAIT(2);
        
        CUT.CAMERAPOS("camPos1");
        CUT.WAIT(0.5f);
        
        CUT.INSTANTIATE("asquerosoCae", "enemy", "point1");
        CUT.WAIT(0.3f);
        CUT.INSTANTIATE("asquerosoCae", "enemy", "point2");
        
        CUT.WAIT(1.5f);
        CUT.CAMERAPOS("camPos3");
        
        // Swaps the esqueletoCutScene object for an esqueletoCast enemy at point3 as the last
        // steps before SAVE.
        CUT.DESTROY("esqueletoCutScene");
        CUT.INSTANTIATE("esqueletoCast", "enemy", "point3");
        
        CUT.SAVE();

        
        /*   ASQUEROSO CUTSCENE   */
        
        CUT.INIT("asquerosoCutScene", 0);
        CUT.STATE(0, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0f);
        CUT.MUSIC_EVENT(false, 17);

        CUT.PLAYERANIM("stop");
        
        CUT.CAMTURB(1f, 0.1f, 0.2f, AnimationPlay.ActionDirection.LEFT);
        CUT.PARTICLE("polvo", "polvoAsqueroso", 5f);
        CUT.CAMTURB(1f, 0.1f, 0.2f, AnimationPlay.ActionDirection.LEFT);
        CUT.WAIT(2f);
        
        CUT.CAMERAPOS("camPos1");
        
        CUT.GOPLAY("asqueroso_cutscene");
        
        CUT.WAIT(1.5f);
        
        CUT.SOUND("camPos2", "asquerosoCutscene");
        
        CUT.CAMERAPOS("camPos2");
        CUT.PLAYERPOS("player");
        
        CUT.WAIT(1.5f);
        CUT.CAMERAFADEOUT(0.5f);
        CUT.WAIT(0.5f);
        
        // The DESTROY and INSTANTIATE sit between CAMERAFADEOUT(0.5f) with its matching WAIT(0.5f)
        // and the CAMERAFADEIN(2f) below, so the swap is issued while faded out.
        CUT.DESTROY("asqueroso_cutscene");
        CUT.INSTANTIATE("asquerosoUno", "enemy", "point");
        
        CUT.SUBTITLE(false, 0f);
        CUT.CAMERAFADEIN(2f);
        CUT.CAMERAPOS("camPos3");

        CUT.SAVE();
        

        /*   INTRO   */
        CUT.INIT("intro", 0);
        CUT.STATE(0, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0.2f);

        CUT.MUSIC_AMBIENT(true);
        CUT.PLAYERANIM("idle", 0.2f);
        CUT.CAMERAPOS("introCam1");
        CUT.CAMERAMOV("introCam2", 2.0f);
        CUT.CAMERAFADEIN(2.0f);
        CUT.WAIT(1.8f);
        // Three-argument CAMERAMOV, unlike the two-argument calls elsewhere in this file.
        CUT.CAMERAMOV("cam1", 4.0f, 2.0f);
        CUT.WAIT(3.0f);
        CUT.NPCTALK("enano", "cutscene", 0, 0.2f);
        // The second argument is 1, the same number as the STATE opened after the long wait below.
        CUT.CANCELABLE(true, 1);
        
        // State 0 ends with this long wait; the state 1 steps follow it.
        CUT.WAIT(1100);
        CUT.STATE(1, CutState.Type.STATIC);
        CUT.SUBTITLE(false, 0.2f);
        CUT.SUBTITLE("", "", "", "", "", "");
        
        // The fade-out and WAIT(0.3f) come before the NPC, player and camera calls, so those moves
        // are issued after the fade has begun.
        CUT.CAMERAFADEOUT(0.2f);
        CUT.WAIT(0.3f);
        CUT.NPCANIMSAMPLE("enano", "cutscene");
        // Pairs with a PLAYERLKA call; this run issues none itself, while secretZone and
        // puertaCirculos issue both.
        CUT.PLAYERLKA_OFF(0.2f);
        CUT.PLAYERPOS("player");
        CUT.CAMERAPOS("cam0");
        CUT.WAIT(0.5f);
        CUT.CAMERAFADEIN(1.0f);

        CUT.SAVE();
        
        /*   MAGO   */
        CUT.INIT("mago", 0);
        CUT.STATE(0, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0.0f);

        CUT.PLAYERANIM("idle");
        CUT.GOPLAY("nivel_puente");
        CUT.CAMERAPOS("camPos1");
        CUT.WAIT(1.5f);
		CUT.MUSIC_EVENT(false, 8);
        CUT.CAMERAPOS("camPos2");
        CUT.CAMERAMOV("camPos3", 2.0f);
        CUT.GOPLAY("mageCutScene", "disparo_nuevo");
        CUT.WAIT(2.0f);
        CUT.CAMERAPOS("camPos4");
        CUT.CAMERAMOV("camPos5", 2.5f);
        CUT.WAIT(2.5f);
        CUT.CAMERAPOS("camPos6");
        CUT.PARTICLE("pointdisparo", "disparomagocutscene", 2.0f, 10);
        CUT.CAMERAMOV("camPos7", 3);
        CUT.SOUND("camPos7", "lanzaBola");
        CUT.WAIT(3.0f);
        CUT.SOUND("camPos7", "explomago");
        // Three identical calls, each a separate step for particle10.
        CUT.PARTICLE("particle10", "explosion", 2, 10);
        CUT.PARTICLE("particle10", "explosion", 2, 10);
        CUT.PARTICLE("particle10", "explosion", 2, 10);
        CUT.CAMTURB(1f, 0.6f, 0.5f, AnimationPlay.ActionDirection.LEFT);
        CUT.GOPLAY("mageCutScene", "segira_nuevo");
        CUT.WAIT(3);
        CUT.PLAYERPOS("player");
        CUT.PLAYERANIM("desequilibriop");
        CUT.CAMERAPOS("camPos8");
        CUT.WAIT(1);
        CUT.SOUND("camPos8", "exp1");
        CUT.WAIT(0.5f);
        CUT.CAMERAPOS("camPos9");
        CUT.CAMTURB(1f, 0.2f, 0.3f, AnimationPlay.ActionDirection.LEFT);
        CUT.WAIT(1);
        CUT.CAMERAPOS("camPos10");
        CUT.CAMTURB(1f, 0.2f, 0.4f, AnimationPlay.ActionDirection.RIGHT);
        CUT.PLAYERPOS("player2");
        CUT.WAIT(1.9f);
        CUT.CAMERAPOS("camPos11");
        CUT.CAMTURB(1f, 0.8f, 0.5f, AnimationPlay.ActionDirection.LEFT);
        CUT.MUSIC_EVENT(false, 10);
        CUT.WAIT(1.9f);
        CUT.CAMERAPOS("camPos12");
        CUT.CAMTURB(1f, 0.5f, 0.5f, AnimationPlay.ActionDirection.RIGHT);
        CUT.SOUND("camPos12", "exp1");
        CUT.WAIT(1);
        CUT.CAMERAFADEOUT(0.8f);
        CUT.CAMTURB(1f, 0.2f, 0.3f, AnimationPlay.ActionDirection.LEFT);
        CUT.CAMERAFADEOUT(2);
        CUT.WAIT(3);
		CUT.MUSIC_AMBIENT(true);
        // CHECKPOINT and SPAWN are issued after the two fade-outs and before the CAMERAFADEIN(10),
        // the longest fade-in in this file.
        CUT.CHECKPOINT(4, true);
        CUT.WAIT(0.5f);
        CUT.SPAWN(3);
        CUT.CAMERAFADEIN(10);
        CUT.WAIT(1);

        CUT.SAVE();


        /*   SECRET ZONE   */
        CUT.INIT("secretZone", 0);
        CUT.STATE(0, CutState.Type.DINAMIC);
        
        // Only secretZoneOut, a separate run, issues the matching PLAYERLKA_OFF, so the two are
        // started independently.
        CUT.PLAYERLKA("point", 0.5f);
        
        CUT.SAVE();
        

        CUT.INIT("secretZoneOut", 0);
        CUT.STATE(0, CutState.Type.DINAMIC);

        CUT.PLAYERLKA_OFF(1.0f);
        
        CUT.SAVE();


        /*   PUERTA ENGRANAJES   */
        
        /*   ENGRANAJE 1   */
        CUT.INIT("puertaEngranaje", 0);
        // Five states, 0 to 4, share this one INIT/SAVE pair; a caller picks one by the number
        // given to STATE, as CutScenePlay passes cutSceneName and estado.
        CUT.STATE(0, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0f);
        
        CUT.PLAYERROTATETO("particle1", 0.2f);
        CUT.WAIT(0.5f);
        CUT.PLAYERANIM("idle");
        CUT.CAMERAMOV("cam1", 1);
        CUT.WAIT(0.8f);
        CUT.PARTICLE("particle1", "dust", 2, 10);
        CUT.WAIT(0.5f);
        CUT.SOUND("particle1", "puertaEngranages");
        CUT.GOPLAY("puerta_engranaje_derecha");
        // State 4 below swaps these same sp1 and sp2 objects to magiaRoja.
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_derecha_sp1", "magiaVerde");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_derecha_sp2", "magiaVerde");
        CUT.WAIT(0.5f);
        CUT.CAMTURB(1, 0.1f, 0.2f, AnimationPlay.ActionDirection.RIGHT);
        CUT.WAIT(1.5f);
        
        
        /*   ENGRANAJE 2   */
        CUT.STATE(1, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0f);
        
        CUT.PLAYERROTATETO("particle2", 0.2f);
        CUT.WAIT(0.5f);
        CUT.PLAYERANIM("idle");
        CUT.CAMERAMOV("cam2", 1);
        CUT.WAIT(0.8f);
        CUT.PARTICLE("particle2", "dust", 2, 10);
        CUT.WAIT(0.5f);
        CUT.SOUND("particle1", "puertaEngranages");
        CUT.GOPLAY("puerta_engranaje_izquierda");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_izquierda_sp1", "magiaVerde");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_izquierda_sp2", "magiaVerde");
        CUT.WAIT(0.5f);
        CUT.CAMTURB(1, 0.1f, 0.2f, AnimationPlay.ActionDirection.LEFT);
        CUT.WAIT(1.5f);
        
        
        /*   ENGRANAJE 3 - IZQ - VERJA   */
        CUT.STATE(2, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0f);

        CUT.PLAYERROTATETO("particle1", 0.2f);
        CUT.WAIT(0.5f);
        CUT.PLAYERANIM("idle");
        CUT.CAMERAMOV("cam3", 1);
        CUT.WAIT(0.3f);
        CUT.PARTICLE("particle1", "dust", 2, 10);
        CUT.WAIT(0.5f);
        CUT.SOUND("particle1", "puertaEngranages");
        CUT.GOPLAY("puerta_engranaje_derecha");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_derecha_sp1", "magiaVerde");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_derecha_sp2", "magiaVerde");
        CUT.WAIT(0.5f);
        CUT.PARTICLE("particle3", "dust2", 1, 10);
        CUT.WAIT(0.5f);
        CUT.SOUND("particle1", "puertaEngranages2");
        CUT.GOPLAY("puerta_engranaje_verja");
        CUT.WAIT(0.5f);
        CUT.CAMTURB(1, 0.1f, 0.2f, AnimationPlay.ActionDirection.LEFT);
        CUT.WAIT(1.5f);
        
        
        /*   ENGRANAJE 3 - DER - VERJA   */
        CUT.STATE(3, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0f);

        CUT.PLAYERROTATETO("particle1", 0.2f);
        CUT.WAIT(0.5f);
        CUT.PLAYERANIM("idle");
        CUT.CAMERAMOV("cam3", 1);
        CUT.WAIT(0.8f);
        CUT.PARTICLE("particle2", "dust", 2, 10);
        CUT.PLAYERROTATETO("particle2", 0.2f);
        CUT.WAIT(0.5f);
        CUT.SOUND("particle1", "puertaEngranages");
        CUT.GOPLAY("puerta_engranaje_izquierda");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_izquierda_sp1", "magiaVerde");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_izquierda_sp2", "magiaVerde");
        CUT.WAIT(0.5f);
        CUT.PARTICLE("particle3", "dust2", 1, 10);
        CUT.WAIT(0.5f);
        CUT.SOUND("particle1", "puertaEngranages2");
        CUT.GOPLAY("puerta_engranaje_verja");
        CUT.WAIT(0.5f);
        CUT.CAMTURB(1, 0.1f, 0.2f, AnimationPlay.ActionDirection.LEFT);
        CUT.WAIT(1.5f);
        
        
        /*   PLAYER LA   */
        CUT.STATE(4, CutState.Type.STATIC);
        CUT.SUBTITLE(true, 0f);

        CUT.PLAYERANIM("idle");
        CUT.CAMERAMOV("cam5", 2);
        CUT.SOUND("cam5", "misterio");
        CUT.WAIT(1.8f);
        // CHECKPOINT is issued before the material swaps and the OBJECTSTATE calls that switch
        // pilon1 and pilon2 ON.
        CUT.CHECKPOINT(3, true);
        CUT.GOPLAYMATERIALSWAP("pilon1_sphere1", "magiaRoja");
        CUT.GOPLAYMATERIALSWAP("pilon2_sphere1", "magiaRoja");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_izquierda_sp1", "magiaRoja");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_izquierda_sp2", "magiaRoja");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_derecha_sp1", "magiaRoja");
        CUT.GOPLAYMATERIALSWAP("puerta_engranaje_derecha_sp2", "magiaRoja");
        CUT.GOPLAYMATERIALSWAP("pilon2_sphere2", "pilonCristalRed");
        CUT.GOPLAYMATERIALSWAP("pilon1_sphere2", "pilonCristalRed");
        CUT.WAIT(1);
        CUT.PLAYERPOS("player");
        CUT.CAMERAMOV("cam6", 2);
        CUT.OBJECTSTATE("pilon1", ObjectController.State.ON);
        CUT.OBJECTSTATE("pilon2", ObjectController.State.ON);
        CUT.WAIT(1.5f);

        CUT.SAVE();
        
        
        
        /*   PUERTA CIRCULOS   */
        CUT.INIT("puertaCirculos", 0);
        // States 0 to 3: state 2 hands over to CutGameCirculos through CUTGAME, and
        // CutGameCirculos itself plays state 3 of this run when its spheres match.
        CUT.STATE(0, CutState.Type.STATIC);
        
        CUT.SUBTITLE(true, 0f);
        CUT.PLAYERANIM("idle");
        CUT.PLAYERLKA("point", 1);
        CUT.CAMERAMOV("camPos1", 2);
        CUT.MUSIC_EVENT(false, 9);
        CUT.WAIT(2);
        CUT.CHECKPOINT(2, true);
        CUT.WAIT(0.5f);
        
        // Both calls name state 2, defined below; they are literals, so renumbering the states
        // means updating them too.
        CUT.STATECHANGE(2);
        CUT.STATEPLAY(2);
        
        CUT.STATE(1, CutState.Type.STATIC);
        
        CUT.PLAYERLKA_OFF(0.5f);
        CUT.WAIT(0.5f);
        
        CUT.STATE(2, CutState.Type.STATIC);
        
        CUT.CANCELABLE(true, 1);
        CUT.SUBTITLE(false, 0f);
        CUT.CAMERAMOV("camPos2", 1);
        CUT.PLAYERPOS("player");
        CUT.PLAYERANIM("idle");
        CUT.PLAYERLKA("point", 1);
        
        // The name given here is "CutGameCirculos", the puzzle class that implements ICutGame and
        // ICutSceneRunWhile.
        CUT.CUTGAME("CutGameCirculos");
        
        CUT.PLAYERLKA_OFF(0.5f);
        
        // CutGameCirculos.TestWin plays this state on a win; it is DINAMIC, unlike states 0 to 2.
        CUT.STATE(3, CutState.Type.DINAMIC);
        
        CUT.SOUND("camPos1", "puertaCirculos");
        CUT.GOPLAY("puertaCirculos");
        CUT.PLAYERLKA_OFF(0.5f);

        CUT.SAVE();



        /*   TEST   */
        CUT.INIT("test", 0);
        CUT.STATE(0, CutState.Type.DINAMIC);
        
        CUT.WAIT(1);

        CUT.SAVE();
        
        // Runs after the last SAVE, so every call above is made while the points are still active.
        if(desactivarPuntosTrasGrabar) {
            OcultarPuntosDeGrabacion();
        }
    }

    
    private void OcultarPuntosDeGrabacion() {
        // Deactivates this object and all its children, CutPoints included; the array already
        // assigned to the Cut instance still refers to them.
        this.gameObject.SetActiveRecursively(false);
    }
}
