// Stand-in for Unity 3's legacy Animation: a state per clip whose time advances with speed and wrap mode (no pose is computed);
// clip events call the named method on the object's components when the playing state's time passes them.
// Host: AddClip(clip, name); 'clip' is the default clip (played at the first frame when playAutomatically).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time, speed = 1f, weight = 1f;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip == null ? 0 : clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;
		public bool playAutomatically = true;
		bool autoDone;

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
		}
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public bool isPlaying { get { return states.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

		public bool Play()
		{
			if (clip == null) return false;
			if (this[clip.name] == null) AddClip(clip, clip.name);
			return Play(clip.name);
		}
		public bool Play(string name)
		{
			AnimationState st = this[name];
			if (st == null) return false;
			foreach (AnimationState s in states) if (s != st && s.layer == st.layer) { s.enabled = false; s.time = 0; }
			if (!st.enabled) st.time = 0;
			st.enabled = true; st.weight = 1f;
			return true;
		}
		/// <summary>
		/// CrossFade here ignores fadeLength and switches at once through Play, unlike Unity, which
		/// fades the new state in over fadeLength seconds.
		/// </summary>
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
		public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }
		/// <summary>
		/// Sample does nothing in this stub, whereas Unity applies the enabled states' current
		/// times to the object's pose.
		/// </summary>
		public void Sample() { }

		internal override void OnCloned()
		{
			var copy = new List<AnimationState>();
			foreach (AnimationState s in states)
				copy.Add(new AnimationState { name = s.name, clip = s.clip, time = s.time, speed = s.speed, weight = s.weight, layer = s.layer, enabled = s.enabled, wrapMode = s.wrapMode });
			states = copy;
		}

		internal void Advance(float dt)
		{
			if (!autoDone) { autoDone = true; if (playAutomatically && clip != null && !isPlaying) Play(); }
			foreach (AnimationState s in states.ToArray())
			{
				if (!s.enabled || dt == 0) continue;
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				float len = s.length, from = s.time, to = s.time + dt * s.speed;
				if (w == WrapMode.Loop || w == WrapMode.PingPong)
				{
					while (len > 0 && to >= len) { Fire(s, from, len); from = 0; to -= len; }
					Fire(s, from, to);
					s.time = to;
				}
				else if (to >= len && w != WrapMode.ClampForever)
				{
					Fire(s, from, len);
					s.enabled = false; s.time = 0;
				}
				else { if (to > len) to = len; Fire(s, from, to); s.time = to; }
			}
		}
		void Fire(AnimationState s, float from, float to)
		{
			if (s.clip == null) return;
			foreach (AnimationEvent e in s.clip.events.ToArray())
				if ((from < e.time || from == 0 && e.time == 0) && e.time <= to && e.functionName != null)
				{
					e.animationState = s;
					Engine.Send(gameObject, e.functionName, e);
				}
		}
	}
}
