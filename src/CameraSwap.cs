/*
 * Switches which of two cameras draws on top by giving it depth 1 and the other depth 0, caches
 * each camera's AudioListener in Start, and plays or stops an optional game-over animation.
 */
using UnityEngine;

public class CameraSwap : MonoBehaviour
{
	public Camera cameraInGame;
	public Camera cameraGameOver;
	public Animation gameOverAnimation;
	
	private AudioListener cameraInGame_audioListener;
	private AudioListener cameraGameOver_audioListener;
	
	void Start()
	{
		cameraInGame_audioListener=cameraInGame.GetComponent(typeof(AudioListener)) as AudioListener;
		cameraGameOver_audioListener=cameraGameOver.GetComponent(typeof(AudioListener)) as AudioListener;
	}
		
	#region play_state
	public void CamGame()
	{
		cameraInGame.depth=1;
		
		if(!cameraInGame_audioListener.enabled)
		{
			cameraInGame_audioListener.enabled=true;
		}
	
		// Unity's bool conversion is false for an unassigned or destroyed Animation, so a missing
		// animation is simply skipped.
		if(gameOverAnimation)
		{
			gameOverAnimation.Stop();
		}
	
		cameraGameOver.depth=0;
	}
	#endregion
	
	#region playMenus_state
	public void CamGameOver()
	{
		if(gameOverAnimation)
		{
			gameOverAnimation.Play();
		}
	
		cameraGameOver.depth=1;
		cameraInGame.depth=0;
	}
	#endregion
}
