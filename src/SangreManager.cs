/*
 * Maps the enemy's life onto how many blood overlays are lit, switching the state of each Sangre
 * when life is set. Overlays reach this object through the static instance stored in Awake.
 */
using UnityEngine;

public class SangreManager : MonoBehaviour {
	public	Sangre[]	sangre;
	
	private float		_full_life;
	private int			_life;
	private int			_intLife;
	private	int			_len;
	
	static	SangreManager 	_instance;
	
	public static	SangreManager	GetInstance(){
		return _instance;
	}
	
	void	Awake(){
		_instance = this;
		_len = sangre.Length;
		// The stored count starts at the full overlay count, so the first life change is compared
		// against no damage.
		_intLife = _len;
	}
	
	public	void Hide(){
		for( int i = 0 ; i < _len ; i++ ){
			sangre[i].Hide();
		}
	}
	
	public	void Show(){
		for( int i = 0 ; i < _len ; i++ ){
			sangre[i].Show();
		}
	}
	
	public	void Reset(){
		Debug.Log("----- SangreManager::Reset");
		for( int i = 0 ; i < _len ; i++ ){
			sangre[i].state = Sangre.State.OFF;
		}
	}
	
	public	float full_life
	{
		get {
			return _full_life;
		}
	    set {
		        _full_life = value;
		}
	}
	
	public	int life
	{
		get {
			return _life;
		}
	    set {
			_life = value;
			
			if(_life < 0) {
				_life = 0;
			} else if(_life > 5) {
				_life = 5;
			}
			
			float a = _life;
			// Example with 4 overlays, full_life 5 and a previous count of 4: life 3 gives
			// round(2.4) = 2, so acum is -2 and the first two OFF overlays turn ON.
			float b = ((a/full_life)*_len);
			int c = Mathf.RoundToInt(b);
			int acum = c - _intLife;
			
			_intLife = c;
			
			if(acum < 0) {
				int i = 0;
				while(acum < 0 && i < _len) {
					if(sangre[i].state == Sangre.State.OFF) {
						sangre[i].state = Sangre.State.ON;
						acum++;
						i++;
					} else {
						i++;
					}
				}
				
			} else if (acum > 0) {
				// Raising life switches lit overlays OFF from the back of the array. Any acum left
				// when no overlay matches is dropped, because the new count is already stored.
				int i = _len-1;
				while(acum > 0 && i >= 0) {
					if(sangre[i].state == Sangre.State.ON || sangre[i].state == Sangre.State.REGENERATION) {
						sangre[i].state = Sangre.State.OFF;
						acum--;
						i--;
					} else {
						i--;
					}
				}
			}
		}
	}
	
	public	void	Regenerate () {
		
		// Writes _life directly, bypassing the setter so that no overlay changes, and raises the
		// stored count by one for the next comparison.
		float a = ((_intLife+1)*full_life) / _len ;
		_life = Mathf.RoundToInt(a);
		_intLife++;	
	}
}
