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
