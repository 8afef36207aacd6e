/*
 * Starts this object's default animation when PlayGO is called.
 */
using UnityEngine;

public class GamePlayObject_play : MonoBehaviour, IGamePlayObjectController
{
	public void PlayGO() {
		animation.Play();
	}
}
