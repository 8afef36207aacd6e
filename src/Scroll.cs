/*
 * Draws a scrollable text log in a fixed area with the given skin; AddText and Talk append lines,
 * and visible gates all drawing, starting hidden and empty.
 */
using UnityEngine;

public class Scroll : MonoBehaviour {
	public GUISkin skin;
	public Vector2 layoutPosition;
	public Vector2 layoutSize;
	
	private Vector2 _scrollPosition;
	private string _text;
	private bool _visible;
	
	public bool visible{
		get{
			return _visible;
		}
		set{
			_visible = value;
		}
	}
	
	private void Start(){
		_visible = false;
		
		Clear();
	}
	
	public void Clear()
	{
		_text = "";
	}
	
	public void AddText(string text)
	{
		_text += text + "\n";
		// A huge y scrolls to the bottom, since the scroll view clamps it to the content height
		// when drawn, so the newest line is shown.
		_scrollPosition.y = 10000000000f;
	}
	
	public void Talk(string name, string text)
	{
		// Each line reads name, "> ", then text; Talk("A", "hi") appends "A> hi" and a newline.
		_text += name + "> " + text + "\n";
		_scrollPosition.y = 10000000000f;
	}
	
	void OnGUI()
	{
		if(_visible){
			GUI.skin = skin;
		
			GUILayout.BeginArea(new Rect(layoutPosition.x, layoutPosition.y, layoutSize.x, layoutSize.y));
			_scrollPosition = GUILayout.BeginScrollView(_scrollPosition,
				GUILayout.Width(layoutSize.x), GUILayout.Height(layoutSize.y));
			GUILayout.Label(_text);
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		
			if (GUILayout.Button("Add More Text"))
			{
				Talk("Ramiro", "hola");
			}
			if (GUILayout.Button("Clear"))
			{
				Clear();
			}
		}
		
		
	}
}
