/*
 * Swaps a breakable object's intact child for one of two broken variants, triggered by two
 * on-screen buttons. Start finds children named after the object plus _base, _roto_derecha and
 * _roto_izquierda (an object named barril needs barril_base and so on) and hides both broken ones.
 * Romper shows the chosen variant, plays its Take 001 clip and hides the base.
 */
using UnityEngine;

public class Rompible : MonoBehaviour
{
	private Transform barril_base;
	private Transform barril_roto_derecha;
	private Transform barril_roto_izquierda;
	
	public enum Type { IZQUIERDA, DERECHA };
	
	// Use this for initialization
	void Start ()
	{
		Debug.Log("name:"+transform.name);
		barril_base = transform.FindChild(transform.name+"_base");
		barril_roto_derecha = transform.FindChild(transform.name+"_roto_derecha");
		barril_roto_izquierda = transform.FindChild(transform.name+"_roto_izquierda");
		
		if (barril_base == null || barril_roto_derecha == null || barril_roto_izquierda == null)
		{
			Debug.LogError("Error Nombres");
		}
		barril_roto_derecha.gameObject.SetActiveRecursively(false);
		barril_roto_izquierda.gameObject.SetActiveRecursively(false);
	}

	protected void OnGUI(){
		// Buttons are 100 by 20 pixels, stacked at y 10 and 39 on the left edge.
		Rect buttonRomperIz = new Rect(10, 10, 100, 20);
		if(GUI.Button(buttonRomperIz, "Romper Izq")) {
			Romper(Type.IZQUIERDA);
        }

		Rect buttonRomperDer = new Rect(10, 39, 100, 20);
		if(GUI.Button(buttonRomperDer, "Romper Der")) {
			Romper(Type.DERECHA);
        }

	}
	
	private void Romper(Type type) {
		// Left is the default, so only DERECHA changes the choice.
		Transform go = barril_roto_izquierda;
		
		switch (type) {
			case Type.DERECHA:
				go = barril_roto_derecha;
				break;
			case Type.IZQUIERDA:
				break;
			default:
				Debug.LogError("XD! Que tipo dices  ... "+type);
				break;
		}
		
		go.gameObject.SetActiveRecursively(true);
		go.animation.Play("Take 001");
		barril_base.active = false;
	}
}
