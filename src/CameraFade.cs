/*
 * Fundido a negro a pantalla completa dibujado en OnGUI. alpha 0 es transparente y 1 negro:
 * FadeOut lleva alpha a 1 y FadeIn a 0 en el tiempo dado (0 es inmediato). Debajo del negro puede
 * verse la imagen de Game Over (showDeadTexture) y encima la de carga (loading) antes de un LoadLevel.
 */
using UnityEngine;

public class CameraFade : MonoBehaviour {
	public Texture2D fadeTexture;	//si no hay se crea una negra
	public Texture2D deadTexture;
	public Texture2D loadingTexture;
	public bool showDeadTexture;
	public bool loading;
	public float fadeInTime = 1f;	//tiempo de FadeIn()
	public float alpha;
	
	private float _from;
	private float _to;
	private float _time;
	private float _currentTime;
	
	void Awake() {
		if (fadeTexture == null) {
			fadeTexture = new Texture2D(1, 1);
			fadeTexture.SetPixel(0, 0, Color.black);
			fadeTexture.Apply();
		}
	}
	
	public void FadeIn() {
		FadeIn(fadeInTime);
	}
	
	public void FadeIn(float time) {
		Fade(0f, time);
	}
	
	public void FadeOut(float time) {
		Fade(1f, time);
	}
	
	private void Fade(float to, float time) {
		_from = alpha;
		_to = to;
		_time = time;
		_currentTime = 0f;
		if (time <= 0f) {
			alpha = to;
		}
	}
	
	void Update() {
		if (_currentTime >= _time) {
			return;
		}
		_currentTime += Time.deltaTime;
		alpha = _currentTime < _time ? Mathf.Lerp(_from, _to, _currentTime / _time) : _to;
	}
	
	void OnGUI() {
		Rect screen = new Rect(0, 0, Screen.width, Screen.height);
		if (showDeadTexture) {
			GUI.Label(screen, deadTexture);
		}
		GUI.color = new Color(1f, 1f, 1f, alpha);
		GUI.Label(screen, fadeTexture);
		GUI.color = new Color(1f, 1f, 1f, 1f);
		if (loading) {
			GUI.Label(screen, loadingTexture);
		}
	}
}
