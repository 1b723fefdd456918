// Stand-in for the Unity engine: Application, SceneManager, Time, Debug, PlayerPrefs, JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application
	{
		static string dataPath;

		public static NetworkReachability internetReachability { get { return Host.Reachability; } }
		/// <summary>
		/// This stub always reports Android, whatever machine runs it; Unity reports the platform
		/// the player is actually running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return Host.Language; } }
		public static int targetFrameRate { get; set; }
		public static bool isPlaying { get { return true; } }

		public static string persistentDataPath
		{
			get
			{
				if (dataPath == null)
				{
					// This stub uses a new temporary folder for each process, so nothing saved
					// there outlasts the run; Unity gives a fixed folder per application.
					dataPath = Path.Combine(Path.GetTempPath(), "standin-data-" + Environment.ProcessId);
					Directory.CreateDirectory(dataPath);
				}
				return dataPath;
			}
		}

		// Loads are done at the end of the frame (Host).
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.RequestLoad(name); }
		public static string loadedLevelName { get { return Host.activeScene; } }

		public static void OpenURL(string url)
		{
			Host.OpenedUrls.Add(url);
			Host.Write("OpenURL " + url);
		}

		public static void Quit()
		{
			Host.QuitRequested = true;
			Host.Write("Application.Quit");
		}
	}

	public static class Time
	{
		internal static double now, fixedNow, unscaledNow;
		internal static bool inFixed;
		internal static float frameDelta = 0.02f;
		static float scale = 1f;
		static float fixedDelta = 0.02f;

		// Each frame lasts 0.02 s of real time; in FixedUpdate, time and deltaTime are the fixed step's.
		public static float time { get { return (float)(inFixed ? fixedNow : now); } }
		public static float deltaTime { get { return inFixed ? fixedDelta : frameDelta; } }
		public static float timeScale { get { return scale; } set { scale = value; } }
		public static float fixedDeltaTime { get { return fixedDelta; } set { fixedDelta = value; } }
		public static float fixedTime { get { return (float)fixedNow; } }
		/// <summary>
		/// This stub always gives 0.02, while Unity gives the real time the last frame took.
		/// </summary>
		public static float unscaledDeltaTime { get { return 0.02f; } }
		public static float unscaledTime { get { return (float)unscaledNow; } }
		public static float realtimeSinceStartup { get { return (float)unscaledNow; } }
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			now = fixedNow = unscaledNow = 0;
			inFixed = false;
			frameDelta = 0.02f;
			scale = 1f;
			fixedDelta = 0.02f;
			frameCount = 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Host.Write("Warning: " + message); }
		public static void LogError(object message) { Host.Write("Error: " + message); }
	}

	// A typed store: a key holds an int, a float or a string; reading it as another type gives the default.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { object v; return store.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { object v; return store.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return store.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetFloat(string key, float value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value; }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static void DeleteKey(string key) { store.Remove(key); }
		public static void DeleteAll() { store.Clear(); }
		/// <summary>
		/// Does nothing here, and the store above lives only in memory; Unity writes the
		/// preferences to disk.
		/// </summary>
		public static void Save() { }
	}

	public static class JsonUtility
	{
		/// <summary>
		/// This stub serializes with System.Text.Json, which also writes public properties and
		/// skips private fields; Unity's JsonUtility writes public fields and private fields marked
		/// SerializeField, never properties.
		/// </summary>
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		static readonly JsonSerializerOptions pretty = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			return obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? pretty : options);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal string sceneName;
		public string name { get { return sceneName ?? ""; } }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { sceneName = Host.activeScene }; }
	}
}
