using System.Collections.Generic;
using UnityEngine;

// Small helpers the scene builders share: objects, components, and the sized arrays a scene file would hold.
public static class Kit
{
	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		if (!active)
			go.active = false;
		return go;
	}

	// A new object named `name` under `parent`, holding a T.
	public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
	{
		return Obj(name, parent, active).AddComponent<T>();
	}

	// `count` children of `parent` named prefix0, prefix1, ... each holding a T.
	public static T[] Array<T>(GameObject parent, string prefix, int count) where T : Component
	{
		T[] items = new T[count];
		for (int i = 0; i < count; i++)
			items[i] = Add<T>(prefix + i, parent);
		return items;
	}

	public static List<T> List<T>(GameObject parent, string prefix, int count) where T : Component
	{
		return new List<T>(Array<T>(parent, prefix, count));
	}

	public static UILabel Label(string name, GameObject parent, string text)
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	// The sound player every scene has: three channels and one blank clip a sound.
	public static void Audio()
	{
		AudioController audio = Add<AudioController>("AudioController");
		audio.channels = Array<AudioSource>(audio.gameObject, "channel", 3);
		audio.clips = new AudioClip[9];
		for (int i = 0; i < 9; i++)
		{
			audio.clips[i] = new AudioClip();
			audio.clips[i].name = ((AudioType)i).ToString();
		}
	}
}
