// Stand-in for Unity 3's Time, Input, Screen, Application, Debug, enums, attributes and plain-state components.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;
	}

	public static class Input
	{
		public static bool GetButton(string name) { return Engine.held.Contains(name); }
		public static bool GetButtonDown(string name) { return Engine.down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key.ToString()); }
		public static float GetAxis(string name) { float v; return Engine.axes.TryGetValue(name, out v) ? v : 0f; }
		public static Vector3 mousePosition { get { return Engine.mousePosition; } }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1024 by 768 here, unlike Unity, which reports the size of the current window or
		/// screen.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
		public static bool fullScreen, lockCursor, showCursor = true;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quit = true; }
		/// <summary>
		/// Always reports LinuxPlayer here, whatever system runs the code, unlike Unity, which
		/// reports the actual platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		// A writable folder: $GAME_DATA_PATH, else <temp>/gamedata.
		public static string dataPath
		{
			get
			{
				// Unity's dataPath points to the game's own data folder instead; here the folder
				// is also created on each read if it does not exist.
				string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "gamedata");
				Directory.CreateDirectory(p);
				return p;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Write("ERROR: " + (message == null ? "Null" : message.ToString())); }
		static void Write(string s) { Console.Out.WriteLine(s); Engine.log.Add(s); }
	}

	public enum KeyCode { None, Alpha1, Alpha2, F1, F2, F3, F4, F5, H, KeypadDivide, KeypadMinus, KeypadMultiply, KeypadPlus, Space, Escape }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public Type m_Type0; public RequireComponent(Type type) { m_Type0 = type; } }

	public static class Gizmos
	{
		public static Color color;
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class Camera : Behaviour { public float depth; public int cullingMask = -1; }
	public class Light : Behaviour { public Color color = Color.white; }
	public class GUILayer : Behaviour { }
	public class TextMesh : Component { public string text = ""; }
	public class ParticleEmitter : Component { public bool emit = true; }
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		bool own;
		// As in Unity, 'material' gives this renderer its own copy on first use.
		public Material material
		{
			get { if (!own && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); own = true; } return sharedMaterial; }
			set { sharedMaterial = value; own = true; }
		}
		internal override void OnCloned() { own = false; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class MeshFilter : Component { public Mesh sharedMesh; }
}
