/*
 * Holds per-environment material sets for an enemy and hands out the material that matches how
 * many hits it has taken and from which side. SetEnvironment loads the initial, left, right and
 * left_right materials for an environment. GetNextMaterial advances a hit counter and state, and
 * currentMaterial maps that state back to a material. Reset restores the counter and initial state
 * and reloads the inspector environment.
 */
using UnityEngine;

[System.Serializable]
public class EnvironmentMaterials {
	public enum Environment {
		NULL,
		SEWER,
		BLUEDUNGEON,
		BRIDGE,
		REDDUNGEON
	}
	
	public Environment environment;
	public Material initial;
	public Material left;
	public Material right;
	public Material left_right;
}

public class EnemyMaterials: MonoBehaviour  {
	public enum CurrentMaterialState {
		INITIAL,
		LEFT,
		RIGHT,
		LEFTRIGHT
	}

	public EnvironmentMaterials[] environmentMaterials;
	public EnvironmentMaterials.Environment environment;
	
	private int _currentTexture;
	private Material _initial;
	private Material _left;
	private Material _right;
	private Material _left_right;
	private CurrentMaterialState _currentMaterial;
	
	private EnvironmentMaterials.Environment _environment;
	
	protected void Awake() {
		_currentTexture = -1;
	}
	
	public Material SetEnvironment(EnvironmentMaterials.Environment newEnvironment) {
		// The lookup only runs when the environment changes; with no matching entry the previously
		// loaded materials stay. A fresh instance already holds NULL, so SetEnvironment(NULL)
		// loads nothing.
		if (_environment!=newEnvironment) {
			_environment = newEnvironment;
			bool found = false;
			int i = 0;
			while (!found && i<environmentMaterials.Length) {
				if (environmentMaterials[i].environment==_environment) {
					found = true;	
				} else {
					i++;
				}
			}
			if (found) {
				_initial =  environmentMaterials[i].initial;
				_left =  environmentMaterials[i].left;
				_right =  environmentMaterials[i].right;
				_left_right =  environmentMaterials[i].left_right;
			}
		}

		return currentMaterial;
	}
	
	public Material GetNextMaterial(AnimationPlay.ActionDirection dir) {
		// The counter starts at -1, so the first hit reaches 0 and gets the left or right material
		// by direction, with CENTER falling through to left; every later hit gets left_right.
		_currentTexture++;
		if (_currentTexture<1) {
			switch(dir) {
				case AnimationPlay.ActionDirection.LEFT:
					_currentMaterial = CurrentMaterialState.LEFT;
					return _left;
				case AnimationPlay.ActionDirection.RIGHT:
					_currentMaterial = CurrentMaterialState.RIGHT;
					return _right;
			}
		} else {
			_currentMaterial = CurrentMaterialState.LEFTRIGHT;	
			return _left_right;
		}
		
		_currentMaterial = CurrentMaterialState.LEFT;
		return _left;
	}
	
	public Material currentMaterial {
		get {
			switch(_currentMaterial) {
				case CurrentMaterialState.INITIAL:
					return _initial;
				case CurrentMaterialState.LEFT:
					return _left;
				case CurrentMaterialState.RIGHT:
					return _right;
				case CurrentMaterialState.LEFTRIGHT:
					return _left_right;
			}
			return _initial;
		}
	}
	
	public Material Reset() {	
		_currentTexture = -1;
		_currentMaterial = CurrentMaterialState.INITIAL;
		
		SetEnvironment(this.environment);
		return currentMaterial;
	}
}
