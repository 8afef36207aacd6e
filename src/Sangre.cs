/*
 * Fades one blood overlay in and out by changing its material alpha each frame, using a small
 * state machine that SangreManager drives through the state property. Turning ON enables the mesh,
 * plays the next sound in rotation and raises alpha to full. It then moves to REGENERATION, which
 * lowers alpha slowly (ten times slower during combat). Below 0.2 it calls
 * SangreManager.Regenerate and switches to OFF, which fades out the rest and disables the mesh.
 */
using UnityEngine;

public class Sangre : MonoBehaviour {	
	public enum State {
		NULL,
		OFF,
		ON,
		REGENERATION
	};
	public float fadeInSpeed = 0.5f;
	public float fadeOutSpeed = 0.5f;
	public float fadeRegSpeed = 0.01f;
	
	private GameManager.State 	_gameManagerState;
	private GameManager			_gameManager;
	private SangreManager		_sangreManager;
	private MeshRenderer		_sangreMesh;
	private State				_state;
	private bool				_update;
	private SoundController		_soundController;
	private int					_sound_id;
	private int					_sound_len;	
	private bool				_showHideState;
	
	void	Awake(){		
		_sound_id = 0;
		_update = false;
		
		_sangreMesh = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
		_soundController = GetComponent(typeof(SoundController)) as SoundController;
		_sound_len = _soundController.Length;
		
		// _state starts as NULL, its default value, so this assignment counts as a change and
		// starts a fade-out that ends with the mesh disabled.
		state = State.OFF;
	}
	
	void	Start () {
		_gameManager = GameManager.GetInstance();
		_sangreManager = SangreManager.GetInstance();
		
		_gameManagerState = _gameManager.state;
		
		_gameManager.AddEventListener(GameManager.EVENT_STATE, new ProcessHandler(stateChangeListener));
	}
	
	public void		Hide(){
		// Show restores this saved flag; if Show runs before any Hide, it disables the mesh,
		// because the flag defaults to false.
		_showHideState = _sangreMesh.enabled;
		_sangreMesh.enabled = false;
	}
	
	public void		Show(){
		_sangreMesh.enabled = _showHideState;
	}
	
	//	eventos
	void	stateChangeListener(Event e){
		// The cached state only picks the regeneration speed below; it is refreshed each time
		// GameManager raises its state event.
		_gameManagerState = _gameManager.state;
	}
	
	void	Update () {		
		// The fade speeds are subtracted or added once per frame, not per second: with fadeInSpeed
		// 0.5, alpha goes 0, 0.5, 1 over two frames.
		if ( _update ) {
			
			switch(_state) {
			case State.OFF:
				Color colorOff = _sangreMesh.material.color;
				float alphaOff = colorOff.a;
		
				alphaOff -= fadeOutSpeed;
				if(alphaOff <= 0) {
					alphaOff = 0;
				}
				
				colorOff.a = alphaOff;
				_sangreMesh.material.color = colorOff;
				
				if ( alphaOff == 0 ) {
					_sangreMesh.enabled = false;
					_update = false;
				}
				
				break;
				
			case State.ON:
				if ( !_sangreMesh.enabled ) {
					_sangreMesh.enabled = true;
					_soundController.Play( _sound_id );
					_sound_id++;
					if ( _sound_id >= _sound_len ) {
						_sound_id = 0;
					}
				}
				
				Color color = _sangreMesh.material.color;
				float alpha = color.a;

				alpha += fadeInSpeed;
				if(alpha >= 1) {
					alpha = 1;
				}
				
				color.a = alpha;
				_sangreMesh.material.color = color;
				
				if ( alpha == 1 ) {
					// Clearing _update here does not halt the machine, because the state setter
					// sets it true again whenever the state actually changes.
					_update = false;
					state = State.REGENERATION;
				}
				
				break;
				
			case State.REGENERATION:
				Color colorRegeneration = _sangreMesh.material.color;
				float alphaRegeneration = colorRegeneration.a;
				if(_gameManagerState == GameManager.State.COMBAT) {
					// With fadeRegSpeed 0.01, alpha falls from 1 to below 0.2 in about 80 frames,
					// or in about 800 frames during combat.
					alphaRegeneration -= (fadeRegSpeed/10);
				} else {
					alphaRegeneration -= fadeRegSpeed;
				}
				colorRegeneration.a = alphaRegeneration;
				_sangreMesh.material.color = colorRegeneration;
				
				if ( alphaRegeneration < 0.2 ) {
					_sangreManager.Regenerate();
					_update = false;
					state = State.OFF;
				}
				
				break;
			}
		}
	}
	
	public State state
	{
		get {
			return _state;
		}
	    set {
			if(_state != value) {
				_update = true;
		        _state = value;
			}
		}
	}
}
