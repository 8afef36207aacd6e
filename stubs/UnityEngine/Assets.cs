// Stand-in for Unity 3's asset types as plain data. Placeholder constructors for the host:
//   new TextAsset(text) ; new AudioClip(name, lengthSeconds) ; new AnimationClip(name, lengthSeconds)
//   new MovieTexture(name, audioClip) ; new Texture2D(width, height) ; new Mesh { vertices = ... } ; new Material() / new Material(other)
//   new GUISkin() ; new GUIStyle()
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string _text;
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		public AnimationClip(string name, float length) { this.name = name; this.length = length; }
		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public sealed class AnimationEvent
	{
		public float floatParameter, time;
		public string functionName;
		public AnimationState animationState;
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// SetPixel and Apply are empty here, so no pixel data is kept, unlike Unity, where
		/// SetPixel writes the texture's pixels and Apply uploads them.
		/// </summary>
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	// isPlaying while less than its audio clip's length (scaled time) has passed since Play.
	public class MovieTexture : Texture
	{
		public AudioClip audioClip;
		float started = -1;
		public MovieTexture(string name, AudioClip audioClip) { this.name = name; this.audioClip = audioClip; }
		public void Play() { started = Time.time; }
		public void Stop() { started = -1; }
		public bool isPlaying { get { return started >= 0 && Time.time - started < (audioClip == null ? 0 : audioClip.length); } }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int vertexCount { get { return vertices.Length; } }
		/// <summary>
		/// RecalculateBounds does nothing in this stub, whereas in Unity it recomputes the mesh
		/// bounds from its vertices.
		/// </summary>
		public void RecalculateBounds() { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();
		public Material() { colors["_Color"] = Color.white; }
		public Material(Material source)
		{
			name = source.name; mainTexture = source.mainTexture;
			colors = new Dictionary<string, Color>(source.colors);
			offsets = new Dictionary<string, Vector2>(source.offsets); scales = new Dictionary<string, Vector2>(source.scales);
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { Vector2 o; return offsets.TryGetValue(propertyName, out o) ? o : new Vector2(0, 0); }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
	}

	public class GUISkin : Object { }
	public class GUIStyleState { public Texture2D background; public Color textColor = Color.white; }
	public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }
	public sealed class GUILayoutOption { internal float value; }
}
