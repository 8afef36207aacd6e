/*
 * Inspector settings for one bone chain from firstTransform to lastTransform. Internal fields hold
 * per-chain working values: angles, up and reference directions, chain length and the original
 * rotations.
 */
using UnityEngine;

[System.Serializable]
public class BendingSegment {
	public Transform firstTransform;
	
	public Transform lastTransform;
	
	public float bendingMultiplier = 0.6f;
	
	public float thresholdAngleDifference;
	public float maxAngleDifference = 30.0f;
	public float maxBendingAngle = 80.0f;
	public float responsiveness = 5.0f;
	
	
	internal float angleH;
	internal float angleV;
	
	internal Vector3 dirUp;
	
	// Reference look and up directions.
	internal Vector3 referenceLookDir;
	internal Vector3 referenceUpDir;
	
	
	internal int chainLength;
	internal Quaternion[] origRotations;
}
