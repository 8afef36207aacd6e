/*
 * Counts time only after Play. Emission stops once duration passes, and the object is destroyed
 * once duration plus blendingOut passes. Play(2, 1) stops emission at 2 s and destroys at 3 s.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleEmitter))]
public class ParticleController : MonoBehaviour {
	private bool		started;
	private	float 		_duration;
	private	float 		_destroyTime;
	private float 		_currentTime;
	private	bool		_emitting;
	
	private ParticleEmitter _particleEmitter;	
	
	
	public	void Start(){
		_currentTime = 0;
		_emitting = true;
		
		_particleEmitter = GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;
	}
	
	public	void	Play(float duration, float blendingOut){
		_duration = duration;
		_destroyTime = _duration + blendingOut;
		started = true;
	}
	
	void	Update(){
		if ( started ) {
			_currentTime += Time.deltaTime;
			
			if ( _currentTime > _duration ) {
				if (_currentTime > _destroyTime) {
					Destroy(gameObject);
				} else {
					if ( _emitting ) {
						_emitting = false;
						_particleEmitter.emit = false;
					}
				}
			}			
			
		}
	}
}
