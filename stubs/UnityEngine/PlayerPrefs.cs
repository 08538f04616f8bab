// Stand-in for the game engine's PlayerPrefs: a flat JSON object in <persistentDataPath>/playerprefs.json, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");

		// Loaded on first use, and again whenever persistentDataPath points somewhere else.
		static Dictionary<string, object> Data
		{
			get
			{
				string p = FilePath;
				if (data == null || p != loadedFrom)
				{
					data = Read(p);
					loadedFrom = p;
				}
				return data;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");

		public static void DeleteAll()
		{
			Data.Clear();
			Save();
		}

		static void Set(string key, object value)
		{
			Data[key] = value;
			Save();
		}

		public static void Save()
		{
			Dictionary<string, object> d = Data;
			string p = loadedFrom;
			using (var stream = new MemoryStream())
			{
				using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
				{
					w.WriteStartObject();
					foreach (KeyValuePair<string, object> kv in d)
					{
						w.WritePropertyName(kv.Key);
						if (kv.Value is int i)
						{
							w.WriteNumberValue(i);
						}
						else
						{
							w.WriteStringValue((string)kv.Value);
						}
					}
					w.WriteEndObject();
				}
				File.WriteAllBytes(p + ".tmp", stream.ToArray());
			}
			File.Move(p + ".tmp", p, true);
		}

		static Dictionary<string, object> Read(string path)
		{
			var d = new Dictionary<string, object>();
			if (!File.Exists(path))
			{
				return d;
			}
			try
			{
				using JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(path));
				foreach (JsonProperty e in doc.RootElement.EnumerateObject())
				{
					if (e.Value.ValueKind == JsonValueKind.String)
					{
						d[e.Name] = e.Value.GetString();
					}
					else if (e.Value.ValueKind == JsonValueKind.Number && e.Value.TryGetInt32(out int i))
					{
						// Only strings and numbers that fit an int are kept, so a value such as
						// 1.5 is dropped. Unity's PlayerPrefs also stores floats through SetFloat
						// and GetFloat, which this stub does not have.
						d[e.Name] = i;
					}
				}
			}
			catch (JsonException)
			{
				Debug.LogWarning("playerprefs.json is unreadable; starting empty");
			}
			return d;
		}
	}
}
