/*
 * Defines cutscene actions as serializable objects. Each one holds its parameters and, when run,
 * forwards them to a camera, player, subtitle or cutscene member of the GameManager it is given.
 * CutSceneEvent builds these objects and runs them when animation events fire. The base Run only
 * logs an error, so every action must override it. Positions and rotations are plain copies taken
 * when the action is built.
 */
using UnityEngine;

[System.Serializable]
public class CutAEvent {
	public	virtual void Run(GameManager gameManager){
		Debug.LogError("Need Override !!!");
	}
}

//------------------------------------------

public class CutAEvent_CamTurb: CutAEvent {
	public	AnimationPlay.ActionDirection	direction;
	public	float	duration;
	public	float	power;
	public	float	rotation;
	
	public override void Run(GameManager gameManager){
		// Direction, duration, power and rotation are passed through unchanged; the turbulence
		// itself happens in the camera controller.
		gameManager.cameraController.DoTurbulence(direction, duration, power, rotation);
	}
}

//------------------------------------------

public class CutAEvent_CameraFadeIn : CutAEvent {
	public	float	blending;
	public override void Run(GameManager gameManager){
		gameManager.cameraFade.FadeIn(blending);
	}
}

//------------------------------------------

public class CutAEvent_CameraFadeOut : CutAEvent {
	public	float	blending;
	public override void Run(GameManager gameManager){
		gameManager.cameraFade.FadeOut(blending);
	}
}

//------------------------------------------

public class CutAEvent_CameraPos: CutAEvent {
	public	Vector3	position;
	public	Quaternion	rotation;
	
	public override void Run(GameManager gameManager){
		gameManager.cameraTransform.position = position;
		gameManager.cameraTransform.rotation = rotation;
	}
}

//------------------------------------------

public class CutAEvent_End : CutAEvent {
	public	string	cutSceneName;
	public	override void Run(GameManager gameManager){
		// Hands the cutscene name to the cutscene manager to finish that scene.
		gameManager.cutSceneManager.End(cutSceneName);
	}
}

//------------------------------------------

public class CutAEvent_GoPlay : CutAEvent {
	public	string	gameObjectName;
	public	string	animationName;
	public override void Run(GameManager gameManager){
		gameManager.cutSceneManager.PlayGO(gameObjectName,animationName);
	}
}

//------------------------------------------

public class CutAEvent_Particle: CutAEvent {
	public	string	particleName;
	public	Vector3 position;
	public	Quaternion rotation;
	public	float	duration;
	public	float	blendigOut;
	
	public	override void Run(GameManager gameManager){
		// The field name blendigOut is kept as spelled; it feeds the blending-out time of the
		// particle played at the stored pose.
		gameManager.cutSceneManager.PlayAt(particleName, position, rotation, duration, blendigOut);
	}
}

//------------------------------------------

public class CutAEvent_PlayerPos : CutAEvent {
	public	Vector3	position;
	public	Quaternion	rotation;

	public override void Run(GameManager gameManager){
		gameManager.playerTransform.position = position;
		gameManager.playerTransform.rotation = rotation;
	}
}

//------------------------------------------

public class CutAEvent_Subtitle : CutAEvent {
	public	string line1sp;
	public	string line2sp;
	public	string line1en;
	public	string line2en;

	public override void Run(GameManager gameManager){
		// The arguments are ordered Spanish and English for line one, then for line two, followed
		// by two empty strings.
		gameManager.MostrarSubtitulo( line1sp, line1en, line2sp, line2en, "", "");
	}
}
