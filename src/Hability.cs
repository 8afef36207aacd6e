/*
 * Drives one ability slot on the HUD: Awake finds the child visuals by name, and the state setter
 * decides which of them show or animate. Setting COLDOWN plays the cooldown sprite and starts a
 * coroutine that returns the slot to READY after colDownTime seconds. The frame sprite marks
 * selection, but only while the slot is not OFF.
 */
using UnityEngine;
using System.Collections;

public class Hability : MonoBehaviour {

	public enum State{OFF,READY,NEEDPOWER,COLDOWN}
	public int ira=50;
	public float colDownTime = 2.0f;
	
	SpriteAnimado marco;
	SpriteAnimado ready;
	SpriteAnimado colDown;
	GUITexture off;
	GUITexture needPower;
	
	bool _selected = false;
	public bool selected{
		set{
			_selected = value;
			// While OFF, selecting or deselecting leaves the frame as it was.
			if (state != State.OFF){
				if (_selected){
					marco.active = true;
				}else{
					marco.active = false;
				}
			}
		}
		get{
			return _selected;
		}
	}
	
	State _state;
	public State state{
		set{
			// Only a real change runs the switch, so repeating COLDOWN does not start a second
			// coroutine. _state starts as OFF, the enum's first value, so assigning OFF first
			// changes nothing.
			if (_state != value){
				_state = value;
				switch (_state) {
					case State.NEEDPOWER:
						ready.Stop();
						colDown.Stop();
						off.active = false;
						needPower.active = true;
						break;
					case State.READY:
						ready.Stop();
						colDown.Stop();
						off.active = false;
						needPower.active = false;
						ready.Play();
						break;
					case State.COLDOWN:
						ready.Stop();
						colDown.Stop();
						off.active = false;
						needPower.active = false;
						colDown.Play();
						StartCoroutine(ColdDown());
						break;
					case State.OFF:
						ready.Stop();
						colDown.Stop();
						off.active = true;
						needPower.active = false;
						break;
				}
			}
		}
		get{
			return _state;
		}
	}
	
	bool _hasPowerInColDown = false;
	/// <summary>
	/// Swaps the cooldown sprite for the needPower texture without changing state;
	/// YesPowerInColdDown swaps them back.
	/// </summary>
	public void NotPowerInColdDown(){
		colDown.active = false;
		needPower.active = true;
	}
	
	public void YesPowerInColdDown(){
		colDown.active = true;
		needPower.active = false;		
	}
	
	void Awake(){
		marco = transform.FindChild("marco").GetComponentInChildren(typeof(SpriteAnimado)) as SpriteAnimado;
		ready = transform.FindChild("ready").GetComponentInChildren(typeof(SpriteAnimado)) as SpriteAnimado;
		colDown = transform.FindChild("colDown").GetComponentInChildren(typeof(SpriteAnimado)) as SpriteAnimado;
		off = transform.FindChild("off").GetComponentInChildren(typeof(GUITexture)) as GUITexture;
		needPower = transform.FindChild("needPower").GetComponentInChildren(typeof(GUITexture)) as GUITexture;
		marco.active = false;
		// Passes cooldown time per texture, e.g. 2.0 seconds over 8 textures gives 0.25.
		colDown.Stop(colDownTime/colDown.textures.Length);
	}
	
	IEnumerator ColdDown(){
		yield return new WaitForSeconds(colDownTime);
		// Goes through the setter, so the ready animation plays again.
		state = State.READY;
	}
}
