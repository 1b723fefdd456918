// Stand-in for the Unity engine: the host's side (core part) — world reset, frame loop, scenes, prefabs, log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Host
	{
		public static readonly List<string> Log = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static readonly List<string> SceneLoads = new List<string>();
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;
		public static bool Echo;
		public static NetworkReachability Reachability = NetworkReachability.NotReachable;
		public static SystemLanguage Language = SystemLanguage.English;

		internal static string activeScene = "";
		static string pendingScene;
		static AsyncOperation pendingOp;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, int> hostMap = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		static string resourcesFolder;

		// Default: the first src/Resources found walking up from the current directory or the program's folder.
		public static string ResourcesFolder
		{
			get
			{
				if (resourcesFolder == null)
					foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
						for (DirectoryInfo d = new DirectoryInfo(start); d != null && resourcesFolder == null; d = d.Parent)
							if (Directory.Exists(Path.Combine(d.FullName, "src", "Resources"))) resourcesFolder = Path.Combine(d.FullName, "src", "Resources");
				return resourcesFolder;
			}
			set { resourcesFolder = value; }
		}

		public static void Write(string line)
		{
			Log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		// A script's exception is logged and kept; the frame goes on, as in Unity.
		internal static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			Write("Exception: " + e.GetType().Name + ": " + e.Message);
		}

		// ---- world ----
		// Empty world at once (no OnDestroy), cleared prefs, logs and clock; registrations are kept.
		public static void Reset()
		{
			foreach (GameObject g in GameObject.all.ToArray())
			{
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
			}
			GameObject.all.Clear();
			MonoBehaviour.all.Clear();
			MonoBehaviour.running.Clear();
			MonoBehaviour.invokes.Clear();
			MonoBehaviour.fixedSteps = 0;
			Object.pendingDestroys.Clear();
			Resources.placeholders.Clear();
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Log.Clear(); Exceptions.Clear(); SceneLoads.Clear(); OpenedUrls.Clear();
			QuitRequested = false;
			Reachability = NetworkReachability.NotReachable;
			Language = SystemLanguage.English;
			hostMap.Clear();
			activeScene = "";
			pendingScene = null;
			pendingOp = null;
			ResetUi();
			ResetSdks();
		}

		// Reset, and forget the registered prefabs and scenes.
		public static void ResetAll()
		{
			Reset();
			Resources.prefabs.Clear();
			scenes.Clear();
			resourcesFolder = null;
		}

		// ---- frames ----
		public static void Frame(int n = 1) { for (int i = 0; i < n; i++) OneFrame(); }

		// Frames until that much real time has passed (0.02 s a frame).
		public static void Seconds(float s) { Frame((int)Math.Ceiling(s / 0.02 - 1e-6)); }

		public static bool RunUntil(Func<bool> cond, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (cond()) return true;
				OneFrame();
			}
			return cond();
		}

		static void OneFrame()
		{
			Input.BeginFrame();
			Time.frameCount++;
			Time.frameDelta = 0.02f * Time.timeScale;
			Time.unscaledNow += 0.02;
			Time.now += Time.frameDelta;
			MonoBehaviour.RunStarts();
			while (Time.timeScale > 0f && Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
			{
				Time.fixedNow += Time.fixedDeltaTime;
				MonoBehaviour.fixedSteps++;
				Time.inFixed = true;
				try
				{
					MonoBehaviour.RunAll("FixedUpdate");
					try { Physics.Step(Time.fixedDeltaTime); } catch (Exception e) { Report(e); }
					MonoBehaviour.RunCoroutines(Coroutine.Wait.Fixed);
				}
				finally { Time.inFixed = false; }
			}
			MonoBehaviour.RunStarts();
			MonoBehaviour.RunAll("Update");
			MonoBehaviour.RunCoroutines(Coroutine.Wait.Frame, Coroutine.Wait.Seconds, Coroutine.Wait.Until);
			MonoBehaviour.RunInvokes();
			MonoBehaviour.RunAll("LateUpdate");
			MonoBehaviour.RunAll("OnGUI");
			// Objects destroyed this frame are gone before WaitForEndOfFrame resumes (Unity destroys before rendering).
			Object.RunPendingDestroys();
			MonoBehaviour.RunCoroutines(Coroutine.Wait.EndOfFrame);
			Object.RunPendingDestroys();
			if (pendingScene != null)
			{
				string s = pendingScene;
				AsyncOperation op = pendingOp;
				pendingScene = null;
				pendingOp = null;
				LoadNow(s);
				op.done = true;
			}
			Input.EndFrame();
		}

		// Sends OnApplicationPause(paused) to every script of the active objects.
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in MonoBehaviour.all.ToArray())
				if (mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.Message("OnApplicationPause", paused);
		}

		// ---- prefabs and scenes ----
		// An asset GameObject: not in the scene, no life cycle, not found by Find; children parented to it are assets.
		public static GameObject NewPrefab(string name) { return new GameObject(name, true); }
		public static bool IsPrefab(GameObject go) { return go.isAsset; }

		public static void RegisterPrefab(string path, GameObject prefab)
		{
			GameObject.MakeAsset(prefab);
			Resources.prefabs[Resources.Key(path)] = prefab;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		// Loads a scene now: destroys every object not kept by DontDestroyOnLoad, then runs the scene's builder.
		public static void LoadScene(string name) { LoadNow(name); }

		internal static AsyncOperation RequestLoad(string name)
		{
			SceneLoads.Add(name);
			pendingScene = name;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}

		static void LoadNow(string name)
		{
			foreach (GameObject g in GameObject.all.ToArray())
				if (!g.destroyed && g.transform.par == null && !g.keep) GameObject.DestroyTree(g, g.activeInHierarchy);
			activeScene = name;
			Action build;
			if (scenes.TryGetValue(name, out build))
			{
				try { build(); } catch (Exception e) { Report(e); }
			}
		}

		// ---- network ----
		public static void MapHost(string hostName, int port) { hostMap[hostName] = port; }

		internal static string MapUrl(string url)
		{
			Uri u;
			int port;
			if (!Uri.TryCreate(url, UriKind.Absolute, out u) || !hostMap.TryGetValue(u.Host, out port)) return url;
			return new UriBuilder(u) { Scheme = "http", Host = "127.0.0.1", Port = port }.Uri.ToString();
		}
	}
}
