/*
 * Plays an enemy's death: it picks the death animation, fires blood emitters either at once or
 * after per-emitter delays, plays the death sound, and in frenesy mode briefly slows time while
 * the music is muted. Die stores the animation and hit direction, then starts DieRalentizado. That
 * coroutine may swap the animation after wall probes, shows the immediate blood, arms Update for
 * delayed blood, and finally starts AutoDestroy. Die must run first, because the coroutine reads
 * _gameManager, which only Die sets.
 */
using UnityEngine;
using System.Collections;

public class EnemyDead : MonoBehaviour {
	public bool onlyCENTER = false;
	public float timeScaleReductor = 0.1f;
	public float timeScaleDuration = 0.2f;
	public float timeUnMuteBlending = 0.1f;
	public float rayAddY = 1; 
	public float rayDistance = 0.5f; 
	public float rayDistance_CENTER = 3; 
	public float rayDistance_RIGHT = 5; 
	public float rayDistance_LEFT = 5;
	public float dissaperTime = 3;
	public bool autoPlay;
	public SoundController soundController;
	public BloodEmitter[] bloodEmitter;
	public float[] bloodEmitterDelay;
	public LayerMask _levelCollision;
	
	private float _currentTime;
	private bool _die;
	private int _idbe; //ID de Blood Emitter
	private string _animationName;
	private AnimationPlay.ActionDirection _actionDirection;
	
	private GameManager _gameManager;
	
	private void Start() {
		_currentTime=0;
		_die = false;
		if (autoPlay) {
			Die("dead", AnimationPlay.ActionDirection.CENTER);
		}
	}
	
	private IEnumerator AutoDestroy() {
		yield return new WaitForSeconds(dissaperTime);	
		Destroy(gameObject);
	}
	
	private IEnumerator DieRalentizado() {
		// For a side hit, three parallel linecasts probe behind the enemy; if any reaches level
		// geometry closer than rayDistance_CENTER, the requested animation is replaced by plain
		// "dead". Example for LEFT, with forward (0,0,1) and right (1,0,0): nfwd is
		// (-0.71,0,0.71), so the probe end lies about (3.54,0,-3.54) from the origin, behind and
		// to the right.
		if (_actionDirection != AnimationPlay.ActionDirection.CENTER) {
			_levelCollision = GameManager.GetInstance().levelCollision;

			Vector3 rayOrigin = this.transform.position;
			rayOrigin.y += rayAddY;
			
			Vector3 fwd = this.transform.TransformDirection(Vector3.forward);
			Vector3 yawR = this.transform.TransformDirection(Vector3.right);
			
			Vector3 nfwd = fwd;
			Vector3 pc = (rayOrigin - nfwd*rayDistance_CENTER);
			
			if (!onlyCENTER) {
				if (_actionDirection == AnimationPlay.ActionDirection.LEFT) {
					nfwd = fwd - yawR;
					nfwd = nfwd.normalized;
					pc = (rayOrigin - nfwd*rayDistance_LEFT);
				} else {
					nfwd = fwd + yawR;
					nfwd = nfwd.normalized;
					pc = (rayOrigin - nfwd*rayDistance_RIGHT);
				}
			}
			
			// The end points are raised a further rayAddY above the start points, which already
			// carry rayAddY.
			pc.y += rayAddY;
			Vector3 pcr = pc + yawR*rayDistance;
			Vector3 pcl = pc - yawR*rayDistance;
			
			Vector3 posr = rayOrigin + yawR*rayDistance;
			Vector3 posl = rayOrigin - yawR*rayDistance;
			
			RaycastHit hitInfo;
			bool poscCheck = Physics.Linecast(rayOrigin, pc, out hitInfo, _levelCollision) ? hitInfo.distance < rayDistance_CENTER : false;
			bool posrCheck = Physics.Linecast(posr, pcr, out hitInfo, _levelCollision) ? hitInfo.distance < rayDistance_CENTER : false;
			bool poslCheck = Physics.Linecast(posl, pcl, out hitInfo, _levelCollision) ? hitInfo.distance < rayDistance_CENTER : false;
			
			if (poscCheck||posrCheck||poslCheck) {
				_animationName = "dead";
			}
		}
		
		_idbe = 0;
		// Emitters with a delay of zero or less fire now; _idbe indexes both arrays, so entries
		// are consumed in array order and Update resumes from the first unconsumed one.
		for (int i=0; i<bloodEmitterDelay.Length; i++) {
			if (bloodEmitterDelay[i]<=0) {
				bloodEmitter[_idbe].ShowParticle();
				_idbe++;
			}
		}
		
		if (_idbe<bloodEmitterDelay.Length) {
			_die = true;
		}
		
		soundController.Play("dead");
		animation.Play(_animationName);
		if (_gameManager.frenesy) {
			_gameManager.musicManager.MuteCombat();
			_gameManager.musicManager.MuteAmbient();
			_gameManager.musicManager.MusicalEvent(6, false);
			Time.timeScale = timeScaleReductor;
			// WaitForSeconds counts scaled time, so the real pause is timeScaleDuration divided by
			// timeScaleReductor: 0.2 / 0.1 gives 2 seconds.
			yield return new WaitForSeconds(timeScaleDuration);
			Time.timeScale = 1;
			_gameManager.musicManager.UnMuteAmbient(timeUnMuteBlending);
			_gameManager.musicManager.UnMuteCombat(timeUnMuteBlending);
		}
		
		StartCoroutine(AutoDestroy());
	}
	
	public void Die(string animationName, AnimationPlay.ActionDirection actionDirection) {
		_gameManager = GameManager.GetInstance();
		
		_animationName = animationName;
		_actionDirection = actionDirection;
		StartCoroutine(DieRalentizado());
	}
	
	protected void Update() {
		if (_die) {
			_currentTime+=Time.deltaTime;
			if (bloodEmitterDelay[_idbe]<_currentTime) { //Emision de particulas delay
				bloodEmitter[_idbe].ShowParticle();
				_idbe++;
				if (_idbe>=bloodEmitter.Length) {
					_die = false;
				}
			}
		}
	}
}
