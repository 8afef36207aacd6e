/*
 * Finds the game and cut-scene managers at Start and, through isViewed, records whether a
 * Player-tagged collider has entered the trigger while autoPlay is set. The exit handler does
 * nothing, and cut-scene completion only logs. Iterator walks an ArrayList forward by index, with
 * Next pre-incrementing from -1.
 */
using UnityEngine;
using System.Collections;

public class SituacionInteractiva : MonoBehaviour, ICutOnComplete {
	
	public enum Tipe{SITUACION,PRACTICA}
	
	public GameManager	gameManager;
	public bool ProbarCutCreator = false;
	
	public bool forzarPlayEstado = false;
	public bool autoPlay = true;
	public string cutSceneName;
	public int estado;
	public ButtonState button;
	public Tipe type;
	public string titulo;
	public Vector2 position2D;
	public int iconId;
	
	private  CutSceneManager _cutSceneManager;
	
	private float _distanciaSwapIconos;
	private Transform _playerTransform;
	private Transform _transform;
	
	private bool _viewed;
	
	// Use this for initialization
	protected void Start () {
		
		
		_viewed = false;
		// The inspector value wins; otherwise the object named GameManager is looked up.
		if (gameManager == null)
		{
			GameObject GM = GameObject.Find("GameManager");
			if (GM == null)
			{
				Debug.LogError("no hay GO gameManager");
			}
			
			gameManager = (GameManager)GM.GetComponent(typeof(GameManager));
		}
		
		_cutSceneManager = (CutSceneManager)GameObject.Find("CutSceneManager").GetComponent(typeof(CutSceneManager));
		_transform = this.transform;
	}
	
	protected void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
	
		}

	}	
	
	protected void OnTriggerEnter(Collider other)
	{		
		// _viewed is set once, and nothing here clears it.
		if (other.tag == "Player" && ! _viewed  && autoPlay)
		{
			_viewed = true;
		}
		
	}
	
	public void OnCompleteCutScene(CutScenePlaying csp)
	{
		Debug.LogError("CutTriggerIcon::OnCompleteCutScene");
	}
	
	public bool isViewed
	{
		get
		{return _viewed;}
	}
}

public class Iterator
{
	private ArrayList _array;
	private int _index;
	
	public Iterator(ArrayList array)
	{
		// Starting at -1 makes the first Next return element 0.
		_index = -1;
		_array = array;
	}
	
	public void Reset()
	{
		_index = -1;
	}
	
	public  object Next()
        {
                return _array[++_index];
        }
 
    public bool HasNext()
        {
            // True while an element remains after _index; for 3 items, HasNext becomes false once
            // _index reaches 2.
            if ( _index < _array.Count - 1 )
            return true;
            else
            return false;
        }
	
	public int Count
	    {
	            get
	            {
	                return _array.Count;
	            }
	    }
}
