/*
 * Inspector pair of a joint and its float effect weight.
 */
using UnityEngine;

[System.Serializable]
public class NonAffectedJoints {
	public Transform joint;
	public float effect;
}
