// Stand-in for the game engine's static services: Time, Input, Screen, Debug, Random, Application and Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, real;

		public static float deltaTime { get; private set; }
		public static float time => (float)now;
		public static float realtimeSinceStartup => (float)real;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }

		internal static void Advance(float frameTime)
		{
			deltaTime = frameTime * timeScale;
			now += deltaTime;
			real += frameTime;
			frameCount++;
		}

		internal static void Reset()
		{
			now = real = 0;
			deltaTime = 0;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), thisFrame = new HashSet<KeyCode>();

		public static Vector3 acceleration { get; set; }
		public static int touchCount => current.Length;
		public static Touch GetTouch(int index) => current[index];
		public static bool GetKeyUp(KeyCode key) => thisFrame.Contains(key);

		// Host side: touches stay until changed; a pressed key is down and up during the next frame only.
		public static void SetTouches(params Touch[] touches) => current = touches == null ? new Touch[0] : (Touch[])touches.Clone();
		public static void PressKey(KeyCode key) => pressed.Add(key);

		internal static void BeginFrame()
		{
			thisFrame.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void EndFrame() => thisFrame.Clear();

		internal static void Reset()
		{
			current = new Touch[0];
			pressed.Clear();
			thisFrame.Clear();
			acceleration = Vector3.zero;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is a fixed 800 by 480 that callers may set, whereas in Unity Screen.width and
		/// height are read-only and report the real screen.
		/// </summary>
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
	}

	public static class Debug
	{
		/// <summary>
		/// Messages are discarded until Writer is set, whereas Unity sends them to its console and
		/// log file.
		/// </summary>
		static TextWriter writer = TextWriter.Null;

		public static TextWriter Writer
		{
			get => writer;
			set => writer = value ?? TextWriter.Null;
		}

		public static void Log(object message) => writer.WriteLine(message);
		public static void LogWarning(object message) => writer.WriteLine("Warning: " + message);
		public static void LogError(object message) => writer.WriteLine("Error: " + message);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) => rng = new System.Random(seed);
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
		public static float Range(float min, float max) => min + (max - min) * value;
		public static float value => (float)(rng.Next() / (double)(int.MaxValue - 1));
	}

	public static class Application
	{
		static string dataPath;

		// Default: $GAME_SAVE_DIR, else ./saves; the folder is created.
		public static string persistentDataPath
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
				string p = dataPath ?? (string.IsNullOrEmpty(env) ? Path.Combine(Directory.GetCurrentDirectory(), "saves") : env);
				Directory.CreateDirectory(p);
				return p;
			}
			set => dataPath = value;
		}

		public static int loadedLevel { get; internal set; }

		// During a frame the load happens at the end of that frame; outside a frame at once.
		public static void LoadLevel(int index)
		{
			if (PlayerLoop.InFrame)
			{
				PlayerLoop.PendingLevel = index;
			}
			else
			{
				PlayerLoop.LoadLevel(index);
			}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in PlayerLoop.Behaviours())
			{
				if (!b.destroyed)
				{
					PlayerLoop.Send(b, "OnApplicationQuit");
				}
			}
			// Quit only sends OnApplicationQuit and raises a flag for the host loop, whereas in a
			// built player Unity's Quit closes the application.
			PlayerLoop.QuitRequested = true;
		}
	}

	public static class Resources
	{
		// Reads <app folder>/Resources/<path>.json, .txt or .bytes as a TextAsset; null when missing.
		public static Object Load(string path)
		{
			foreach (string ext in new[] { ".json", ".txt", ".bytes" })
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
				{
					return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
				}
			}
			return null;
		}
	}
}
