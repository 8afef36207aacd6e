// Stand-in for UnityEngine.Object: identity, destroyed-equals-null, Destroy, DontDestroyOnLoad, Instantiate (hierarchy clone).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) Engine.timers.Add(new Engine.Timer { at = Time.time + t, target = obj }); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj is Component ? ((Component)obj).gameObject : null);
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		// Clones the whole hierarchy of a GameObject (or of a component's GameObject); returns the original's counterpart.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// An original that is neither a GameObject nor a Component throws InvalidCastException
			// in this stub, unlike Unity, which also clones other objects such as materials.
			GameObject root = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			var comps = new List<Component>();
			Engine.loading++;
			GameObject clone = CloneGo(root, null, map, comps);
			foreach (Component c in comps)
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(c), map));
			foreach (Component c in comps) c.OnCloned();
			clone.name = root.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.loading--;
			if (Engine.loading == 0) Engine.AwakePending();
			return map[original];
		}

		static GameObject CloneGo(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> comps)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer; go.active = src.active;
			map[src] = go; map[src.transform] = go.transform;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			if (parent != null) { go.transform.parentT = parent; parent.children.Add(go.transform); }
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				// Unlike Unity, which runs the component's constructor and copies only serialized
				// fields, this stub skips the constructor and makes a shallow copy of every
				// instance field, private and non-serialized ones included.
				Component n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
				for (Type t = c.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(n, f.GetValue(c));
				n.id = ++nextId; n.destroyed = false; n.awoken = false; n.started = false;
				map[c] = n; comps.Add(n);
				go.Attach(n);
			}
			foreach (Transform ch in src.transform.children.ToArray()) CloneGo(ch.gameObject, go.transform, map, comps);
			return go;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object r;
			if ((object)o != null) return map.TryGetValue(o, out r) ? r : o;
			Array a = v as Array;
			if (a != null)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map), i);
				return n;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) n.Add(Remap(e, map));
				return n;
			}
			return v;
		}
	}
}
