// Stand-in for UnityEngine.Component / Behaviour / MonoBehaviour (coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go == null ? null : go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool active { get { return go.active; } set { go.active = value; } }
		internal virtual void OnCloned() { }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return go.GetComponentsInChildren<T>(); }
		public Animation animation { get { return go.animation; } }
		public AudioSource audio { get { return go.audio; } }
		public Renderer renderer { get { return go.renderer; } }
		public GUIText guiText { get { return go.guiText; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public ParticleEmitter particleEmitter { get { return go.particleEmitter; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so setting it sends no OnEnable or OnDisable, unlike Unity's enabled
		/// property; it only decides whether Engine calls Start, Update, LateUpdate and OnGUI on
		/// the behaviour.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// The first step runs at once (as in Unity); the rest is resumed by Engine each frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			c.Step();
			if (!c.done) Engine.coroutines.Add(c);
			return c;
		}
		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add(new Engine.Timer { at = Time.time + time, target = this, method = methodName });
		}
		public void CancelInvoke(string methodName)
		{
			Engine.timers.RemoveAll(t => t.target == this && t.method == methodName);
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done, endOfFrame;
		internal int frame;
		internal float until;
		internal object wait;

		internal bool Ready(bool endPhase)
		{
			if (done || owner.destroyed || frame == Engine.frameCount && !endPhase) return false;
			if (endOfFrame) return endPhase;
			if (endPhase) return false;
			if (wait is Coroutine) return ((Coroutine)wait).done;
			if (wait is WWW) return ((WWW)wait).isDone;
			return Time.time + 1e-4f >= until;
		}
		internal void Step()
		{
			frame = Engine.frameCount; endOfFrame = false; wait = null; until = 0;
			try { done = !routine.MoveNext(); }
			catch (Exception e) { done = true; Debug.LogError(e); }
			if (done) return;
			object y = routine.Current;
			if (y is WaitForSeconds) until = Time.time + ((WaitForSeconds)y).seconds;
			else if (y is WaitForEndOfFrame) endOfFrame = true;
			else wait = y;
		}
	}
}
