using UnityEngine;

public class PlaneAlphaDist : MonoBehaviour {

	
	public float minAlpha;
	public float minDis = 10;
	public float disBlending = 0.1f;
	public float maxAlpha = 0.2f;
	private Transform _playerTransform;
	private Transform _myTrasfom;
	private Color _c;

	void Start () {
		_playerTransform = GameManager.GetInstance().playerTransform;
		_myTrasfom = transform;
		_c = _myTrasfom.renderer.material.GetColor("_TintColor");
	}
	
	
	void Update () {
		float dis = Vector3.Distance(_playerTransform.position,_myTrasfom.position);
		if(dis < minDis)
		{
			_c.a=Mathf.Lerp(maxAlpha, minAlpha, (minDis-dis)*disBlending);
			_myTrasfom.renderer.material.SetColor("_TintColor",_c);
			
		}
	}
}
