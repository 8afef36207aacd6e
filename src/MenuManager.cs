/*
 * Drives the start menu. Start links each button's press event to a listener, requests a version
 * string and fades the camera in. Update points both head-look targets at the camera and moves the
 * GUI cursor texture to the mouse. Play, survival and Space stop the music, play sound 2 and load
 * a level after a one-second fade. The controls and about buttons, and their back buttons, swap
 * which menu is visible and play sound 1.
 */
using UnityEngine;
using System.Collections;

public class MenuManager : MonoBehaviour
{
	public GUIText guiVersion;
	public TextAsset lipDat;
	public string version = "1.25";
	public HeadLookController playerHeadLookController;
	public HeadLookController DemonioHeadLookController;
	public Transform camera;
	public SoundController soundController;
	public MusicController musicController;
	public Menu menuMain;
	public Menu menuControls;
	public Menu menuAbout;
	public CameraFade cameraFade;
	public Texture2D load;
	public Button play_btn;
	public Button survival_btn;
	public ButtonAnimated controls_btn;
	public ButtonAnimated about_btn;
	public ButtonAnimated exit_btn;
	public ButtonAnimated controls_menu_btn;
	public ButtonAnimated about_menu_btn;
	public GUITexture guiMouse;
	private bool _mouseShow;
	// Use this for initialization
	private void Start()
	{
		// Restores normal time scale and full listener volume on entering the menu.
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Debug.Log("StartMenu:: Welcome to UnderTown www.dalnedex.com");
		// The system cursor is hidden, and guiMouse is drawn in its place and moved each frame in
		// Update.
		Screen.showCursor = false;
		_mouseShow = true;
		guiMouse.enabled = true;
		
		// When the inspector fields are empty, the components on this same object are used.
		if (soundController == null)
		{
			soundController = transform.GetComponent(typeof(SoundController)) as SoundController;
		}
		
		if (musicController == null)
		{
			musicController = transform.GetComponent(typeof(MusicController)) as MusicController;
		}
		cameraFade.loading = false;
		Screen.lockCursor = true;
		play_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, new ProcessHandler(playListener));
		survival_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, new ProcessHandler(survivalListener));
		controls_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, new ProcessHandler(controlsListener));
		about_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, new ProcessHandler(aboutListener));
		controls_menu_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, new ProcessHandler(controlsMenuListener));
		about_menu_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, new ProcessHandler(aboutMenuListener));
		exit_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, new ProcessHandler(exitListener));
		// The request runs as a coroutine, so Start carries on while it waits.
		StartCoroutine(GetVersion());
		cameraFade.FadeIn (10f);
		cameraFade.showDeadTexture = false;
		Screen.lockCursor = false;
	}
	
	protected void Update()
	{
		// Both heads track the camera position every frame.
		playerHeadLookController.target = camera.transform.position;
		DemonioHeadLookController.target = camera.transform.position;
		Vector3 mouse = Input.mousePosition;
		// GUITexture positions are in viewport units from 0 to 1, so pixels are divided by the
		// screen size: a mouse at (960,540) on a 1920x1080 screen gives (0.5,0.5). The large z
		// puts the cursor in front of other GUI elements.
		mouse.x = mouse.x / Screen.width;
		mouse.y = mouse.y / Screen.height;
		mouse.z = 1000;
		guiMouse.transform.position = mouse;
		
		// Space starts the main game exactly like the play button.
		if (Input.GetButtonDown("Space"))
		{
			musicController.Stop();
			soundController.Play(2);
			Screen.lockCursor = true;
			StartCoroutine(LoadGame());
		}
	}
	
	private IEnumerator GetVersion()
	{
		guiVersion.text = "version "+version+" (getting version from dalnedex.com)";
		// The address is the text asset's content plus query parameters carrying the version, a
		// fixed number and the platform.
		WWW www = new WWW(lipDat.text+"?ve="+version+"&cl="+5550+"&pt="+Application.platform+"&ve="+version);
		yield return www;
		// The response body replaces the placeholder label text.
		guiVersion.text = www.data;
	}
	
	private void playListener(Event e)
	{
		musicController.Stop();
		soundController.Play(2);
		Screen.lockCursor = true;
		StartCoroutine(LoadGame());
	}
	
	private void survivalListener(Event e)
	{
		musicController.Stop();
		soundController.Play(2);
		Screen.lockCursor = true;
		StartCoroutine(LoadSurvival());
	}
	
	/// <summary>
	/// Waits as long as the one-second fade before setting the loading flag and loading the level,
	/// so the scene changes once the screen has faded.
	/// </summary>
	public IEnumerator LoadGame()
	{
		cameraFade.FadeOut (1f);
		yield return new WaitForSeconds(1f);
		cameraFade.loading = true;
		Application.LoadLevel("Level1");
	}
	
	public IEnumerator LoadSurvival()
	{
		cameraFade.FadeOut (1f);
		yield return new WaitForSeconds(1f);
		cameraFade.loading = true;
		Application.LoadLevel("Survival");
	}
	
	private void controlsListener(Event e)
	{
		soundController.Play(1);
		menuMain.visible = false;
		menuControls.visible = true;
		// The pressed button is set back to its OUT state because its menu is being hidden.
		ButtonAnimated btn = (ButtonAnimated)e.target;
		btn.buttonState = ButtonAnimated.ButtonState.OUT;
	}
	
	private void aboutListener(Event e)
	{
		soundController.Play(1);
		menuMain.visible = false;
		menuAbout.visible = true;
		ButtonAnimated btn = (ButtonAnimated)e.target;
		btn.buttonState = ButtonAnimated.ButtonState.OUT;
	}
	
	private void exitListener(Event e)
	{
		// Application.Quit has no effect when running in the editor.
		Application.Quit();
	}
	
	/// <summary>
	/// The back buttons undo controlsListener and aboutListener, showing the main menu again.
	/// </summary>
	private void controlsMenuListener(Event e)
	{
		soundController.Play(1);
		menuMain.visible = true;
		menuControls.visible = false;
		ButtonAnimated btn = (ButtonAnimated)e.target;
		btn.buttonState = ButtonAnimated.ButtonState.OUT;
	}
	
	private void aboutMenuListener(Event e)
	{
		soundController.Play(1);
		menuMain.visible = true;
		menuAbout.visible = false;
		ButtonAnimated btn = (ButtonAnimated)e.target;
		btn.buttonState = ButtonAnimated.ButtonState.OUT;
	}
}
