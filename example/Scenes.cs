// The scenes that the game loads by name. Unity reads them from scene files; here each one is built in
// code with the objects its scripts use, and blank placeholder art (textures, clips, movies).
using System;
using UnityEngine;

public static partial class Scenes
{
	public static void Build(string name)
	{
		switch (name)
		{
			case "Intro": Intro(); break;
			case "StartMenu": StartMenu(); break;
			case "Level1": Level1(); break;
			case "Survival": Survival(); break;
			case "EndSurvival": EndSurvival(); break;
			case "Win": Win(); break;
			case "_finalDemo": FinalDemo(); break;
			default: Debug.LogError("Scenes: no scene named " + name); break;
		}
	}

	// The version/score server (stubs/ScoreServer) that the WWW calls reach: a setting pointing at this machine.
	public static string ServerUrl
	{
		get { return Environment.GetEnvironmentVariable("SCORE_SERVER_URL") ?? "http://127.0.0.1:8085/"; }
	}

	public static TextAsset LipDat() { return new TextAsset(ServerUrl); }

	// An empty object under a parent, at a local position.
	public static GameObject Obj(string name, Transform parent = null, Vector3 pos = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = pos;
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, Vector3 pos = default(Vector3)) where T : Component
	{
		return Obj(name, parent, pos).AddComponent<T>();
	}

	public static Texture2D Blank() { return new Texture2D(2, 2); }

	public static AudioClip Clip(string name, float length = 1f) { return new AudioClip(name, length); }

	public static MovieTexture Movie(string name, float length) { return new MovieTexture(name, Clip(name + "_audio", length)); }

	public static GUITexture GuiTex(string name, Transform parent = null)
	{
		GUITexture t = Add<GUITexture>(name, parent);
		t.texture = Blank();
		return t;
	}

	public static GUIText GuiText(string name, Transform parent = null, string text = "")
	{
		GUIText t = Add<GUIText>(name, parent);
		t.text = text;
		return t;
	}

	// An Animation holding a clip of each name (1 s unless given as "name:seconds").
	public static Animation Anim(GameObject go, params string[] clips)
	{
		Animation anim = go.AddComponent<Animation>();
		foreach (string c in clips)
		{
			string[] p = c.Split(':');
			AnimationClip clip = new AnimationClip(p[0], p.Length > 1 ? float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture) : 1f);
			anim.AddClip(clip, p[0]);
			if (anim.clip == null) anim.clip = clip;
		}
		return anim;
	}
}
