/*
 * Moves an integer value by speed each frame: up toward maxvalue while on, down toward minvalue
 * while off. It then sets _Color on the shared material.
 */
using UnityEngine;
[RequireComponent(typeof(GUITexture))]
public class HudGuiColor : MonoBehaviour {
	
	private bool _on = false;
	
	public int speed = 1;
	public int maxvalue = 100;
	public int minvalue = 50;
	
	public void ON(){
		_on = true;
	}
	public void OFF(){
		_on = false;
	}
	public Color color = Color.green;
	
	private int _value = 100;
	
	void Update(){
		
		Debug.Log ("_on" + _on + " " + _value);
		if (_on){
			// A step can overshoot the limit, e.g. 99 plus speed 5 gives 104.
			if (_value < maxvalue){_value += speed;}
		}else{
			if (_value > minvalue){_value -= speed;}
		}
		
		Color newColor = new Color(color.r,color.g,color.b,_value);
		renderer.sharedMaterial.SetColor("_Color",newColor);
	}
}
