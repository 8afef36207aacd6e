/*
 * One timed sample pairing a position with a rotation.
 */
using UnityEngine;

public class Apos
{
	public float time;

	public Vector3 pos;

	public Quaternion rot;
}
