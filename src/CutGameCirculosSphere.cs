/*
 * A clickable sphere holding one of three states that raises a "change" event on mouse-down; its
 * listener, not the sphere, changes the state.
 */
using UnityEngine;

public class CutGameCirculosSphere : MonoBehaviour, IEventDispatcher {
    public enum State {
        uno,
        dos,
        tres
    };
    
    private State _state;
    
    public static string EVENT_CHANGE = "change";
    
    private EventDispatcher _eventDispatcher;

    // Use this for initialization
    protected void Awake () {
        // Created in Awake so listeners added in another object's Start find it ready.
        _eventDispatcher = new EventDispatcher(this);
    }
    
    /// <summary>
    /// Unity calls this only for clicks on this object's collider.
    /// </summary>
    protected void OnMouseDown () {
        dispatchEvent(EVENT_CHANGE);
    }

    public State state {
        get {
            return _state;
        }
        set {
            _state = value;
        }
    }
    /* IEVENTDISPATCHER INTERFACE */
    public void AddEventListener(string eventType, ProcessHandler processHandler) {
        _eventDispatcher.AddEventListener(eventType, processHandler);
    }
    
    public void RemoveEventListener(string eventType, ProcessHandler processHandler) {
        _eventDispatcher.RemoveEventListener(eventType, processHandler);
    }
    
    public void dispatchEvent(string eventType) {
        _eventDispatcher.dispatchEvent(eventType);
    }
}
