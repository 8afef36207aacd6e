/*
 * Plays its own animation, then calls PlayGO on each listed object; an object without a controller
 * is logged and skipped.
 */
using UnityEngine;

public class GamePlayObject_plays : MonoBehaviour, IGamePlayObjectController
{
	public GameObject[] gameObject;

	public void PlayGO() {
		animation.Play();
		
		for (int i=0; i<gameObject.Length; ++i) {
			IGamePlayObjectController ob = gameObject[i].GetComponent(typeof(IGamePlayObjectController)) as IGamePlayObjectController;
			if (ob == null) {
				Debug.LogError("GamePlayerObject_plays "+name+" tiene un gameobject("+i+") sin IGamePlayObjectController");
			} else {
				ob.PlayGO();
			}
		}
	}
}
