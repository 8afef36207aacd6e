/*
 * Keeps listeners in two parallel lists where index i pairs an event type with its handler.
 * dispatchEvent builds one Event whose target is the owner given to the constructor and passes
 * that same instance to every handler registered for the type, in registration order.
 */
using UnityEngine;
using System.Collections;

public class EventDispatcher : IEventDispatcher
{
	private ArrayList _registerEvents;
	private ArrayList _processHandlers;
	private Object _go;
	
	public EventDispatcher(Object go) {
		_registerEvents = new ArrayList();
		_processHandlers = new ArrayList();
		_go = go;
	}
	
	/// <summary>
	/// Duplicates are kept, so a handler added twice runs twice per dispatch.
	/// </summary>
	public void AddEventListener(string eventType, ProcessHandler processHandler) {
		_registerEvents.Add(eventType);
		_processHandlers.Add(processHandler);
	}
	
	public void RemoveEventListener(string eventType, ProcessHandler processHandler) {
		for (int i = 0; i < _registerEvents.Count; i++) {
			// Delegate equality matches the same method on the same target; only the first
			// matching pair is removed.
			if (_registerEvents[i].ToString() == eventType && _processHandlers[i].Equals(processHandler)) {
				_registerEvents.RemoveAt(i);
				_processHandlers.RemoveAt(i);
				return;
			}
		}
	}
	
	public void dispatchEvent(string eventType) {
		Event eventObject = new Event(_go, eventType);
        for (int i = 0; i < _registerEvents.Count; i++)
        {
			if (_registerEvents[i].ToString() == eventType) {
				(_processHandlers[i] as ProcessHandler)(eventObject);
			}
        }
	}
	
}
