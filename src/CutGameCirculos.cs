/*
 * Runs a three-sphere puzzle: each click advances one sphere's state uno, dos, tres, back to uno,
 * plays that state's animation and a sound, and after the clip length plus 0.8 s checks whether
 * all three match their win states. _locked ignores clicks from one click until that check. A win
 * plays state 3 of "puertaCirculos" and clears _doorClosed so canRun turns false; otherwise the
 * mouse is given back, or the puzzle is hidden if escape was pressed meanwhile. isEnd shows the
 * puzzle on its first call and later returns true once after a win.
 */
using UnityEngine;

public class CutGameCirculos : MonoBehaviour, ICutGame, ICutSceneRunWhile {
    public CutGameCirculosSphere sphere_trigger1;
    public CutGameCirculosSphere sphere_trigger2;
    public CutGameCirculosSphere sphere_trigger3;

    /// <summary>
    /// Paired with sphere_triggerN by number: the trigger's state name is played as a clip, so each
    /// Animation needs clips named uno, dos and tres.
    /// </summary>
    public Animation sphere_animation1;
    public Animation sphere_animation2;
    public Animation sphere_animation3;

    public CutGameCirculosSphere.State sphere_animation1_start;
    public CutGameCirculosSphere.State sphere_animation2_start;
    public CutGameCirculosSphere.State sphere_animation3_start;

    /// <summary>
    /// TestWin requires all three triggers to equal these at once.
    /// </summary>
    public CutGameCirculosSphere.State sphere_animation1_win;
    public CutGameCirculosSphere.State sphere_animation2_win;
    public CutGameCirculosSphere.State sphere_animation3_win;

    /// <summary>
    /// True from a click until TestWin finishes without a win.
    /// </summary>
    private bool _locked;
    /// <summary>
    /// Starts true and is cleared only by a win; canRun returns it.
    /// </summary>
    private bool _doorClosed;
    private bool _visible;
    private bool _isEnd;
    private SoundController _soundController;
    private GameManager _gameManager;
    /// <summary>
    /// Records escape pressed while locked; TestWin then hides the puzzle instead of freeing the
    /// mouse.
    /// </summary>
    private bool _escapePressed;
    private CutSceneManager _cutSceneManager;
    
    protected void Start () {
        _escapePressed = false;
        _locked = false;
        _doorClosed = true;
        _visible = false;
        
        // Starts hidden until isEnd shows it; Update does not run while inactive, so escape is
        // only read while the puzzle is shown.
        this.gameObject.SetActiveRecursively(false);
        // One listener for all three; it tells them apart by e.target.name, so the trigger objects
        // must be named sphere1, sphere2 and sphere3.
        sphere_trigger1.AddEventListener(CutGameCirculosSphere.EVENT_CHANGE, sphereListener);
        sphere_trigger2.AddEventListener(CutGameCirculosSphere.EVENT_CHANGE, sphereListener);
        sphere_trigger3.AddEventListener(CutGameCirculosSphere.EVENT_CHANGE, sphereListener);

        sphere_trigger1.state = sphere_animation1_start;
        sphere_animation1.Play(sphere_animation1_start.ToString());
        sphere_trigger2.state = sphere_animation2_start;
        sphere_animation2.Play(sphere_animation2_start.ToString());
        sphere_trigger3.state = sphere_animation3_start;
        sphere_animation3.Play(sphere_animation3_start.ToString());
        
        // Sound indices: 0 to 2 for a click that misses that sphere's win state, 3 to 5 for one
        // that reaches it, 6 for a full win.
        _soundController = this.GetComponent(typeof(SoundController)) as SoundController;
        
        _gameManager = GameManager.GetInstance();
        _cutSceneManager = CutSceneManager.GetInstance();
    }
    
    protected void Update () {
        if(Input.GetButton("escape")) {
            if(_locked) {
                _escapePressed = true;
            } else {
                _gameManager.MouseShow(false);
                Screen.lockCursor = true;
                _visible = false;
                this.gameObject.SetActiveRecursively(false);
            }
        }
    }
    
    /// <summary>
    /// Example: sphere1 at uno becomes dos; sound 3 if dos is sphere_animation1_win, else 0; clip
    /// "dos" plays and TestWin runs after the clip length plus 0.8 s.
    /// </summary>
    private void sphereListener(Event e) {
        if(_locked) {
            return;
        }
        
        // Locks before any state change, and hides the mouse while the animation plays.
        _locked = true;
        Screen.lockCursor = true;
        _gameManager.MouseShow(false);
        switch(e.target.name) {
            case "sphere1":
            switch(sphere_trigger1.state) {
                case CutGameCirculosSphere.State.uno:
                this.sphere_trigger1.state = CutGameCirculosSphere.State.dos;
                break;
                
                case CutGameCirculosSphere.State.dos:
                this.sphere_trigger1.state = CutGameCirculosSphere.State.tres;
                break;
                
                case CutGameCirculosSphere.State.tres:
                this.sphere_trigger1.state = CutGameCirculosSphere.State.uno;
                break;
            }
            if (sphere_trigger1.state == sphere_animation1_win) {
                _soundController.Play(3);
            } else {
                _soundController.Play(0);
            }
            this.sphere_animation1.Play(this.sphere_trigger1.state.ToString());
            this.Invoke("TestWin", this.sphere_animation1.clip.length + 0.8f);
            
            break;
        
            case "sphere2":
            switch(sphere_trigger2.state) {
                case CutGameCirculosSphere.State.uno:
                this.sphere_trigger2.state = CutGameCirculosSphere.State.dos;
                break;
                
                case CutGameCirculosSphere.State.dos:
                this.sphere_trigger2.state = CutGameCirculosSphere.State.tres;
                break;
                
                case CutGameCirculosSphere.State.tres:
                this.sphere_trigger2.state = CutGameCirculosSphere.State.uno;
                break;
            }
            if (sphere_trigger2.state == sphere_animation2_win) {
                _soundController.Play(4);
            } else {
                _soundController.Play(1);
            }
            this.sphere_animation2.Play(this.sphere_trigger2.state.ToString());
            this.Invoke("TestWin", this.sphere_animation2.clip.length + 0.8f);
            
            break;
            
            case "sphere3":
            switch(sphere_trigger3.state) {
                case CutGameCirculosSphere.State.uno:
                this.sphere_trigger3.state = CutGameCirculosSphere.State.dos;
                break;
                
                case CutGameCirculosSphere.State.dos:
                this.sphere_trigger3.state = CutGameCirculosSphere.State.tres;
                break;
                
                case CutGameCirculosSphere.State.tres:
                this.sphere_trigger3.state = CutGameCirculosSphere.State.uno;
                break;
            }
            if (sphere_trigger3.state == sphere_animation3_win) {
                _soundController.Play(5);
            } else {
                _soundController.Play(2);
            }
            this.sphere_animation3.Play(this.sphere_trigger3.state.ToString());
            this.Invoke("TestWin", this.sphere_animation3.clip.length + 0.8f);
            
            break;
        }
    }
    
    private void TestWin() {
        if(sphere_trigger1.state == sphere_animation1_win && sphere_trigger2.state == sphere_animation2_win && sphere_trigger3.state == sphere_animation3_win) {
            _soundController.Play(6);
            // State 3 is the DINAMIC state after CUTGAME in the puertaCirculos run.
            _cutSceneManager.Play("puertaCirculos", 3);
            _isEnd = true;
            _doorClosed = false;
        } else {
            if(_escapePressed) {
                _escapePressed = false;
                _gameManager.MouseShow(false);
                Screen.lockCursor = true;
                _visible = false;
                this.gameObject.SetActiveRecursively(false);
            } else {
                _gameManager.MouseShow(true);
                Screen.lockCursor = false;
            }
            // Reached only without a win, so after a win later clicks stay ignored.
            _locked = false;
        }
    }
    
    /* ICUTGAME INTERFACE */
    public bool isEnd() {
        // Hidden: show it, free the cursor, return false. Visible after a win: hide it and return
        // true once.
        if(!_visible) {
            Screen.lockCursor = false;
            _gameManager.MouseShow(true);
            _isEnd = false;
            _visible = true;
            this.gameObject.SetActiveRecursively(true);
        }
            
        else
        if(_isEnd) {
            _isEnd = false;
            _visible = false;
            Screen.lockCursor = true;
            _gameManager.MouseShow(false);
            this.gameObject.SetActiveRecursively(false);
            return true;
        }
        // Both paths reaching here leave _isEnd false, so this returns false.
        return _isEnd;
    }
    
    /* ICUTSCENERUNWHILE INTERFACE */
    public bool canRun() {
        return _doorClosed;
    }
}
