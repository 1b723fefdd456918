// Stand-in for the Unity engine: GameObject, Component, Behaviour, SendMessage / BroadcastMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class GameObject : Object
	{
		// Every live scene object (not assets), in creation order.
		internal static readonly List<GameObject> all = new List<GameObject>();

		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true;
		internal bool isAsset;
		internal bool keep;
		Transform t;

		/// <summary>
		/// This stub accepts any string as a tag; Unity throws when a tag that is not defined in
		/// the project is set.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// This stub accepts any int; Unity rejects a layer outside 0 to 31.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type c in components) AddComponent(c);
		}
		internal GameObject(string name, bool asset)
		{
			objName = name;
			isAsset = asset;
			t = new Transform();
			Attach(t);
			if (!asset) all.Add(this);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			var list = new List<GameObject>();
			foreach (GameObject g in all) if (!g.destroyed) list.Add(g);
			return list;
		}

		public Transform transform { get { return t; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return selfActive && (t.par == null || t.par.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			bool now = activeInHierarchy;
			if (!isAsset && was != now) Propagate(this, now);
		}

		// Awake / OnEnable on activation, OnDisable and coroutine stop on deactivation, down the hierarchy.
		internal static void Propagate(GameObject g, bool active)
		{
			if (g.destroyed || g.isAsset) return;
			if (active) WakeObject(g);
			else
			{
				foreach (Component c in g.comps.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (mb.awoken && mb.enabled) mb.Message("OnDisable");
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform k in g.t.kids.ToArray()) if (k.go.selfActive) Propagate(k.go, active);
		}

		internal static void WakeObject(GameObject g)
		{
			foreach (Component c in g.comps.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) mb.Wake();
			}
		}

		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !isAsset) MonoBehaviour.all.Add(mb);
		}

		// A scene object moved under an asset becomes part of the asset.
		internal static void MakeAsset(GameObject g)
		{
			if (g.isAsset) return;
			g.isAsset = true;
			all.Remove(g);
			foreach (Component c in g.comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) { mb.StopAllCoroutines(); MonoBehaviour.all.Remove(mb); }
			}
			foreach (Transform k in g.t.kids) MakeAsset(k.go);
		}

		internal static void DestroyTree(GameObject g, bool wasActive)
		{
			if (g.destroyed) return;
			foreach (Transform k in g.t.kids.ToArray()) DestroyTree(k.go, wasActive && k.go.selfActive);
			foreach (Component c in g.comps.ToArray()) DestroyComponent(c, wasActive && !g.isAsset);
			g.comps.Clear();
			if (g.t.par != null) g.t.par.kids.Remove(g.t);
			g.t.par = null;
			g.destroyed = true;
			all.Remove(g);
		}

		internal static void DestroyComponent(Component c, bool wasActive)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				mb.StopAllCoroutines();
				mb.CancelInvoke();
				if (mb.awoken && wasActive && mb.enabled) mb.Message("OnDisable");
				if (mb.awoken) mb.Message("OnDestroy");
				MonoBehaviour.all.Remove(mb);
			}
			c.destroyed = true;
		}

		// ---- components ----
		public Component AddComponent(Type componentType)
		{
			// Here a type that is not a Component makes this cast throw; Unity instead logs an
			// error and returns null.
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !isAsset && activeInHierarchy) mb.Wake();
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (Component c in comps) if (!c.destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, bool inactive, List<T> list)
		{
			if (!inactive && !g.activeInHierarchy) return;
			foreach (Component c in g.comps) if (!c.destroyed && c is T) list.Add((T)(object)c);
			foreach (Transform k in g.t.kids) Collect(k.go, inactive, list);
		}

		// ---- lookup (active scene objects only) ----
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			bool rooted = name.StartsWith("/");
			string last = parts[parts.Length - 1];
			foreach (GameObject g in all.ToArray())
			{
				if (g.destroyed || g.objName != last || !g.activeInHierarchy) continue;
				Transform cur = g.t;
				bool ok = true;
				for (int i = parts.Length - 2; i >= (rooted ? 1 : 0) && ok; i--)
				{
					cur = cur.par;
					ok = cur != null && cur.go.objName == parts[i];
				}
				if (ok && rooted && cur.par != null) ok = false;
				if (ok) return g;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub and an empty array in
		/// FindGameObjectsWithTag, unlike Unity, which throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in all.ToArray()) if (!g.destroyed && g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var list = new List<GameObject>();
			foreach (GameObject g in all.ToArray()) if (!g.destroyed && g.tag == tag && g.activeInHierarchy) list.Add(g);
			return list.ToArray();
		}

		// ---- messages ----
		public void SendMessage(string methodName) { Send(methodName, null, false, true, false); }
		public void SendMessage(string methodName, object value) { Send(methodName, value, true, true, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options == SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Send(methodName, value, true, options == SendMessageOptions.RequireReceiver, false); }
		public void BroadcastMessage(string methodName) { Send(methodName, null, false, true, true); }
		public void BroadcastMessage(string methodName, object parameter) { Send(methodName, parameter, true, true, true); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Send(methodName, null, false, options == SendMessageOptions.RequireReceiver, true); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { Send(methodName, parameter, true, options == SendMessageOptions.RequireReceiver, true); }

		void Send(string name, object arg, bool hasArg, bool require, bool broadcast)
		{
			bool received = broadcast ? BroadcastTo(this, name, arg, hasArg) : SendTo(this, name, arg, hasArg);
			if (!received && require) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static bool BroadcastTo(GameObject g, string name, object arg, bool hasArg)
		{
			bool r = SendTo(g, name, arg, hasArg);
			foreach (Transform k in g.t.kids.ToArray()) r |= BroadcastTo(k.go, name, arg, hasArg);
			return r;
		}

		static bool SendTo(GameObject g, string name, object arg, bool hasArg)
		{
			if (g.destroyed || g.isAsset || !g.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in g.comps.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				List<MethodInfo> named = MonoBehaviour.Named(mb.GetType(), name);
				if (named.Count == 0) continue;
				received = true;
				MethodInfo m = Pick(named, arg, hasArg);
				if (m == null)
				{
					Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": " +
						(hasArg ? "the argument " + (arg == null ? "null" : arg.GetType().Name) + " does not match its parameters" : "called with no parameters but the function requires 1"));
					continue;
				}
				mb.Call(m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
			}
			return received;
		}

		// No conversion of the argument: a 1-parameter method takes it only when it already has that type.
		static MethodInfo Pick(List<MethodInfo> named, object arg, bool hasArg)
		{
			MethodInfo none = null;
			foreach (MethodInfo m in named)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; if (!hasArg) return m; }
				else if (ps.Length == 1 && hasArg)
				{
					Type pt = ps[0].ParameterType;
					if (arg == null ? (!pt.IsValueType || Nullable.GetUnderlyingType(pt) != null) : pt.IsInstanceOfType(arg)) return m;
				}
			}
			return none;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go != null ? go.transform : this as Transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object parameter) { go.BroadcastMessage(methodName, parameter); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { go.BroadcastMessage(methodName, parameter, options); }
	}

	public class Behaviour : Component
	{
		bool on = true;

		// A script's OnEnable / OnDisable run when the switch changes on an active object.
		public bool enabled
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.awoken && !destroyed && go != null && !go.isAsset && go.activeInHierarchy)
					mb.Message(value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return on && go != null && go.activeInHierarchy; } }
	}
}
