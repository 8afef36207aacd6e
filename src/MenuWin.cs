/*
 * Links one button whose press locks the cursor, loads the StartMenu scene and resets that button
 * to its OUT state.
 */
using UnityEngine;

public class MenuWin : MonoBehaviour {
	public Menu menuMain;
	public CameraFade cameraFade;
	public ButtonAnimated menu_btn;
	
	private void Start()
	{
		Screen.lockCursor = false;
		menu_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, new ProcessHandler(menuListener));

	}
	
	private void menuListener(Event e)
	{
		Screen.lockCursor = true;
		Application.LoadLevel("StartMenu");
		ButtonAnimated btn = (ButtonAnimated)e.target;
		btn.buttonState = ButtonAnimated.ButtonState.OUT;
	}
}
