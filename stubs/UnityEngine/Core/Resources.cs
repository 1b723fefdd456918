// Stand-in for the Unity engine: Resources, AsyncOperation, WWW and WWWForm (real HTTP through HttpClient).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
		public float progress { get { return done ? 1f : 0f; } }
		/// <summary>
		/// Setting this to false changes nothing here, whereas in Unity a scene load then halts at
		/// progress 0.9 and isDone stays false until it is set back to true.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

		internal static string Key(string path) { return path.Replace('\\', '/').Trim('/').ToLowerInvariant(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// A registered prefab as is; a TextAsset from <ResourcesFolder>/<path>.xml|.txt (null when absent);
		// anything else a blank placeholder of the asked type named after the last part of the path.
		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			string key = Key(path);
			GameObject prefab;
			if (prefabs.TryGetValue(key, out prefab) && !prefab.destroyed)
			{
				if (type.IsInstanceOfType(prefab)) return prefab;
				if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
			}
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string file = FindFile(Host.ResourcesFolder, key);
				if (file != null) return new TextAsset { objName = Path.GetFileNameWithoutExtension(file), data = File.ReadAllBytes(file) };
				if (type == typeof(TextAsset)) return null;
			}
			// A path with no asset still yields a blank object, cached per path and type, where
			// Unity's Resources.Load returns null.
			string cacheKey = key + "|" + type.FullName;
			Object o;
			if (placeholders.TryGetValue(cacheKey, out o) && !o.destroyed) return o;
			string last = key.Length == 0 ? "" : path.Replace('\\', '/').Trim('/').Split('/')[^1];
			if (type == typeof(Object) || type == typeof(GameObject)) o = Host.NewPrefab(last);
			else if (typeof(Component).IsAssignableFrom(type)) o = Host.NewPrefab(last).AddComponent(type);
			else if (!type.IsAbstract) { o = (Object)Activator.CreateInstance(type, true); o.objName = last; }
			else { o = new Texture2D(); o.objName = last; }
			placeholders[cacheKey] = o;
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }

		// Case-insensitive walk of the folders.
		static string FindFile(string folder, string key)
		{
			if (folder == null || !Directory.Exists(folder)) return null;
			string[] parts = key.Split('/');
			string dir = folder;
			for (int i = 0; i < parts.Length - 1; i++)
			{
				string next = null;
				foreach (string d in Directory.GetDirectories(dir))
					if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; break; }
				if (next == null) return null;
				dir = next;
			}
			foreach (string ext in new[] { ".xml", ".txt" })
				foreach (string f in Directory.GetFiles(dir))
					if (string.Equals(Path.GetFileName(f), parts[parts.Length - 1] + ext, StringComparison.OrdinalIgnoreCase)) return f;
			return null;
		}

		internal static string Decode(byte[] data)
		{
			string s = Encoding.UTF8.GetString(data);
			return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };

		readonly Task task;
		byte[] data = new byte[0];
		string failure;

		public string url { get; private set; }

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string target = Host.MapUrl(url);
			task = Task.Run(() => Fetch(target, form));
		}

		void Fetch(string target, WWWForm form)
		{
			try
			{
				var req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target);
				if (form != null) req.Content = new FormUrlEncodedContent(form.fields);
				using (HttpResponseMessage resp = client.SendAsync(req).GetAwaiter().GetResult())
				{
					data = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!resp.IsSuccessStatusCode) failure = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e is TaskCanceledException ? "Request timeout" : e.Message;
			}
		}

		// A coroutine that yields this WWW waits here until the answer or the timeout.
		internal void WaitDone() { try { task.Wait(); } catch (Exception) { } }

		public bool isDone { get { return task.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? failure : null; } }
		public string text { get { return isDone ? Resources.Decode(data) : ""; } }
		public byte[] bytes { get { return isDone ? data : new byte[0]; } }
		/// <summary>
		/// Always a new blank texture, whatever was downloaded, whereas Unity decodes the
		/// downloaded image data.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(); } }
		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
	}
}
