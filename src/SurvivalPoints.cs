/*
 * Holds the kills, round and difficulty label of a survival run in a singleton that survives scene
 * loads. This lets the end screen read values the game scene wrote.
 */
using UnityEngine;

public class SurvivalPoints : MonoBehaviour {
	
	public int survivalKills;
	public int survivalRound;
	
	public string dificult;
	
	private  static 	SurvivalPoints _instance	= null;
	
#region ACHIEVEMENTS
	public static bool INIT_asqueroso = true;
	public static bool INIT_esqueleto = true;
	public static bool INIT_esqueletoShield = true;
	public static bool INIT_mage = true;
	
#endregion
	
	
	
	/// <summary>
	/// Returns null until some instance has run Awake.
	/// </summary>
	public static SurvivalPoints GetInstance()
	{
		return _instance;
	}
	
	void Awake()
	{
		// A later instance's Awake replaces the stored one.
		_instance	= this;
	}
	
	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad(this);
	}
}
