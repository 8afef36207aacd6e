using UnityEngine;

public class EndDemoManager : MonoBehaviour {
	public Transform intro;
	public Transform load;
	public Transform camera;
	Texture2D _dummyTex;
	// Use this for initialization
	void Start () {
	    Screen.showCursor = false;
		load.active = false;
	    }
	    // Update is called once per frame
	    void Update () {
		    if (Input.GetButtonDown("Space")) {
			    Application.LoadLevel("StartMenu");
		    }
	    }
    }
