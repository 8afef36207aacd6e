/*
 * Plays the animation, then turns the particle emitter on after bolaMagia_time_on seconds and off
 * bolaMagia_time_duration seconds later: with defaults, from 2 s to 6 s.
 */
using UnityEngine;
using System.Collections;

public class GamePlayObject_puente : MonoBehaviour, IGamePlayObjectController
{
	public ParticleEmitter bolaMagia;
	public float bolaMagia_time_on = 2.0f;
	public float bolaMagia_time_duration= 4.0f;
	
	public void PlayGO() {
		animation.Play();
		StartCoroutine(PowerOn());
	}
	
	IEnumerator PowerOn() {
		
		yield return new WaitForSeconds(bolaMagia_time_on);
		
		bolaMagia.emit = true;
		yield return new WaitForSeconds(bolaMagia_time_duration);
		bolaMagia.emit = false;
	}
}
