/*
 * A GUI texture button with several looks: estateButton holds one texture set per named state,
 * currentState chooses the set and buttonStatus chooses the texture within it. While the component
 * is active, mouse enter, exit and release move buttonStatus between OUT, OVER and PRESS, and
 * PRESS dispatches "press" to listeners. Changing currentState redraws with the same status in the
 * new set.
 */
using UnityEngine;

[System.Serializable]
public class EstateButton{
	public string state;
	public Texture textureOff;
	public Texture textureOut;
	public Texture textureOver;
	public Texture texturePress;
}

[RequireComponent(typeof(GUITexture))]
public class ButtonState : MonoBehaviour, IEventDispatcher {
	public enum ButtonStatus{
		OFF,
		OUT,
		OVER,
		PRESS
	}
	
	public EstateButton[] estateButton;
	
	public static string EVENT_ONPRESS = "press";
	

	
	private int _currentState = 0;
	
	private ButtonStatus _buttonStatus;
	/// <summary>
	/// Private, so only Awake and the mouse handlers change the status.
	/// </summary>
	private ButtonStatus buttonStatus{
		get{
			return _buttonStatus;
		}
		set{
			_buttonStatus = value;
			
			switch(_buttonStatus){
			case ButtonStatus.OFF:	guiTexture.texture = estateButton[_currentState].textureOff; break;
			case ButtonStatus.OUT:	guiTexture.texture = estateButton[_currentState].textureOut; break;
			case ButtonStatus.OVER:	guiTexture.texture = estateButton[_currentState].textureOver; break;
			case ButtonStatus.PRESS:	
				guiTexture.texture = estateButton[_currentState].texturePress;
				dispatchEvent(EVENT_ONPRESS);
				break;
			}
		}
	}
	
	public int currentState{
		get{
			return _currentState;
		}
		// value must be a valid index into estateButton; the texture is re-picked for the current
		// status, and PRESS here only swaps the texture without firing another event.
		set{
			_currentState = value;
			
			switch(_buttonStatus){
			case ButtonStatus.OFF:	guiTexture.texture = estateButton[_currentState].textureOff; break;
			case ButtonStatus.OUT:	guiTexture.texture = estateButton[_currentState].textureOut; break;
			case ButtonStatus.OVER:	guiTexture.texture = estateButton[_currentState].textureOver; break;
			case ButtonStatus.PRESS:	guiTexture.texture = estateButton[_currentState].texturePress; break;
			}
		}
	}
	
	private EventDispatcher _eventDispatcher;

	protected void Awake(){
		_eventDispatcher = new EventDispatcher(this);
		
		// This runs while _currentState is still 0, so estateButton needs at least one entry
		// before Awake.
		buttonStatus = ButtonStatus.OUT;
		_currentState = 0;
		// Sets the inherited active flag; while it is false the mouse handlers do nothing.
		active = true;
	}
	
	public virtual void OnMouseEnter(){
		if(active){
			buttonStatus = ButtonStatus.OVER;
		}
	}
	
	public virtual void OnMouseExit(){
		if(active){
			buttonStatus = ButtonStatus.OUT;
		}
	}
	
	public virtual void OnMouseUp(){
		if(active){
			buttonStatus = ButtonStatus.PRESS;
		}
	}
	
	#region IEventDispatcher implementation

	public void AddEventListener (string eventType, ProcessHandler processHandler)
	{
		_eventDispatcher.AddEventListener(eventType, processHandler);
	}

	public void RemoveEventListener (string eventType, ProcessHandler processHandler)
	{
		_eventDispatcher.RemoveEventListener(eventType, processHandler);
	}

	public void dispatchEvent (string eventType)
	{
		_eventDispatcher.dispatchEvent(eventType);
	}

	#endregion
}
