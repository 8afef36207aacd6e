/*
 * An enemy AI state type with the transitions listed for it.
 */
using UnityEngine;

[System.Serializable]
public class IA_State {
	public enum Type{IDLE,CHASE,COMBAT,ALERT,GONEAR,NEAR,FEAR,AGRY,GOFAR,CAST,GOHOME, IDLE_COMBAT}
	public Type state;
	public IA_Transition[] transition;
}
