/*
 * Gira la cabeza (y la columna) hacia target después de la animación. Cada BendingSegment es una
 * cadena de huesos de firstTransform a lastTransform: el giro se reparte por la cadena, la punta mira
 * del todo y los huesos de la raíz menos, pesado por effect (0..1) y limitado a maxBendingAngle
 * respecto al frente de rootNode. Las NonAffectedJoints deshacen el giro heredado según su effect.
 */
using UnityEngine;

public class HeadLookController : MonoBehaviour {
	public Transform rootNode;
	public BendingSegment[] segments;
	public NonAffectedJoints[] nonAffectedJoints;
	public Vector3 target;
	public float effect = 1f;
	
	private Transform[][] _chains;	//huesos de cada segmento, de la raíz a la punta
	
	void Start() {
		if (rootNode == null) {
			rootNode = transform;
		}
		_chains = new Transform[segments.Length][];
		for (int i = 0; i < segments.Length; i++) {
			BendingSegment s = segments[i];
			s.chainLength = 1;
			for (Transform t = s.lastTransform; t != s.firstTransform && t.parent != null; t = t.parent) {
				s.chainLength++;
			}
			_chains[i] = new Transform[s.chainLength];
			Transform bone = s.lastTransform;
			for (int j = s.chainLength - 1; j >= 0; j--) {
				_chains[i][j] = bone;
				bone = bone.parent;
			}
		}
	}
	
	void LateUpdate() {
		if (_chains == null || effect <= 0f) {
			return;
		}
		//rotaciones que traen de la animación las articulaciones no afectadas
		Quaternion[] jointRotations = new Quaternion[nonAffectedJoints.Length];
		for (int i = 0; i < nonAffectedJoints.Length; i++) {
			jointRotations[i] = nonAffectedJoints[i].joint.rotation;
		}
		Quaternion front = Quaternion.LookRotation(rootNode.forward);
		for (int i = 0; i < segments.Length; i++) {
			BendingSegment s = segments[i];
			Vector3 dir = target - s.lastTransform.position;
			float weight = effect;
			float angle = Vector3.Angle(rootNode.forward, dir);
			if (angle > s.maxBendingAngle) {
				weight *= s.maxBendingAngle / angle;
			}
			Quaternion look = Quaternion.LookRotation(dir);
			for (int j = 0; j < s.chainLength; j++) {
				_chains[i][j].rotation = Quaternion.Lerp(front, look, weight * (j + 1) / s.chainLength);
			}
		}
		for (int i = 0; i < nonAffectedJoints.Length; i++) {
			Transform joint = nonAffectedJoints[i].joint;
			joint.rotation = Quaternion.Lerp(joint.rotation, jointRotations[i], nonAffectedJoints[i].effect);
		}
	}
}
