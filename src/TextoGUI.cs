/*
 * Draws a label with the given text and colour on each GUI pass, in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextoGUI : MonoBehaviour {
	public Rect rect;
	
	public string texto;
	
	public Color fontColor = Color.black;
	
	protected void OnGUI(){
		GUI.color = fontColor;
		
		GUI.Label(rect, texto);
	}
}
