// Stand-in for Unity's Time, Debug, Application, PlayerPrefs (a file in the data folder), Input, SystemInfo,
// QualitySettings, Resources (blank assets) and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		static float _time, _delta;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime;
		public static int frameCount { get; private set; }
		public static float time { get { return Engine.InFixedUpdate ? fixedTime : _time; } }
		public static float deltaTime { get { return Engine.InFixedUpdate ? fixedDeltaTime : _delta; } }

		internal static void Advance(float dt)
		{
			frameCount++;
			_delta = dt * timeScale;
			_time += _delta;
		}
		internal static void Reset() { _time = _delta = fixedTime = 0f; timeScale = 1f; frameCount = 0; }
	}

	public interface ILogger
	{
		bool logEnabled { get; set; }
	}

	public static class Debug
	{
		class Logger : ILogger { public bool logEnabled { get; set; } = true; }
		static readonly Logger log = new Logger();
		public static ILogger logger { get { return log; } }
		public static ILogger unityLogger { get { return log; } }

		public static void Log(object message) { if (log.logEnabled) Console.WriteLine(message); }
		public static void LogError(object message) { if (log.logEnabled) Console.Error.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static string version { get { return Engine.Version; } }
		public static string persistentDataPath { get { return Engine.DataFolder; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		/// <summary>
		/// Only prints the address to the console, where Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
		[Obsolete] public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		[Obsolete] public static string loadedLevelName { get { return Engine.ActiveScene.name; } }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class SystemInfo
	{
		// Stable per data folder: made once and kept in it.
		public static string deviceUniqueIdentifier
		{
			get
			{
				string file = Path.Combine(Engine.DataFolder, "device-id");
				// A fresh random GUID, not derived from the device as Unity's is, so another data
				// folder or a deleted file gives another id.
				if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file).Trim();
			}
		}
	}

	// Stored as a JSON file in the data folder, written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Engine.DataFolder, "playerprefs.json"); } }

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					values = File.Exists(loadedFrom)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		internal static void Reload() { values = null; }

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}
		public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}
	}

	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape, Return }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.KeyDown(key); }
		public static bool GetKeyUp(KeyCode key) { return Engine.KeyUp(key); }
	}

	public static class Resources
	{
		// Art and sound are not part of this build: each load answers a blank asset of the asked type.
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			// Never null here, even for a path with no asset, whereas Unity's Resources.Load
			// returns null then.
			Object asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
			asset.name = path;
			return asset;
		}
	}

	public static class JsonUtility
	{
		/// <summary>
		/// Fills public fields and public settable properties, but not private fields marked
		/// SerializeField, while Unity's JsonUtility fills serialized fields and never properties.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			NumberHandling = System.Text.Json.Serialization.JsonNumberHandling.AllowReadingFromString,
		};
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}
}
