/*
 * Schedules cutscene actions on an NPC's animation clip. Each CUT_ method builds a CutAEvent and
 * appends it to an array, which returns its index. The method then adds an AnimationEvent to the
 * named clip at the given time, with the index stored in floatParameter. When the clip reaches
 * that time, Unity calls AnimationEvent here, which turns the float back into the index and runs
 * the stored action. Start must fetch the managers before any CUT_ call, so subclasses call
 * base.Start first.
 */
using UnityEngine;

public class CutSceneEvent : MonoBehaviour {
	
	protected CutAEvent[]		_cutAEvent;
	protected GameManager		_gameManager;
	protected CutSceneManager	_cutSceneManager;
	protected Cut				_cut;
	
	protected	void Awake(){
		// An empty array makes the first registered action index 0.
		_cutAEvent = new CutAEvent[0];
	}

	public	void Start () {
		_gameManager = GameManager.GetInstance();
		_cutSceneManager = CutSceneManager.GetInstance();
		_cut = Cut.GetInstance();
	}
	
	/// <summary>
	/// Unity calls this by the name set in functionName, so that string and this method name must
	/// stay the same.
	/// </summary>
	public	void	AnimationEvent(AnimationEvent ae){
		// Small whole numbers survive the round trip through float exactly, so flooring returns
		// the stored index.
		int id = Mathf.FloorToInt(ae.floatParameter);
				
		CutAEvent cae = GetCutAEvent(id);			
		cae.Run(_gameManager);
	}

	/// <summary>
	/// Grows the array by one on each call and copies the old entries. The old length becomes the
	/// new action's index: the third call returns 2.
	/// </summary>
	public	int	SetCutAEvent(CutAEvent cae){
		int index = _cutAEvent.Length;
		CutAEvent[] caeTemp = new CutAEvent[index+1];
		
		_cutAEvent.CopyTo(caeTemp,0);
		caeTemp[index] = cae;
		_cutAEvent = caeTemp;
		return index;
	}
	
	public	CutAEvent	GetCutAEvent(int index){
		// An index outside the array throws, so only ids returned by SetCutAEvent belong here.
		return _cutAEvent[index];
	}

	public	void	CUT_NPCANIM_SUBTITLE(string npcName, string animationName, float time, 
							string line1sp, string line1en, string line2sp, string line2en ){
		CutAEvent_Subtitle cae = new CutAEvent_Subtitle();
		cae.line1en = line1en;
		cae.line1sp = line1sp;
		cae.line2en = line2en;
		cae.line2sp = line2sp;
		
		int id = SetCutAEvent(cae);
		
		AnimationEvent ae = new AnimationEvent();
		ae.time = time;
		ae.functionName = "AnimationEvent";
		ae.floatParameter = id;
		
		NpcLipsync nl =_cutSceneManager.GetNpcController(npcName);
	
		// The named animation must exist on the NPC returned by the cutscene manager, or this
		// lookup fails before the event is added.
		nl.animation[animationName].clip.AddEvent(ae);
	}

	public	void	CUT_CUTSCENE_END(string npcName, string animationName, float time,
							string cutSceneName ){
		
		CutAEvent_End cae = new CutAEvent_End();
		cae.cutSceneName = cutSceneName;
		
		int id = SetCutAEvent(cae);
		
		AnimationEvent ae = new AnimationEvent();
		ae.time = time;
		ae.functionName = "AnimationEvent";
		ae.floatParameter = id;
		
		NpcLipsync nl =_cutSceneManager.GetNpcController(npcName);
	
		nl.animation[animationName].clip.AddEvent(ae);	
	}

	public	void	CUT_CAMERAPOS(string npcName, string animationName, float time,
							string cutSceneName, string pointName){
		
		// The point's pose is copied now, so moving the point later does not change the action.
		Transform point = _cut.Point(cutSceneName, pointName);
		
		CutAEvent_CameraPos cae = new CutAEvent_CameraPos();
		cae.position = point.position;
		cae.rotation = point.rotation;
		
		int id = SetCutAEvent(cae);
		
		AnimationEvent ae = new AnimationEvent();
		ae.time = time;
		ae.functionName = "AnimationEvent";
		ae.floatParameter = id;
		
		NpcLipsync nl =_cutSceneManager.GetNpcController(npcName);
	
		nl.animation[animationName].clip.AddEvent(ae);			
	}
	
	public	void	CUT_CAMERATURB(string npcName, string animationName, float time,
							float duration, float power, float rotation,
							AnimationPlay.ActionDirection direction){
		
		CutAEvent_CamTurb cae = new CutAEvent_CamTurb();
		cae.duration = duration;
		cae.power = power;
		cae.rotation = rotation;
		cae.direction = direction;
		
		int id = SetCutAEvent(cae);
		
		AnimationEvent ae = new AnimationEvent();
		ae.time = time;
		ae.functionName = "AnimationEvent";
		ae.floatParameter = id;
		
		NpcLipsync nl =_cutSceneManager.GetNpcController(npcName);
	
		nl.animation[animationName].clip.AddEvent(ae);			
	}
	
	public	void	CUT_GOPLAY(string npcName, string animationName, float time,
							string gameObjectName, string gameObjectAnimationName){
		
		CutAEvent_GoPlay cae = new CutAEvent_GoPlay();
		cae.gameObjectName = gameObjectName;
		cae.animationName = gameObjectAnimationName;
		
		int id = SetCutAEvent(cae);
		
		AnimationEvent ae = new AnimationEvent();
		ae.time = time;
		ae.functionName = "AnimationEvent";
		ae.floatParameter = id;
		
		NpcLipsync nl =_cutSceneManager.GetNpcController(npcName);
	
		nl.animation[animationName].clip.AddEvent(ae);			
	}
	
	public	void	CUT_CAMERAFADEOUT(string npcName, string animationName, float time,
							float blending){
		
		CutAEvent_CameraFadeOut cae = new CutAEvent_CameraFadeOut();
		cae.blending = blending;

		int id = SetCutAEvent(cae);
		
		AnimationEvent ae = new AnimationEvent();
		ae.time = time;
		ae.functionName = "AnimationEvent";
		ae.floatParameter = id;
		
		NpcLipsync nl =_cutSceneManager.GetNpcController(npcName);
	
		nl.animation[animationName].clip.AddEvent(ae);			
	}
	
	public	void	CUT_CAMERAFADEIN(string npcName, string animationName, float time,
							float blending){
		
		CutAEvent_CameraFadeIn cae = new CutAEvent_CameraFadeIn();
		cae.blending = blending;
			
		int id = SetCutAEvent(cae);
		
		AnimationEvent ae = new AnimationEvent();
		ae.time = time;
		ae.functionName = "AnimationEvent";
		ae.floatParameter = id;
		
		NpcLipsync nl =_cutSceneManager.GetNpcController(npcName);
	
		nl.animation[animationName].clip.AddEvent(ae);			
	}
		
	public	void	CUT_PARTICLE(string npcName, string animationName, float time,
							string cutSceneName, string particleName, 
							string pointName, float duration, float blendingOut){
		
		// The particle's position and rotation are also taken from the point now, not when the
		// event fires.
		Transform point = _cut.Point(cutSceneName, pointName);
		
		CutAEvent_Particle cae = new CutAEvent_Particle();
		cae.particleName = particleName;
		cae.duration = duration;
		cae.blendigOut = blendingOut;
		cae.position = point.position;
		cae.rotation = point.rotation;
		
		int id = SetCutAEvent(cae);
		
		AnimationEvent ae = new AnimationEvent();
		ae.time = time;
		ae.functionName = "AnimationEvent";
		ae.floatParameter = id;
		
		NpcLipsync nl =_cutSceneManager.GetNpcController(npcName);
	
		nl.animation[animationName].clip.AddEvent(ae);
	}
	
	public	void	CUT_PLAYERPOS(string npcName, string animationName, float time,
							string cutSceneName, string pointName){

		Transform point = _cut.Point(cutSceneName, pointName);
		
		CutAEvent_PlayerPos cae = new CutAEvent_PlayerPos();
		cae.position = point.position;
		cae.rotation = point.rotation;
		
		int id = SetCutAEvent(cae);
		
		AnimationEvent ae = new AnimationEvent();
		ae.time = time;
		ae.functionName = "AnimationEvent";
		ae.floatParameter = id;
		
		NpcLipsync nl =_cutSceneManager.GetNpcController(npcName);
	
		nl.animation[animationName].clip.AddEvent(ae);
	}
}
