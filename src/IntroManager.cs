/*
 * Plays the intro movie on request, then returns to the start menu. Pressing the Space button
 * hides the intro objects, starts the movie with its soundtrack, and sets a flag that OnGUI uses
 * to draw the movie. The start menu loads when escape is pressed or playback ends.
 */
using UnityEngine;

public class IntroManager : MonoBehaviour
{
	public Transform intro;
	public Transform load;
	public Transform camera;
	public MovieTexture movie;
	private bool _moviePlaying;
	public float backgroundMovie_x;
	public float backgroundMovie_y;
	private GUIStyle _backgroundStyle;
	public Texture2D movieBackground;
	public GameObject buttonfullScreen;
	private Texture2D _dummyTex;
	// Use this for initialization
	private void Start()
	{
		Screen.lockCursor = false;
		load.active = false;
		// A 1x1 transparent texture gives GUI.Label something to draw, while the style's
		// background shows movieBackground behind it.
		_dummyTex = new Texture2D(1, 1);
		_dummyTex.SetPixel(0, 0, Color.clear);
		_dummyTex.Apply();
		_backgroundStyle = new GUIStyle();
		_backgroundStyle.normal.background = movieBackground;
	}
	
	// Update is called once per frame
	private void Update()
	{
		if (_moviePlaying == false)
		{
			if (Input.GetButtonDown ("Space")) {
				Screen.showCursor = false;
				buttonfullScreen.active = false;
				intro.active = false;
				// The movie's own clip is put on this object's audio source, then the movie and
				// its audio are stopped and restarted together so both begin from the start.
				audio.Stop();
				audio.clip = movie.audioClip;
				movie.Stop();
				movie.Play ();
				audio.Play ();
				_moviePlaying = true;
			}
		}
		else
		{
			if (Input.GetButtonDown ("escape")) { 
				_moviePlaying = false;
				load.active = true;
				Application.LoadLevel ("StartMenu");
			}
		}
	}
	
	protected void OnGUI()
	{
		if (_moviePlaying == true)
		{
			// The backdrop rect is 100 pixels larger than the screen on each axis and offset by
			// the inspector values.
			Rect rect = new Rect(backgroundMovie_x, backgroundMovie_y, Screen.width + 100, Screen.height + 100);
			GUI.Label(rect, _dummyTex, _backgroundStyle);
			
			// Centers the movie: a 640-wide movie on a 1920-wide screen gives pos_x =
			// (1920-640)*0.5 = 640.
			float pos_x = (Screen.width-movie.width)*0.5f;
			float pos_y = (Screen.height-movie.height)*0.5f;
			rect = new Rect(pos_x, pos_y, movie.width, movie.height);
			GUI.Label(rect, movie);
			
			// Reaching the end of playback returns to the menu the same way escape does.
			if (movie.isPlaying == false)
			{
				_moviePlaying = false;
				load.active = true;
				Application.LoadLevel ("StartMenu");
			}
		}
	}
}
