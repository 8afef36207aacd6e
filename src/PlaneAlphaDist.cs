/*
 * Fades this object's material by the player's distance. Inside minDis the _TintColor alpha moves
 * from maxAlpha toward minAlpha as the player gets closer.
 */
using UnityEngine;

public class PlaneAlphaDist : MonoBehaviour {

	
	public float minAlpha;
	public float minDis = 10;
	public float disBlending = 0.1f;
	public float maxAlpha = 0.2f;
	private Transform _playerTransform;
	private Transform _myTransform;
	/// <summary>
	/// Cached once in Start. Only its alpha is changed afterwards.
	/// </summary>
	private Color _tintColor;

	void Start () {
		_playerTransform = GameManager.GetInstance().playerTransform;
		_myTransform = transform;
		_tintColor = _myTransform.renderer.material.GetColor("_TintColor");
	}
	
	
	void Update () {
		float dis = Vector3.Distance(_playerTransform.position,_myTransform.position);
		if(dis < minDis)
		{
			// Mathf.Lerp clamps t to 0..1. With the defaults (minDis 10, disBlending 0.1, maxAlpha
			// 0.2, minAlpha 0), a distance of 5 gives t=0.5 and alpha 0.1. Beyond minDis the last
			// alpha is left unchanged.
			_tintColor.a=Mathf.Lerp(maxAlpha, minAlpha, (minDis-dis)*disBlending);
			_myTransform.renderer.material.SetColor("_TintColor",_tintColor);
			
		}
	}
}
