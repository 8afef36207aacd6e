/*
 * Base for hittable objects: subclasses receive a coming hit in PreImpact, resolve it in Impact
 * and restore their state in Reset.
 */
using UnityEngine;

public abstract class Target : MonoBehaviour {
	public Transform myTransform;
	public int id;
	public float turb_duration = 1f;
	public float turb_power = 0.3f;
	public float turb_rot = 0.2f;
	
	
	public abstract void PreImpact(int damage, AnimationPlay ap, float angle);
	public abstract void Impact();
	public abstract void Reset(bool total);
}
