using UnityEngine;

[RequireComponent(typeof(GUITexture))]

public class SpriteAnimado : MonoBehaviour, IEventDispatcher {
	
	public enum Type{LOOP, PLAY_NUM, NONE} //NONE lo deja en el ultimo frame y para de reproducir el sprite
	public enum TypeEnd{END_WITH_START, NONE}; //NONE lo deja en el ultimo frame y para de reproducir el sprite
	
	public static string EVENT_ONCOMPLETE = "complete"; // La animacion se ha parado. Cuando la animacion es de tipo end none y se ha parado.
	public static string EVENT_ONCICLO = "ciclo"; // Pasa por un ciclo de animacion (tanto si es tipo loop como playnum se notifica en play ciclo.
	
	public Texture[] textures;
	public int fps = 25;
	public Type type;
	public int playNum = 1;
	public TypeEnd typeEnd;
	
	private float _secondsPerFrame;
	private float _currentTime = 0;
	private int _index = 0;
	private bool _atTheEnd = false;
	private int _playCount = 0;
	private bool _play = true;
	
	private EventDispatcher _eventDispatcher;
	
	protected void Awake(){
		_eventDispatcher = new EventDispatcher(this);
	}
	
	protected void Start(){
		_secondsPerFrame = 1f/fps;
		_currentTime = 0;
		_index = 0;
		_playCount = 0;
		_atTheEnd = false;
		_play = true;
	}
	
	public void Stop(){
		_play = false;
		active = false;
	}
	
	public void Stop(float fps){
		this.fps = Mathf.RoundToInt(fps);
		_secondsPerFrame = 1f/fps;
		_play = false;
		active = false;
	}
	
	public void Play(){
		_currentTime = 0;
		_index = 0;
		_playCount = 0;
		_atTheEnd = false;
		_play = true;
		active = true;
	}
	
	protected void Update(){
		if(_play && !_atTheEnd){
			_currentTime += Time.deltaTime;
			
			if(_currentTime > _secondsPerFrame){
				_currentTime = 0;
				
				_index ++;
				
				if(_index >= textures.Length){
					_index = 0;
					
					_playCount ++;
					
					switch(type){
					case Type.LOOP:
						dispatchEvent(EVENT_ONCICLO);
						break;
					
					case Type.NONE:
						_atTheEnd = true;
						break;
					
					case Type.PLAY_NUM:
						dispatchEvent(EVENT_ONCICLO);
						if(_playCount >= playNum){
							_atTheEnd = true;
						}
						break;			
					}
				}
				
				if(_atTheEnd){
					dispatchEvent(EVENT_ONCOMPLETE);
				
					if(typeEnd == TypeEnd.END_WITH_START){
						guiTexture.texture = textures[_index];
					}
				}else{
					guiTexture.texture = textures[_index];
				}
			}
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
