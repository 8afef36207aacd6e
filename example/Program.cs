// The start: `dotnet run --project example -- [Scene]` builds the scene (default Intro), then runs
// frames at Engine.frameTime between typed commands, one a line, until `quit`, the end of input or Application.Quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : "Intro");
		Host.Run(Console.In, Console.Out);
	}
}

// The command interpreter, also for tests: wait S, press/hold/release NAME, axis NAME V, mouse X Y, click NAME,
// type TEXT, set OBJECT FIELD VALUE, screen, quit. press, click and type run one frame after their input.
public static class Host
{
	public static TextWriter Out = Console.Out;

	// A fresh engine with the named scene built (no frame run yet, so `set` comes before Start, as in the inspector).
	public static void Start(string scene)
	{
		Engine.Reset();
		Engine.SceneLoader = Scenes.Build;
		Engine.LoadLevelNow(scene);
	}

	public static void Run(TextReader input, TextWriter output)
	{
		Out = output;
		string line;
		while (!Engine.quit && (line = input.ReadLine()) != null && line.Trim() != "quit")
			try { Command(line); }
			catch (Exception e) { Out.WriteLine("error: " + e.Message); }
	}

	public static void Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string rest = w.Length > 1 ? w[1] : "";
		string[] a = rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		switch (w[0])
		{
			case "wait": Engine.Run(F(rest)); break;
			case "press": Engine.Press(rest); Engine.Step(); break;
			case "hold": Engine.Hold(rest); break;
			case "release": Engine.Release(rest); break;
			case "axis": int k = rest.LastIndexOf(' '); Engine.SetAxis(rest.Substring(0, k), F(rest.Substring(k + 1))); break;
			case "mouse": Engine.mousePosition = new Vector3(F(a[0]), F(a[1]), 0); break;
			case "type": Engine.typedText = rest; Engine.Step(); break;
			case "click":
				GameObject go = Find(rest);
				if (go != null) Engine.Click(go);
				else Engine.ClickLabel(rest);
				Engine.Step();
				break;
			case "set": Set(a[0], a[1], a.Length > 2 ? a[2] : ""); break;
			case "screen": Out.Write(ScreenText()); break;
			default: Out.WriteLine("unknown command: " + line); break;
		}
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		List<GameObject> all = Engine.Objects().Where(o => o.name == name).ToList();
		return all.FirstOrDefault(o => o.active) ?? all.FirstOrDefault();
	}

	static IEnumerable<Component> Components(GameObject go)
	{
		return go.GetComponentsInChildren<Component>().Where(c => c.gameObject == go);
	}

	// A public field of a component on the object, parsed by the field's type, as the inspector would set it.
	public static void Set(string obj, string field, string value)
	{
		GameObject go = Find(obj);
		foreach (Component c in go == null ? new Component[0] : Components(go))
		{
			FieldInfo f = c.GetType().GetField(field, BindingFlags.Public | BindingFlags.Instance);
			if (f == null) continue;
			Type t = f.FieldType;
			f.SetValue(c, t.IsEnum ? Enum.Parse(t, value, true) : Convert.ChangeType(value, t, CultureInfo.InvariantCulture));
			return;
		}
		Out.WriteLine("set: no field " + field + " on " + obj);
	}

	// What the screen shows: the scene, enabled GUITexts and GUITextures of active objects, playing audio and movies,
	// the buttons and labels of the last OnGUI pass, the camera.
	public static string ScreenText()
	{
		StringWriter s = new StringWriter();
		s.WriteLine("scene " + Engine.loadedLevel);
		Camera cam = null;
		HashSet<MovieTexture> movies = new HashSet<MovieTexture>();
		foreach (GameObject go in Engine.Objects().Where(o => o.active))
			foreach (Component c in Components(go))
			{
				if (c is GUIText && ((GUIText)c).enabled) s.WriteLine("text " + go.name + ": " + ((GUIText)c).text.Replace("\n", "\n  "));
				if (c is GUITexture && ((GUITexture)c).enabled) s.WriteLine("texture " + go.name);
				if (c is AudioSource && ((AudioSource)c).isPlaying) s.WriteLine("audio " + go.name + ": " + ((AudioSource)c).clip.name);
				if (c is Camera && ((Camera)c).enabled && (cam == null || ((Camera)c).depth > cam.depth)) cam = (Camera)c;
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object v = f.GetValue(c);
					foreach (MovieTexture m in v is MovieTexture ? new[] { (MovieTexture)v } : v as MovieTexture[] ?? new MovieTexture[0])
						if (m != null && m.isPlaying && movies.Add(m)) s.WriteLine("movie " + m.name);
				}
			}
		foreach (string d in Engine.drawn) s.WriteLine("gui " + d.TrimEnd('\n').Replace("\n", "\n  "));
		s.WriteLine("camera " + (cam == null ? "none" : cam.name));
		return s.ToString();
	}
}
