/*
 * Drives the player model's legacy Animation component, switching between looping locomotion clips
 * and one-shot "real-time" clips. Start sets wrap modes and layers for the looping clips. While
 * the controller is in a move, combat or special-effects state, Update either times the active
 * one-shot clip or cross-fades to walk or idle. The walk or idle choice follows the torch flag and
 * the sword hand. RTPlay starts a one-shot, and SetIdle or its timeout hands control back to
 * locomotion.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerController))]
public class PlayerAnimation : MonoBehaviour {
	
	public PlayerController playerController;
	
	public string ANIMATION_FRENESY = "frenesy";
	public float ANIMATION_FRENESY_BENDING = 0.2f;
	
	// escudo
	public string ANIMATION_PROTECTED_RIGHT = "protected";
	public float ANIMATION_PROTECTED_RIGHT_BLENDING = 0.3f;
	// escudo
	public string ANIMATION_PROTECTED_LEFT = "protected_left";
	public float ANIMATION_PROTECTED_LEFT_BLENDING = 0.3f;
	
	
	/// <summary>
	/// True while a one-shot clip owns the animation, which stops Update from cross-fading
	/// locomotion over it.
	/// </summary>
	private bool _rtPlaying;
	/// <summary>
	/// When set, Update never ends the one-shot on its own, so only SetIdle or the rtPlaying setter
	/// release it.
	/// </summary>
	private bool _rtPlaying_dontEnd;
	private float _currentTime;
	private CharacterController _characterController;
	public float blendingIdle = 0.3f;
	public float blendingWalk = 0.2f;
	public float blendingDefault = 0.2f;
	private Apos oldAp;
	private Apositions _currentAp;
	private int currentIndex; 
	private Matrix4x4 _rotateMatrix;
	private Quaternion _initialRotation;
	private GameManager _gameManager;
	private string _cutSceneAnimation;
	public AnimationPlay currentAnimation;
	// Use this for initialization
	void Start () {
		_gameManager = GameManager.GetInstance();
		_rtPlaying = false;
		_rtPlaying_dontEnd = false;
		
		if(playerController == null){
			playerController = GetComponent(typeof(PlayerController)) as PlayerController;
		}
		_characterController = playerController.GetComponent(typeof(CharacterController)) as CharacterController;
		
		// Stops every clip so that the settings below start from a clean state.
		animation.Stop();
		animation.wrapMode = WrapMode.Once;
		// escudos
		animation[ANIMATION_PROTECTED_RIGHT].wrapMode = WrapMode.Loop;
		animation[ANIMATION_PROTECTED_LEFT].wrapMode = WrapMode.Loop;
		
		// enabled animations
		animation["walk"].enabled = true;
		animation["idle"].enabled = true;
		
		animation["walk_espada_izquierda"].enabled = true;
		animation["idle_espada_izquierda"].enabled = true;
		animation["patadon"].enabled = true;
		
		animation["walk"].wrapMode = WrapMode.Loop;
		animation["idle"].wrapMode = WrapMode.Loop;
		animation["walk_espada_izquierda"].wrapMode = WrapMode.Loop;
		animation["idle_espada_izquierda"].wrapMode = WrapMode.Loop;
		animation["walk_antorcha"].wrapMode = WrapMode.Loop;
		animation["idle_antorcha"].wrapMode = WrapMode.Loop;
		
		// Layer -1 sits below the default layer 0, so one-shot clips on layer 0 take priority over
		// these looping clips while they are blended in.
		animation["walk"].layer = -1;
		animation["idle"].layer = -1;
		animation["walk_espada_izquierda"].layer = -1;
		animation["idle_espada_izquierda"].layer = -1;
		animation["walk_antorcha"].layer = -1;
		animation["idle_antorcha"].layer = -1;
		
		//escudos
		animation[ANIMATION_PROTECTED_RIGHT].layer = -1;
		animation[ANIMATION_PROTECTED_LEFT].layer = -1;

	}
	
	// Update is called once per frame
	void Update () {
		if ( playerController.state == GameManager.State.MOVE
			|| playerController.state == GameManager.State.COMBAT
			|| playerController.state == GameManager.State.SPECIAL_FX) {
			if(_rtPlaying){
				_currentTime = _currentTime + Time.deltaTime;
				
				// The clip is released one blend time before it ends, so the locomotion cross-fade
				// overlaps its tail. With duration 1.0 and blending 0.2, locomotion resumes after
				// 0.8 seconds.
				if(!_rtPlaying_dontEnd && _currentTime > (currentAnimation.duration - currentAnimation.blending)){
					_rtPlaying_dontEnd=false;
					_rtPlaying = false;
				}
			}else{
				// The sum of the absolute speeds is zero only when both axes are still, so any
				// movement on either axis picks the walk clip.
				float prod = Mathf.Abs(playerController.verticalSpeed) + Mathf.Abs(playerController.horizontalSpeed);
				if(_gameManager.antorcha){
					if(prod!=0){
						CrossFade("walk_antorcha");
					}else{
						CrossFade("idle_antorcha");
					}
				}else{
					if(prod != 0){
						if( playerController.swordHand == AnimationPlay.SwordHand.RIGHT_HAND ) {
							CrossFade("walk");
						}
						else {
							CrossFade("walk_espada_izquierda");
						}
					}else{
						if( playerController.swordHand == AnimationPlay.SwordHand.RIGHT_HAND ) {
							CrossFade("idle");
						}
						else {
							CrossFade("idle_espada_izquierda");
						}
					}
				}
			}
		}
	}
	
	public void SetIdle(){
		_rtPlaying_dontEnd = false;
		_rtPlaying = false;
	}
	
	public void SetFrenesy(){
		if( playerController.swordHand == AnimationPlay.SwordHand.RIGHT_HAND ) {
			CrossFade("idle");
		}
		else {
			CrossFade("idle_espada_izquierda");
		}
		
		// The idle cross-fade above gives the frenzy clip a resting base to blend from and to
		// return to.
		AnimationPlay frenesy = new AnimationPlay();
		frenesy.animation = ANIMATION_FRENESY;
		frenesy.blending = ANIMATION_FRENESY_BENDING;
		RTPlay(frenesy);
	}
	
	public void SetProtected(){
		AnimationPlay protect = new AnimationPlay();
		// A right sword hand selects the left protected clip, and any other hand selects the right
		// one.
		if( playerController.swordHand == AnimationPlay.SwordHand.RIGHT_HAND ) {
			protect.animation = ANIMATION_PROTECTED_LEFT;
			protect.blending = ANIMATION_PROTECTED_LEFT_BLENDING;
		}
		else {
			protect.animation = ANIMATION_PROTECTED_RIGHT;
			protect.blending = ANIMATION_PROTECTED_RIGHT_BLENDING;
		}
		// This flag is set before RTPlay, so the looping guard clip stays active until SetIdle
		// clears it.
		_rtPlaying_dontEnd = true;
		RTPlay(protect);
	}
	
	
	/// <summary>
	/// Only "idle" and "walk" get their own blend times. The left-hand and torch variants fall back
	/// to blendingDefault.
	/// </summary>
	public void CrossFade(string animation_name){
		float blending = blendingDefault;
		if(animation_name == "idle"){
			blending = blendingIdle;
		}else if(animation_name == "walk"){
			blending = blendingWalk;
		}		
		
		animation.CrossFade(animation_name, blending);
	}
	
	public void CrossFade(string animation_name, AnimationPlay[] acs){
		float blending = blendingDefault;
		// The blend time comes from the matching entry in acs, and blendingDefault is used when no
		// entry has this name.
		AnimationPlay ap = AnimationPlay.GetAnimationPlay(acs, animation_name);
		if(ap!=null){
			blending = ap.blending;
		}
		
		animation.CrossFade(animation_name, blending);
	}
	
	/// <summary>
	/// A duration of zero is replaced by the clip length, and this writes to the caller's object
	/// before the copy is taken.
	/// </summary>
	public void RTPlay(AnimationAttack ap){
		_rtPlaying=true;
		if(ap.duration == 0){
			ap.duration = animation[ap.animation].length;
		}
		currentAnimation = ap.GetCopy();
		_currentTime = 0;			
		// Stopping the clip first makes a repeated attack restart from its first frame instead of
		// continuing where it is.
		animation.Stop(currentAnimation.animation);
		animation.CrossFade(currentAnimation.animation,currentAnimation.blending);
	}
	
	/// <summary>
	/// Unlike the attack overload, this one does not stop the clip first, so a clip that is already
	/// playing keeps its current position.
	/// </summary>
	public void RTPlay(AnimationPlay ap){
		if(ap.duration == 0){
			ap.duration = animation[ap.animation].length;
		}
		currentAnimation = ap.GetCopy();
		_currentTime = 0;
		animation.CrossFade(currentAnimation.animation, currentAnimation.blending);
		_rtPlaying = true;
	}
	
	/// <summary>
	/// Cut-scene playback only records the clip name for cutSceneAnimation. It leaves the one-shot
	/// flags untouched.
	/// </summary>
	public void Animate(string animation_set, float time){
		_cutSceneAnimation = animation_set;
		animation.CrossFade(_cutSceneAnimation, time);
	}
	
	public float currentTime{
		get{
		return _currentTime;
		}
	}
		
	public bool rtPlaying{
		set{
		_rtPlaying = value;
		}
		get{
		return _rtPlaying;
		}
	}
	
	/// <summary>
	/// True only while a one-shot is active and the stored copy is an AnimationAttack.
	/// </summary>
	public bool attacking{
		get{
			if(_rtPlaying && currentAnimation is AnimationAttack)
				return true;
			else
				return false;
		}
	}
	public string cutSceneAnimation {
		get {
			return _cutSceneAnimation;
		}
	}
}
