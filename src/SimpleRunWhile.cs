/*
 * Gates cut scenes on the value of active.
 */
using UnityEngine;
	

public class SimpleRunWhile : MonoBehaviour, ICutSceneRunWhile {
	

	
	public bool canRun()
	{
		if (active)
		{
			return true;
		}
		return false;
		
	}
}
