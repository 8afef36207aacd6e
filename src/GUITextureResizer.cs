/*
 * Keeps the GUI texture stretched over the whole screen, offset by half its size to centre it,
 * recomputed in OnGUI to follow size changes.
 */
using UnityEngine;

public class GUITextureResizer : MonoBehaviour {

	private void Awake () {
		guiTexture.pixelInset = new Rect(Screen.width*-0.5f,Screen.height*-0.5f,Screen.width,Screen.height);
	}
	
	private void OnGUI () {
		guiTexture.pixelInset = new Rect(Screen.width*-0.5f,Screen.height*-0.5f,Screen.width,Screen.height);
	}
}
