/*
 * A volume slider drawn with the immediate-mode GUI: each OnGUI reads a horizontal scrollbar,
 * rounds it to an integer volume, pushes it to every listed SoundController and labels the number.
 * Start applies initial_volumen before the first draw.
 */
using UnityEngine;

public class Slider : MonoBehaviour {
	public Rect rect;
	public Rect txt_rect;
	
	public SoundController[] soundController;
	
	public int initial_volumen;
		
	
	public static string EVENT_CHANGE = "change";
	
	private float _value;
	
	private EventDispatcher _eventDispatcher;
	
	private bool _visible;
	
	private int _volumen;
	public int volumen{
		get{
			return _volumen;
		}
		set{
			_volumen = value;
			
			for(int i=0; i<soundController.Length; i++){
				soundController[i].SetVol(_volumen);
			}
		}
	}
	
	public bool visible{
		get{
			return _visible;
		}
		set{
			_visible = value;
		}
	}
	
	protected void Awake(){
		_eventDispatcher = new EventDispatcher(this);
		
		_visible = true;
	}
	
	protected void Start(){
		_value = initial_volumen;
		volumen = initial_volumen;
	}
	
	protected void OnGUI() {
		if(_visible){
			// With a thumb size of 1 over the range 0 to 11, the thumb reaches values from 0 to
			// 10; 6.6 rounds to volume 7.
			_value =  GUI.HorizontalScrollbar (rect, _value, 1, 0, 11);
			// The volume is pushed to every controller on each GUI event, not only when it
			// changes.
			volumen = Mathf.RoundToInt(_value);
		
			GUI.Label(txt_rect, "" + volumen);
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
