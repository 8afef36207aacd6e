// Host API of the engine stand-in (not a Unity type): the frame loop, scene loading, input feeding and message sending.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Timer { public float at; public Object target; public string method; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> pending = new List<Component>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Timer> timers = new List<Timer>();
		internal static HashSet<string> held = new HashSet<string>(StringComparer.OrdinalIgnoreCase), down = new HashSet<string>(StringComparer.OrdinalIgnoreCase), pressed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static int loading, frameCount;
		internal static string pendingLevel, clickPending, clickActive;
		static Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();

		public static Action<string> SceneLoader;
		public static float frameTime = 0.02f;
		public static bool quit;
		public static string loadedLevel;
		public static string typedText;
		public static Vector3 mousePosition;
		public static List<string> log = new List<string>();
		public static List<string> drawn = new List<string>();

		public static void Reset()
		{
			foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); pending.Clear(); coroutines.Clear(); timers.Clear();
			held.Clear(); down.Clear(); pressed.Clear(); axes.Clear();
			loading = 0; frameCount = 0;
			Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0; Time.timeScale = 1;
			log.Clear(); drawn.Clear(); quit = false; pendingLevel = clickPending = clickActive = typedText = loadedLevel = null;
			mousePosition = Vector3.zero;
			Random.rng = new System.Random(0); AudioListener.volume = 1;
		}

		public static List<GameObject> Objects() { return objects.Where(o => !o.destroyed).ToList(); }

		// Host: makes a built object a prefab (an asset): out of the scene, never awoken or updated; Instantiate clones it live.
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in go.GetComponentsInChildren<Transform>()) { objects.Remove(t.gameObject); pending.RemoveAll(c => c.gameObject == t.gameObject); }
			return go;
		}

		public static void BeginLoad() { loading++; }
		public static void EndLoad() { if (--loading <= 0) { loading = 0; AwakePending(); } }

		public static void LoadLevelNow(string name)
		{
			foreach (GameObject go in objects.ToArray()) if (!go.transform.root.gameObject.keep) DestroyNow(go);
			loadedLevel = name;
			BeginLoad();
			try { if (SceneLoader != null) SceneLoader(name); }
			finally { EndLoad(); }
		}

		public static void Step()
		{
			frameCount++;
			// Every frame here lasts exactly frameTime (scaled by timeScale for deltaTime), unlike
			// Unity, where deltaTime follows the measured length of each frame.
			Time.deltaTime = frameTime * Time.timeScale; Time.time += Time.deltaTime; Time.realtimeSinceStartup += frameTime;
			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour b in Behaviours(true))
					if (!b.started) { b.started = true; again = true; Call(b, "Start", null, false); }
			}
			Physics.Simulate();
			foreach (MonoBehaviour b in Behaviours(false)) Call(b, "Update", null, false);
			foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(false)) c.Step();
			foreach (Timer t in Due(true)) if (t.target) Call((Component)t.target, t.method, null, false);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			foreach (GameObject go in objects.ToArray())
				if (go.active && !go.destroyed) foreach (Animation a in go.components.OfType<Animation>().ToArray()) if (a.enabled) a.Advance(Time.deltaTime);
			foreach (MonoBehaviour b in Behaviours(false)) Call(b, "LateUpdate", null, false);
			clickActive = clickPending; clickPending = null; drawn.Clear();
			// OnGUI runs once per frame here, unlike Unity, which calls it at least twice per
			// frame (for layout and for repaint) and again for each input event.
			foreach (MonoBehaviour b in Behaviours(false)) Call(b, "OnGUI", null, false);
			clickActive = null;
			foreach (Coroutine c in coroutines.ToArray()) if (c.Ready(true)) c.Step();
			// Timers without a method destroy their target only now, after OnGUI and the
			// end-of-frame coroutines; Unity destroys objects after the Update loop but before
			// rendering.
			foreach (Timer t in Due(false)) DestroyNow(t.target);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			down.Clear();
			foreach (string p in pressed) held.Remove(p);
			pressed.Clear();
			if (pendingLevel != null) { string l = pendingLevel; pendingLevel = null; LoadLevelNow(l); }
		}
		// Timers that are due (Invoke ones, or Destroy ones), removed from the list.
		static Timer[] Due(bool invokes)
		{
			Timer[] due = timers.Where(t => (t.method != null) == invokes && t.at <= Time.time + 1e-4f).ToArray();
			foreach (Timer t in due) timers.Remove(t);
			return due;
		}
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !quit; t += frameTime) Step();
		}

		// Active objects' MonoBehaviours that are awoken and enabled; 'unstarted' = not yet started, else started ones only.
		static List<MonoBehaviour> Behaviours(bool unstarted)
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.active && !go.destroyed)
					foreach (Component c in go.components)
						if (c is MonoBehaviour && c.awoken && ((MonoBehaviour)c).enabled && c.started != unstarted) list.Add((MonoBehaviour)c);
			return list;
		}

		public static void Press(string name) { down.Add(name); held.Add(name); pressed.Add(name); }
		public static void Hold(string name) { if (held.Add(name)) down.Add(name); }
		public static void Release(string name) { held.Remove(name); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void ClickLabel(string label) { clickPending = label; }
		// As in Unity, mouse messages reach only an active object whose GUITexture, if it has one, is enabled.
		public static void Click(GameObject go)
		{
			if (go.guiTexture != null && !go.guiTexture.enabled) return;	// Send skips inactive objects
			foreach (string m in new[] { "OnMouseEnter", "OnMouseDown", "OnMouseUp", "OnMouseExit" }) Send(go, m, null);
		}

		// Calls the message on every MonoBehaviour of an active object; returns whether any had it.
		public static bool Send(GameObject go, string message, object arg)
		{
			bool any = false;
			if (go == null || !go.active) return false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Call(c, message, arg, arg != null);
			return any;
		}

		internal static void Awake(Component c)
		{
			if (c.awoken || c.destroyed || !c.gameObject.active) return;
			c.awoken = true;
			if (c is MonoBehaviour) Call(c, "Awake", null, false);
		}
		internal static void AwakePending()
		{
			while (pending.Count > 0)
			{
				Component[] list = pending.ToArray();
				pending.Clear();
				foreach (Component c in list) Awake(c);
			}
		}

		// Most-derived method of that name (private and inherited included); takes the argument, a float of an AnimationEvent, or nothing.
		static bool Call(Component c, string name, object arg, bool withArg)
		{
			string key = c.GetType().FullName + "." + name;
			MethodInfo[] ms;
			if (!methods.TryGetValue(key, out ms))
			{
				ms = new MethodInfo[0];
				for (Type t = c.GetType(); t != null && ms.Length == 0; t = t.BaseType)
					ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				methods[key] = ms;
			}
			MethodInfo mi = null; object[] args = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0 && mi == null) { mi = m; args = new object[0]; }
				else if (ps.Length == 1 && withArg)
				{
					Type pt = ps[0].ParameterType;
					if (arg is AnimationEvent && pt == typeof(float)) { mi = m; args = new object[] { ((AnimationEvent)arg).floatParameter }; break; }
					if (pt.IsInstanceOfType(arg)) { mi = m; args = new object[] { arg }; break; }
				}
			}
			if (mi == null) return false;
			try
			{
				IEnumerator r = mi.Invoke(c, args) as IEnumerator;
				if (r != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(r);
			}
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			catch (Exception e) { Debug.LogError(e); }
			return true;
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent to the removed MonoBehaviours here, unlike Unity,
		/// which calls OnDestroy on each of them.
		/// </summary>
		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform ch in go.transform.children.ToArray()) DestroyNow(ch.gameObject);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
				foreach (Component c in go.components) c.destroyed = true;
				objects.Remove(go);
			}
			else if (o is Component && !(o is Transform)) ((Component)o).gameObject.components.Remove((Component)o);
			else if (o is Transform) return;
			o.destroyed = true;
		}
	}
}
