/*
 * Keeps the three HUD ability slots and which one is selected. Awake registers the single
 * instance. Start fills a fixed array, sets the first states and selects slot 0. During MOVE or
 * COMBAT, Update steps the selection with the scroll wheel or Fire4/Fire5, wrapping over non-OFF
 * slots only. Reset puts states back and reselects the first active slot.
 */
using UnityEngine;

public class HabilityManager : MonoBehaviour {

	public Hability habPotion;
	public Hability habFrenesy;
	public Hability habDefragacion;
	public int frenesy_ira = 50;
	public float frenesy_duration = 5.0f;
	public int defragacion_ira = 90;
	public float defragacion_radio = 5.0f;
	
	/// <summary>
	/// Fixed order: potion, frenesy, defragacion; Start must run before Update or Reset use it.
	/// </summary>
	private Hability[] _habilidad;
	
	/// <summary>
	/// Index into the list from GetHabActivas, not into _habilidad.
	/// </summary>
	private int _selected;
	public int selected{
		get{
			return _selected;
		}
	}
	private static HabilityManager _instance;
	public static HabilityManager GetInstance(){
		return _instance;
	}
	protected void Awake() {
		_instance = this;
	}
	
	GameManager _gameManager;
	PlayerController _playerController;
	
	protected void Start(){
		_gameManager = GameManager.GetInstance();
		_playerController = _gameManager.playerController;
		_habilidad = new Hability[3];
		_habilidad[0] = habPotion;
		_habilidad[1] = habFrenesy;
		_habilidad[2] = habDefragacion;
		habPotion.state = Hability.State.READY;
		habFrenesy.state = Hability.State.NEEDPOWER;
		habDefragacion.state = Hability.State.OFF;
		_selected = 0;
		_habilidad[_selected].selected = true;
	}
	
	public void Reset(){
		// The potion is READY only while the player has potions. The other two stay OFF if already
		// OFF, and otherwise need power.
		if (_playerController.potions > 0) habPotion.state = Hability.State.READY;
		else habPotion.state = Hability.State.NEEDPOWER;
		if (habFrenesy.state != Hability.State.OFF) habFrenesy.state = Hability.State.NEEDPOWER;
		if (habDefragacion.state != Hability.State.OFF) habDefragacion.state = Hability.State.NEEDPOWER;
		_selected = 0;
		Hability[] tmp =  GetHabActivas();
		for (int i=0;i<tmp.Length;i++){
			if (i == _selected) tmp[i].selected = true;
			else tmp[i].selected = false;
		}
	}
	
	void Update(){
		if (_gameManager.state == GameManager.State.MOVE || _gameManager.state == GameManager.State.COMBAT){
			float value = Input.GetAxis("Mouse ScrollWheel");
			if (Input.GetButtonDown ("Fire4")) value = -1.0f;
			// Buttons override the wheel, and Fire5 wins if both are pressed.
			if (Input.GetButtonDown("Fire5")) value = +1.0f;
			if (value != 0.0f){
				_playerController.soundController.Play("habSelect");
				int siguiente = _selected;
				if (value > 0.0f){
					siguiente++;
				}else if (value < 0.0f){
					siguiente--;
				}
				if (siguiente != _selected){
					Hability[] activas = GetHabActivas();
					int maximo = activas.Length -1;
					// Wraps around: with 2 active slots the maximum is 1, so siguiente 2 becomes 0
					// and -1 becomes 1.
					if (siguiente < 0){
						_selected = maximo;
					}else if (siguiente > maximo){
						_selected = 0;
					}else{
						_selected = siguiente;
					}
					// With no active slots the maximum is -1, and the index is held at 0.
					if (maximo == -1) _selected = 0;
					for (int i=0;i<activas.Length;i++){
						if (i == _selected) activas[i].selected = true;
						else activas[i].selected = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Grows a new array by one for each non-OFF slot, keeping array order; it is empty when all
	/// are OFF.
	/// </summary>
	Hability[] GetHabActivas(){
		Hability[] list = new Hability[0];
		for (int i=0;i<_habilidad.Length;i++){
			if (_habilidad[i].state != Hability.State.OFF){
				int total = list.Length;
				Hability[] listTmp = new Hability[total + 1];
				list.CopyTo(listTmp,0);
				listTmp[total] = _habilidad[i];
				list = listTmp;
			}
		}
		return list;
	}
}
