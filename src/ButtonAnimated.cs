/*
 * Animated form of the GUI texture button: each state owns a ButtonTextures frame sequence, and
 * Update steps through the current one at its fps. Setting buttonState picks the sequence and
 * resets its frame index, play count and end flag, along with the shared frame timer. As in the
 * plain button, hover plays "over" and release dispatches "press". ButtonTextures holds both the
 * Inspector settings and the playback position, so a sequence restarts from its first frame
 * whenever its state is entered again.
 */
using UnityEngine;

[System.Serializable]
public class ButtonTextures{
	/// <summary>
	/// LOOP repeats without end, PLAY_NUM stops after playNum passes, and NONE stops after a single
	/// pass.
	/// </summary>
	public enum Type{LOOP, PLAY_NUM, NONE}
	
	public enum TypeEnd{END_WITH_START, NONE}; //NONE lo deja en el ultimo frame y para de reproducir el sprite
		
	public Texture[] textures;
	public int fps = 25;
	public Type type;
	public int playNum = 1;
	public TypeEnd typeEnd;
	
	/// <summary>
	/// Length of one frame in seconds; the default 25 fps gives 0.04. An fps of 0 gives infinity,
	/// so the timer never passes it and the frame never advances.
	/// </summary>
	public float secondsPerFrame{
		get{
			return 1f/fps;
		}
	}
	
	private bool _atTheEnd = false;
	public bool atTheEnd{
		get{
			return _atTheEnd;
		}
		set{
			_atTheEnd = value;
		}
	}
	
	private int _index = 0;
	public int index{
		get{
			return _index;
		}
		set{
			_index = value;
		}
	}
	
	private int _playCount = 0;
	public int playCount{
		get{
			return _playCount;
		}
		set{
			_playCount = value;
		}
	}
}

[RequireComponent(typeof(GUITexture))]
public class ButtonAnimated : MonoBehaviour, IEventDispatcher {
	public enum ButtonState{
		OFF,
		OUT,
		OVER,
		PRESS
	}
	
	public ButtonTextures texturesOff;
	public ButtonTextures texturesOut;
	public ButtonTextures texturesOver;
	public ButtonTextures texturesPress;
	
	public static string EVENT_ONPRESS = "press";
	
	private ButtonState _buttonState;
	public ButtonState buttonState{
		get{
			return _buttonState;
		}
		set{
			_buttonState = value;
			// Resetting the shared timer gives the new sequence a full first frame.
			_currentTime = 0;
			
			switch(_buttonState){
			case ButtonState.OFF:	
				_currentTextures = texturesOff;
				break;
				
			case ButtonState.OUT:	
				_currentTextures = texturesOut;
				break;
				
			case ButtonState.OVER:	
				_currentTextures = texturesOver;
			    _soundController.Play("over");
				break;
				
			case ButtonState.PRESS:
				_currentTextures = texturesPress;
				dispatchEvent(EVENT_ONPRESS);
				break;
			}
			
			_currentTextures.index = 0;
			_currentTextures.playCount = 0;
			_currentTextures.atTheEnd = false;
		}
	}
	
	private EventDispatcher _eventDispatcher;
	private ButtonTextures _currentTextures;
	
	private float _currentTime = 0;
	
	private SoundController _soundController;

	protected void Awake(){
		_eventDispatcher = new EventDispatcher(this);
		
		_soundController = GetComponent(typeof(SoundController)) as SoundController; 
		
		buttonState = ButtonState.OUT;
		active = true;
	}
	
	protected void Update(){
		// Once atTheEnd is set nothing more is drawn, so the last texture assigned stays on
		// screen.
		if(!_currentTextures.atTheEnd){
		
			// The current frame is drawn before the timer advances, so an index changed in this
			// call is shown on the next Update.
			guiTexture.texture = _currentTextures.textures[_currentTextures.index];
			
			_currentTime += Time.deltaTime;
			// At most one frame advances per Update, and leftover time is dropped by resetting to
			// 0 instead of subtracting the frame length.
			if(_currentTime > _currentTextures.secondsPerFrame){
				_currentTime = 0;
				
				_currentTextures.index ++;
				
				// Past the last frame the index wraps to 0 and one pass is counted; with playNum
				// 2, PLAY_NUM ends on the second wrap.
				if(_currentTextures.index >= _currentTextures.textures.Length){
					_currentTextures.index = 0;					
					_currentTextures.playCount ++;
					
					switch(_currentTextures.type){
					case ButtonTextures.Type.LOOP:
						break;
					
					case ButtonTextures.Type.NONE:
						_currentTextures.atTheEnd = true;
						break;
					
					case ButtonTextures.Type.PLAY_NUM:
						if(_currentTextures.playCount >= _currentTextures.playNum){
							_currentTextures.atTheEnd = true;
						}
						break;			
					}
				}
				
				// The index has wrapped to 0 here, so END_WITH_START shows the first frame; with
				// TypeEnd NONE the frame drawn at the top of this Update, the last one, remains.
				if(_currentTextures.atTheEnd && _currentTextures.typeEnd == ButtonTextures.TypeEnd.END_WITH_START){
					guiTexture.texture = _currentTextures.textures[_currentTextures.index];
				}
			}
		}
	}
	
	public virtual void OnMouseEnter(){
		if(active){
			buttonState = ButtonState.OVER;
		}
	}
	
	public virtual void OnMouseExit(){
		if(active){
			buttonState = ButtonState.OUT;
		}
	}
	
	public virtual void OnMouseUp(){
		if(active){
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
