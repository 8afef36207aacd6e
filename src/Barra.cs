/*
 * Sets the width of a bar texture from the value's share of its maximum, e.g. 25 of 100 gives
 * 0.25*187, rounded to 47 pixels.
 */
using UnityEngine;

public class Barra : MonoBehaviour {
	public GUITexture barraValue;
	private float _full_value;
	public float _value = 100;
	
	public void SetValue(float value, float full_value){
		_value = value;
		_full_value = full_value;
		
		float valor = _value/_full_value;
		
		int pixels = Mathf.RoundToInt(valor*187);
		
		barraValue.pixelInset = new Rect(barraValue.pixelInset.left,barraValue.pixelInset.top, pixels, barraValue.pixelInset.height);
	}
}
