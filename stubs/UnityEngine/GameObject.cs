// Stand-in for UnityEngine.GameObject: components, tag/layer, Unity 3 'active' flag, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		bool _active = true;
		Transform _transform;
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag is set that is not defined in its
		/// tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			_transform = (Transform)AddComponent(typeof(Transform));
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }

		// Unity 3: the object's own flag; an inactive object gets no messages. Activation Awakes components not awoken yet.
		public bool active
		{
			get { return _active; }
			set
			{
				if (_active == value) return;
				_active = value;
				if (!value) Engine.coroutines.RemoveAll(c => c.owner.gameObject == this);
				else if (Engine.loading == 0) foreach (Component c in components.ToArray()) Engine.Awake(c);
			}
		}
		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform t in transform.children.ToArray()) t.gameObject.SetActiveRecursively(state);
		}

		/// <summary>
		/// Adds only the given type: a RequireComponent attribute on it is ignored here, whereas
		/// Unity also adds each required component that is missing.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (Engine.loading == 0) Engine.Awake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is Transform == false && Engine.loading > 0) Engine.pending.Add(c);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponentInChildren(Type type)
		{
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform t in transform.children) if ((c = t.gameObject.GetComponentInChildren(type)) != null) return c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : class { return GetComponentInChildren(typeof(T)) as T; }
		public T[] GetComponentsInChildren<T>() where T : class
		{
			var list = new List<T>();
			Collect(list);
			return list.ToArray();
		}
		void Collect<T>(List<T> list) where T : class
		{
			foreach (Component c in components) if (c is T) list.Add(c as T);
			foreach (Transform t in transform.children) t.gameObject.Collect(list);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Collider collider { get { return GetComponent(typeof(Collider)) as Collider; } }
		public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }

		public static GameObject Find(string name)
		{
			// Matches the whole name only; Unity also accepts a path with '/' and searches down
			// the hierarchy.
			foreach (GameObject go in Engine.objects) if (go.active && !go.destroyed && go.name == name) return go;
			return null;
		}

		public void SendMessage(string methodName, object value)
		{
			if (!Engine.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}
}
