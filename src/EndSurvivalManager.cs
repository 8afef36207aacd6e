/*
 * Shows the end-of-run screen after a survival game. Start reads the kill and round counts from
 * the SurvivalPoints singleton, which lives on through the scene load, and StartScene sends them
 * to the address held in the lipDat text asset. When the server replies, StartScene shows the
 * reply, reveals the menu and unlocks the cursor. From then on OnGUI draws a name field. The save
 * button sends the counts again with that name, and the other two buttons load another scene. The
 * hidden system cursor is replaced by mouseTexture, drawn while _mouseShow is set.
 */
using UnityEngine;
using System.Collections;

public class EndSurvivalManager : MonoBehaviour {
	public GUIText suvrivalMsg;
	public GUITexture guiCargando;
	public TextAsset lipDat;
	public Menu menuEndSurvival;
	public Button retrySurival_btn;
	public Button menuSurvival_btn;
	public Button saveSurvival_btn;
	public GUIText survivalRoundText;
	public GUIText survivalKillText;
	public Texture2D mouseTexture;
	public GUITexture guiNameRed;
	public GUITexture guiName;
	
	public float textFieldXX;
	public float textFieldYY;
	
	/// <summary>
	/// When true, OnGUI draws mouseTexture at the pointer. MouseShow is the only thing that sets
	/// it.
	/// </summary>
	protected bool _mouseShow;
	
	
	public string playerName;
	/// <summary>
	/// Becomes true only after StartScene's request has finished, so the name field cannot appear
	/// before the menu does.
	/// </summary>
	private bool _interfaceShown = false;
	
	
	private int _myKills;
	private int _myRound;
	SoundController _soundController;
	
	
	/// <summary>
	/// Set by a successful save. From then on OnGUI stops drawing the name field.
	/// </summary>
	private bool _saved = false;
	
	void Start () 
	{
		_soundController = GetComponent<SoundController>();
			
		_interfaceShown = false;
		
		Screen.showCursor = false;
		MouseShow(false);
		Screen.lockCursor = true;
		
		menuEndSurvival.visible = false;
		
		retrySurival_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, restartSurvivalListener);
		menuSurvival_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, endSurvivalListener);
		saveSurvival_btn.AddEventListener(ButtonAnimated.EVENT_ONPRESS, saveListener);
		
		// Both counts were stored by the survival scene just before it loaded this one.
		_myKills = SurvivalPoints.GetInstance().survivalKills;
		_myRound = SurvivalPoints.GetInstance().survivalRound;
		
		survivalRoundText.text = "You has Dead in Round "+_myRound;
		survivalKillText.text = "Total Kills : "+_myKills;
		
		// The cursor stays locked and the menu hidden until this request returns.
		StartCoroutine(StartScene());
	}
	
	
	protected void restartSurvivalListener(Event e)
	{	
		Debug.Log("GameManagerSurvival::restartSurvivalListener");
		
		Application.LoadLevel("Survival");
	}
	
	protected void endSurvivalListener(Event e)
	{		
		Debug.Log("GameManagerSurvival::endSurvivalListener");
		
		Application.LoadLevel("StartMenu");
	}
	
	protected void saveListener(Event e)
	{		
		Debug.Log("GameManagerSurvival::saveListener");
		
		// With an empty name, nothing is sent. Sound 0 plays and the red name graphic flashes for
		// 0.8 seconds.
		if(playerName == "")
		{
			_soundController.Play(0);
			StartCoroutine(ShowName());
		}
		else
		{
			saveSurvival_btn.guiTexture.enabled = false;
			guiName.guiTexture.enabled 			= false;
			_soundController.Play(1);
			_saved 	= true;
			StartCoroutine(SaveScore());
		}
	}
	
	
	
	IEnumerator SaveScore()
	{
		Debug.Log("SaveScore "+lipDat.text+"_myKills:"+_myKills +" _myRound:"+_myRound);
		guiCargando.enabled = true;
		// With 12 kills, round 3 and the name Ana, this appends "?kl=12&rd=3&nm=Ana" to the text
		// of lipDat.
		WWW www = new WWW(lipDat.text+"?kl="+_myKills+"&rd="+_myRound+"&nm="+WWW.EscapeURL(playerName ?? ""));
		
		yield return www;
		
		Debug.Log("..."+www.data);
		
		// Waits one extra second after the reply before hiding the loading graphic and showing the
		// server text.
		yield return new WaitForSeconds(1);
		
		guiCargando.enabled = false;
		
		suvrivalMsg.text = www.data;
		
	}
	
	IEnumerator ShowName()
	{
		guiNameRed.guiTexture.enabled = true;
		yield return new WaitForSeconds(0.8f);
		guiNameRed.guiTexture.enabled = false;
	}
	
	public void MouseShow(bool show)
	{
		// Only records the flag. The cursor itself is drawn in OnGUI.
		if(show != _mouseShow)
		{
			_mouseShow = show;
		}
	
	}
	
	
	IEnumerator StartScene()
	{
		Debug.Log("StartScene "+lipDat.text+"_myKills:"+_myKills +" _myRound:"+_myRound);
		// Sends the same counts, but the nm key carries no value, because no name has been typed
		// yet.
		WWW www = new WWW(lipDat.text+"?kl="+_myKills+"&rd="+_myRound+"&nm");
		
		yield return www;
		
		Debug.Log("..."+www.data);
		guiCargando.enabled = false;
		
		menuEndSurvival.visible 	= true;
		Screen.showCursor			= false;
		MouseShow(true);
		Screen.lockCursor			= false;
		
		suvrivalMsg.text = www.data;
		
		_interfaceShown	= true;
	}
	
	
	void OnGUI()
	{
		if(!_saved && _interfaceShown)
		{
			// Naming and focusing the field on every GUI pass keeps keyboard input in it without a
			// click.
			GUI.SetNextControlName ("MyTextField");
			GUI.FocusControl ("MyTextField");
			
			float xx = Screen.width * 0.5f;
			float yy = Screen.height * 0.5f; 
			
			// The field is 200 by 20 pixels and holds at most 25 characters. On a 1024x768 screen
			// with offsets of 100 and 10, its corner sits at (412, 374).
			playerName = GUI.TextField(new Rect(xx - textFieldXX,yy - textFieldYY, 200, 20), playerName, 25);
		}

		Vector3 pos	= Input.mousePosition;
		
		if(_mouseShow == true)
		{
			// Input.mousePosition measures y from the bottom, while GUI measures it from the top,
			// hence Screen.height minus pos.y.
			Rect rect 		= new Rect(pos.x,Screen.height - pos.y,mouseTexture.width,mouseTexture.height);
			GUI.Label(rect,mouseTexture);
		}
		
	}
	
}
