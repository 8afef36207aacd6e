/*
 * Shows or hides a group of objects at once: the visible setter toggles each object's GUITexture,
 * GUIText, TextoGUI and Scroll, skipping any it lacks, and Start applies showMenu. Also runs in
 * the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Menu : MonoBehaviour {
	public GameObject[] go;
	private bool _visible;
	
	public bool showMenu = true;
	
	private void Start(){
		visible = showMenu;
	}
	
	public bool visible{
		set{
			_visible = value;
			
			// Every entry in go is dereferenced, so none may be null.
			for(int i=0; i<go.Length; i++){
				if(go[i].guiTexture){
					go[i].guiTexture.enabled = _visible;
				}
				if(go[i].guiText){
					go[i].guiText.enabled = _visible;
				}
				if(go[i].GetComponent(typeof(TextoGUI)) != null){
					((TextoGUI) go[i].GetComponent(typeof(TextoGUI))).enabled = _visible;
				}
				if(go[i].GetComponent(typeof(Scroll)) != null){
					((Scroll) go[i].GetComponent(typeof(Scroll))).visible = _visible;
				}
			}
		}
		get{
			return _visible;
		}
	}
}
