/*
 * Switches the game between windowed and full screen each time the assigned button is pressed,
 * keeping the button's state in step with the screen mode.
 */
using UnityEngine;
public class FullScreenController : MonoBehaviour {
	public ButtonState fullScreenButton ;
	// Use this for initialization
	void Start () {
		// Start marks the button with the current screen mode, so the first press switches it.
		fullScreenButton.currentState = Screen.fullScreen ? 1 : 0 ;
		fullScreenButton.AddEventListener (ButtonState.EVENT_ONPRESS, pressListener);
	}
	
	void pressListener (Event e) {
		Debug.Log ("FullScreenListener "+fullScreenButton.currentState);

		if(fullScreenButton.currentState == 0){
			fullScreenButton.currentState = 1;
			Screen.fullScreen = true;
		}else{
			fullScreenButton.currentState = 0;
			Screen.fullScreen = false;
		}
	}
}
