/*
 * Drives a GUI texture button from mouse events: entering, leaving and releasing over it move it
 * between OUT, OVER and PRESS. The state setter swaps the texture, plays the "over" sound on hover
 * and dispatches "press" to listeners on release. Mouse events are ignored while buttonActive is
 * false. Awake must run before any mouse event, since it creates the dispatcher and fetches the
 * SoundController that the setter uses.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
public class Button : MonoBehaviour, IEventDispatcher {
	public enum ButtonState{
		OFF,
		OUT,
		OVER,
		PRESS
	}
	
	public bool activeOnAwake = true;
	
    public Texture textureOff;
	public Texture textureOut;
	public Texture textureOver;
	public Texture texturePress;
	
	public static string EVENT_ONPRESS = "press";
	
	private ButtonState _buttonState;
	public ButtonState buttonState{
		get{
			return _buttonState;
		}
		// PRESS dispatches its event synchronously, so listeners run inside this setter, and
		// texturePress stays on screen until another state is set.
		set{
			_buttonState = value;
			switch(_buttonState){
			case ButtonState.OFF:	guiTexture.texture = textureOff; break;
			case ButtonState.OUT:	guiTexture.texture = textureOut; break;
			case ButtonState.OVER:	guiTexture.texture = textureOver;
									_soundController.Play("over");
									break;
			case ButtonState.PRESS:	
				guiTexture.texture = texturePress;
				dispatchEvent(EVENT_ONPRESS);
				break;
			}
		}
	}
	
	private bool _buttonActive = false;
	public bool buttonActive{
		get{
			return _buttonActive;
		}
		// Only a change from inactive to active resets the texture to textureOut; turning the
		// button off leaves whatever texture is showing.
		set{
			if(!_buttonActive){
				if(value){
					guiTexture.texture = textureOut;
				}
			}
			_buttonActive = value;
		}
	}
	
	//esto seria en awake del prefab
	protected void Awake () {
		_eventDispatcher = new EventDispatcher(this);
		
		// OUT is set before the SoundController lookup below, which works because only OVER uses
		// the sound controller.
		buttonState = ButtonState.OUT;
		buttonActive = activeOnAwake;
		
		_soundController = GetComponent(typeof(SoundController)) as SoundController;
	}
	
	private EventDispatcher _eventDispatcher;
	private SoundController _soundController;
	
	public virtual void OnMouseEnter(){
		if(buttonActive){
			buttonState = ButtonState.OVER;
		}
	}
	
	public virtual void OnMouseExit(){
		if(buttonActive){
			buttonState = ButtonState.OUT;
		}
	}
	
	public virtual void OnMouseUp(){
		if(buttonActive){
			buttonState = ButtonState.PRESS;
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
