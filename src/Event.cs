/*
 * Immutable record of the object that raised an event and its string type, handed to
 * ProcessHandler callbacks.
 */
using UnityEngine;

public delegate void ProcessHandler(Event e);

public class Event
{
	private Object _target;
	private string _eventType;

	public Event (Object go, string eventType) {
		_eventType = eventType;
		_target = go;
	}

	public Object target
	{
		get {
			return _target;
		}	
	}
	public string eventType
	{
		get {
			return _eventType;
		}
	}
}
