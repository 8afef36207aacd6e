// Plain stand-in of Unity 3's physics: colliders (sphere, box, character capsule), Rigidbody as state,
// Raycast/Linecast, trigger messages and CharacterController.Move. No dynamics; rotation is ignored (shapes are axis-aligned).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public Vector3 velocity;
		// Plain: a unit-mass body inside the radius gets the force as a velocity change away from the centre.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 d = transform.position - explosionPosition;
			if (!isKinematic && d.magnitude <= explosionRadius) velocity = velocity + d.normalized * explosionForce;
		}
	}

	// Every shape is an axis-aligned box [lo, hi] swollen by a radius r: a sphere has lo == hi, the capsule a vertical segment, a box r == 0.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual void Shape(Vector3 pos, out Vector3 lo, out Vector3 hi, out float r) { lo = hi = pos; r = 0; }
		internal bool live { get { return enabled && !destroyed && gameObject != null && gameObject.active; } }

		// Product of the local scales up the hierarchy (rotation ignored).
		internal Vector3 scale
		{
			get
			{
				Vector3 s = Vector3.one;
				for (Transform t = transform; t != null; t = t.parent) s = Mul(s, t.localScale);
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}
		internal static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

		// Distance along the unit direction d at which the ray from o enters this shape; +inf if it does not (or starts inside).
		internal float Enter(Vector3 o, Vector3 d)
		{
			Vector3 lo, hi; float r;
			Shape(transform.position, out lo, out hi, out r);
			if (Physics.Depth(o, o, 0, lo, hi, r) > 0) return float.PositiveInfinity;
			if (r == 0)
			{
				float t0 = 0, t1 = float.PositiveInfinity;
				if (!Slab(o.x, d.x, lo.x, hi.x, ref t0, ref t1) || !Slab(o.y, d.y, lo.y, hi.y, ref t0, ref t1) || !Slab(o.z, d.z, lo.z, hi.z, ref t0, ref t1)) return float.PositiveInfinity;
				return t0;
			}
			float t = Math.Min(Sphere(o, d, lo, r, 1), Sphere(o, d, hi, r, 1));
			float tc = Sphere(o, d, lo, r, 0);
			float y = o.y + d.y * tc;
			return y >= lo.y && y <= hi.y ? Math.Min(t, tc) : t;
		}
		static bool Slab(float o, float d, float lo, float hi, ref float t0, ref float t1)
		{
			if (Math.Abs(d) < 1e-9f) return o >= lo && o <= hi;
			float a = (lo - o) / d, b = (hi - o) / d;
			t0 = Math.Max(t0, Math.Min(a, b));
			t1 = Math.Min(t1, Math.Max(a, b));
			return t0 <= t1;
		}
		// Entry of the ray into a sphere (ky = 1) or into the infinite vertical cylinder through c (ky = 0).
		static float Sphere(Vector3 o, Vector3 d, Vector3 c, float r, float ky)
		{
			Vector3 m = o - c;
			m.y *= ky; d.y *= ky;
			float a = Vector3.Dot(d, d), b = Vector3.Dot(m, d), disc = b * b - a * (Vector3.Dot(m, m) - r * r);
			if (a < 1e-12f || disc < 0) return float.PositiveInfinity;
			float t = (-b - (float)Math.Sqrt(disc)) / a;
			return t >= 0 ? t : float.PositiveInfinity;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override void Shape(Vector3 pos, out Vector3 lo, out Vector3 hi, out float r)
		{
			Vector3 s = scale;
			lo = hi = pos + Mul(center, s);
			r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override void Shape(Vector3 pos, out Vector3 lo, out Vector3 hi, out float r)
		{
			Vector3 s = scale, c = pos + Mul(center, s), e = Mul(size, s) * 0.5f;
			lo = c - e; hi = c + e; r = 0;
		}
	}

	// A vertical capsule (Unity defaults: height 2, radius 0.5, center zero).
	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public CollisionFlags collisionFlags;
		public bool isGrounded { get { return (collisionFlags & CollisionFlags.Below) != 0; } }

		internal override void Shape(Vector3 pos, out Vector3 lo, out Vector3 hi, out float r)
		{
			Vector3 s = scale, c = pos + Mul(center, s);
			r = radius * Math.Max(s.x, s.z);
			float h = Math.Max(height * s.y * 0.5f - r, 0);
			lo = c; hi = c; lo.y -= h; hi.y += h;
		}

		// Horizontal part first: cancelled (Sides) if it pushes deeper into a solid collider, trying each axis alone to slide.
		// Then the vertical part: stops on the top of a solid collider below the capsule's middle (Below) or under one above it (Above).
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 p = transform.position;
			List<Collider> solid = Physics.Solids(this);
			collisionFlags = CollisionFlags.None;
			if (motion.x != 0 || motion.z != 0)
			{
				Vector3 h = new Vector3(motion.x, 0, motion.z), hx = new Vector3(motion.x, 0, 0), hz = new Vector3(0, 0, motion.z);
				if (!Blocked(solid, p, p + h)) p = p + h;
				else
				{
					collisionFlags = CollisionFlags.Sides;
					if (motion.x != 0 && !Blocked(solid, p, p + hx)) p = p + hx;
					else if (motion.z != 0 && !Blocked(solid, p, p + hz)) p = p + hz;
				}
			}
			if (motion.y != 0)
			{
				Vector3 lo, hi, clo, chi; float r, cr;
				Shape(p, out lo, out hi, out r);
				float mid = (lo.y + hi.y) * 0.5f, y = p.y + motion.y;
				foreach (Collider c in solid)
				{
					if (Physics.Depth(this, new Vector3(p.x, y, p.z), c) <= 0) continue;
					c.Shape(c.transform.position, out clo, out chi, out cr);
					if (motion.y < 0 && chi.y + cr <= mid) { y = Math.Max(y, p.y + chi.y + cr - (lo.y - r)); collisionFlags |= CollisionFlags.Below; }
					else if (motion.y > 0 && clo.y - cr >= mid) { y = Math.Min(y, p.y + clo.y - cr - (hi.y + r)); collisionFlags |= CollisionFlags.Above; }
				}
				p.y = y;
			}
			transform.position = p;
			return collisionFlags;
		}
		bool Blocked(List<Collider> solid, Vector3 from, Vector3 to)
		{
			foreach (Collider c in solid)
			{
				float d = Physics.Depth(this, to, c);
				if (d > 1e-4f && d > Physics.Depth(this, from, c) + 1e-5f) return true;
			}
			return false;
		}
	}

	public static class Physics
	{
		// Nearest non-trigger collider of the layer mask entered by the ray within distance (a ray starting inside a collider ignores it).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			float best = distance;
			foreach (Collider c in Colliders())
			{
				if (c.isTrigger || (layerMask & 1 << c.gameObject.layer) == 0) continue;
				float t = c.Enter(origin, d);
				if (t <= best) { best = t; hitInfo.collider = c; }
			}
			if (hitInfo.collider == null) return false;
			hitInfo.distance = best;
			hitInfo.point = origin + d * best;
			return true;
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude, layerMask);
		}

		// Enabled colliders of active live objects.
		internal static List<Collider> Colliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in Engine.Objects())
				if (!go.destroyed && go.active)
					foreach (Component c in go.components) if (c is Collider && ((Collider)c).live) list.Add((Collider)c);
			return list;
		}
		// Non-trigger colliders a CharacterController bumps into: not its own nor its children's.
		internal static List<Collider> Solids(CharacterController cc)
		{
			List<Collider> list = Colliders();
			list.RemoveAll(c => c.isTrigger || Under(c.transform, cc.transform));
			return list;
		}
		static bool Under(Transform t, Transform root)
		{
			for (; t != null; t = t.parent) if (t == root) return true;
			return false;
		}

		// Penetration depth of two swollen boxes: > 0 when they overlap.
		internal static float Depth(Vector3 alo, Vector3 ahi, float ar, Vector3 blo, Vector3 bhi, float br)
		{
			float sx = Math.Max(alo.x - bhi.x, blo.x - ahi.x), sy = Math.Max(alo.y - bhi.y, blo.y - ahi.y), sz = Math.Max(alo.z - bhi.z, blo.z - ahi.z);
			float px = Math.Max(sx, 0), py = Math.Max(sy, 0), pz = Math.Max(sz, 0);
			float d = px > 0 || py > 0 || pz > 0 ? (float)Math.Sqrt(px * px + py * py + pz * pz) : Math.Max(sx, Math.Max(sy, sz));
			return ar + br - d;
		}
		internal static float Depth(Collider a, Vector3 apos, Collider b)
		{
			Vector3 alo, ahi, blo, bhi; float ar, br;
			a.Shape(apos, out alo, out ahi, out ar);
			b.Shape(b.transform.position, out blo, out bhi, out br);
			return Depth(alo, ahi, ar, blo, bhi, br);
		}

		// Trigger rule (Unity's): a trigger and another collider on different objects, at least one of them moved by a
		// CharacterController or a Rigidbody (its own or a parent's), not both parts of the same body.
		static Component Body(Collider c)
		{
			if (c is CharacterController) return c;
			for (Transform t = c.transform; t != null; t = t.parent)
			{
				Component rb = t.gameObject.GetComponent(typeof(Rigidbody));
				if (rb != null) return rb;
			}
			return null;
		}
		static bool Eligible(Collider a, Collider b)
		{
			if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) return false;
			Component ba = Body(a), bb = Body(b);
			return (ba != null || bb != null) && !ReferenceEquals(ba, bb);
		}

		static Dictionary<long, Collider[]> inside = new Dictionary<long, Collider[]>();

		// Once per frame before Update: OnTriggerExit then OnTriggerEnter to both sides of each pair that stopped or started overlapping.
		internal static void Simulate()
		{
			List<Collider> all = Colliders();
			var now = new Dictionary<long, Collider[]>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.id > b.id) { a = all[j]; b = all[i]; }
					if (Eligible(a, b) && Depth(a, a.transform.position, b) > 0) now[(long)a.id << 32 | (uint)b.id] = new[] { a, b };
				}
			Dictionary<long, Collider[]> before = inside;
			inside = now;
			foreach (var p in before)
				if (!now.ContainsKey(p.Key)) { Send(p.Value[0], "OnTriggerExit", p.Value[1]); Send(p.Value[1], "OnTriggerExit", p.Value[0]); }
			foreach (var p in now)
				if (!before.ContainsKey(p.Key)) { Send(p.Value[0], "OnTriggerEnter", p.Value[1]); Send(p.Value[1], "OnTriggerEnter", p.Value[0]); }
		}
		static void Send(Collider to, string message, Collider other)
		{
			GameObject go = to.gameObject;
			if (go != null && go.active) Engine.Send(go, message, other);
		}
	}
}
