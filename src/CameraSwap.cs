using UnityEngine;

public class CameraSwap : MonoBehaviour
{
	public Camera cameraInGame;
	public Camera cameraGameOver;
	public Animation gameOverAnimation;
	
	private AudioListener camerInGame_audioListener;
	private AudioListener cameraGameOver_audioListener;
	
	void Start()
	{
		camerInGame_audioListener=cameraInGame.GetComponent(typeof(AudioListener)) as AudioListener;
		cameraGameOver_audioListener=cameraGameOver.GetComponent(typeof(AudioListener)) as AudioListener;
	}
		
	#region play_state
	public void CamGame()
	{
		cameraInGame.depth=1;
		
		if(!camerInGame_audioListener.enabled)
		{
			camerInGame_audioListener.enabled=true;
		}
	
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
