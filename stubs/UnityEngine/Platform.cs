// Stand-in for the Unity engine's Time (advanced by the host's frame steps), Screen (800 x 480),
// Application (persistentDataPath from UNITY_PERSISTENT_DATA_PATH, else a folder under the user's
// home), PlayerPrefs (kept in a file there), Debug, JsonUtility (handed on to System.Text.Json,
// public fields), Resources and TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static double now;

		public static float deltaTime { get; private set; }
		public static float time { get { return (float)now; } }
		public static double timeAsDouble { get { return now; } }
		/// <summary>
		/// Here this is the host's stepped game time, while Unity measures real time since
		/// start-up, whether or not frames advance.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)now; } }
		public static int frameCount { get; private set; }

		internal static void Advance(float step)
		{
			deltaTime = step;
			now += step;
			frameCount++;
		}

		internal static void Reset()
		{
			now = 0;
			deltaTime = 0;
			frameCount = 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed in this stub; Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public static class Application
	{
		public static bool isEditor { get { return false; } }

		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "SoliCheck");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string storeFile;

		static Store Data
		{
			get
			{
				string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (store == null || file != storeFile)
				{
					storeFile = file;
					store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
				}
				return store;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Data.ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data.strings.TryGetValue(key, out string v) ? v : defaultValue; }

		/// <summary>
		/// Each set writes the whole store to disk at once, while Unity keeps changes in memory
		/// until Save is called or the application quits.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			Data.ints[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			Data.strings[key] = value;
			Save();
		}

		public static void Save() { File.WriteAllText(storeFile, JsonSerializer.Serialize(Data)); }

		internal static void Reload() { store = null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogError(object message)
		{
			Engine.Errors.Add(message?.ToString());
			Console.Error.WriteLine(message);
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// System.Text.Json writes public properties too and skips private [SerializeField] fields,
		/// the reverse of Unity's JsonUtility on both counts.
		/// </summary>
		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	public static class Resources
	{
		/// <summary>No assets are bundled with the stand-in: nothing is found.</summary>
		public static T Load<T>(string path) where T : Object { return null; }
	}

	public class TextAsset : Object
	{
		public string text = "";
	}
}
