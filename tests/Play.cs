using System.IO;
using System.Linq;
using UnityEngine;

// Drives a scene started with Host.Start (as the example does) with the example's typed commands.
public static class Play
{
	// Runs the commands; returns what they printed (the `screen` command's text).
	public static string Do(params string[] commands)
	{
		StringWriter output = new StringWriter();
		Host.Out = output;
		foreach (string c in commands) Host.Command(c);
		return output.ToString();
	}

	// Level1 in play: the story starts (Space, escape skips the movie) and the intro cut-scene is ended as its own
	// track ends it; `sets` are typed before the first frame, as the inspector would.
	public static GameManager Story(params string[] sets)
	{
		Host.Start("Level1");
		Do(sets);
		Do("press Space", "wait 1.1", "press escape", "wait 0.04");
		CutSceneManager.GetInstance().End("intro");
		Obj("NPC_enano").animation.Stop();
		Do("wait 0.04");
		return GameManager.GetInstance();
	}

	public static GameObject Obj(string name)
	{
		return Engine.Objects().FirstOrDefault(o => o.name == name);
	}

	// The first live component of that type in the scene.
	public static T Get<T>() where T : class
	{
		return Engine.Objects().Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}
}
