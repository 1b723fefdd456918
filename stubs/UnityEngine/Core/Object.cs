// Stand-in for the Unity engine: UnityEngine.Object (lifetime, Destroy, Instantiate, DontDestroyOnLoad) and the plain assets.
#pragma warning disable SYSLIB0050 // [Serializable] / [NonSerialized] decide what Instantiate copies, as in Unity
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		internal string objName = "";
		internal bool destroyed;

		// A component's name is its GameObject's name.
		public string name
		{
			get { Component c = this as Component; return c != null && c.go != null ? c.go.objName : objName; }
			set { Component c = this as Component; if (c != null && c.go != null) c.go.objName = value; else objName = value; }
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Unity's comparison: a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null, bn = (object)b == null;
			if (an && bn) return true;
			if (bn) return a.destroyed;
			if (an) return b.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		// ---- lifetime ----
		internal static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t)
		{
			if ((object)o == null || o.destroyed) return;
			pendingDestroys.Add(new KeyValuePair<Object, double>(o, Time.now + t));
		}
		public static void DestroyObject(Object o) { Destroy(o); }
		public static void DestroyObject(Object o, float t) { Destroy(o, t); }
		public static void DestroyImmediate(Object o) { DestroyNow(o); }

		// End of frame: every destroy that is due.
		internal static void RunPendingDestroys()
		{
			var due = new List<Object>();
			for (int i = 0; i < pendingDestroys.Count; i++)
			{
				if (pendingDestroys[i].Value <= Time.now + 1e-6) { due.Add(pendingDestroys[i].Key); pendingDestroys.RemoveAt(i); i--; }
			}
			foreach (Object o in due) DestroyNow(o);
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null) { GameObject.DestroyTree(g, g.activeInHierarchy); return; }
			Component c = o as Component;
			// A Transform is skipped silently here, whereas Unity logs an error that the Transform
			// component can't be destroyed and that Destroy should be called on the GameObject
			// instead.
			if (c is Transform) return;
			if (c != null)
			{
				GameObject owner = c.go;
				GameObject.DestroyComponent(c, owner != null && !owner.isAsset && owner.activeInHierarchy);
				if (owner != null) owner.comps.Remove(c);
				return;
			}
			o.destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject;
			if ((object)g == null && target is Component) g = ((Component)target).go;
			// A child object or its component marks its whole root tree as kept here, whereas
			// Unity's DontDestroyOnLoad only works on root GameObjects and only warns for a child.
			if ((object)g != null) g.transform.root.go.keep = true;
		}

		// ---- lookup ----
		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (GameObject g in GameObject.SceneObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (g is T) list.Add(g as T);
				foreach (Component c in g.comps) if (c is T && !c.destroyed) list.Add(c as T);
			}
			return list.ToArray();
		}

		// ---- Instantiate ----
		public static Object Instantiate(Object original) { return Clone(original, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, false, default(Vector3), default(Quaternion)); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, true, position, rotation); }

		static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component) src = ((Component)original).go;
			if ((object)src == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.destroyed = false;
				copy.objName = original.objName + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var order = new List<GameObject>();
			GameObject root = CopyTree(src, null, map, order);
			foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map);
			root.objName = src.objName + "(Clone)";
			Transform st = src.transform, rt = root.transform;
			rt.lp = placed ? position : st.position;
			rt.lr = placed ? rotation : st.rotation;
			rt.ls = st.ls;
			// Awake (and OnEnable) at once on the copies that are active.
			foreach (GameObject g in order)
				if (!g.destroyed && g.activeInHierarchy) GameObject.WakeObject(g);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<GameObject> order)
		{
			var g = new GameObject(src.objName, false);
			g.tag = src.tag; g.layer = src.layer; g.selfActive = src.selfActive;
			map[src] = g; map[src.transform] = g.transform;
			order.Add(g);
			Transform t = g.transform, s = src.transform;
			t.lp = s.lp; t.lr = s.lr; t.ls = s.ls;
			if (parent != null) { t.par = parent; parent.kids.Add(t); }
			foreach (Component c in src.comps)
			{
				if (c is Transform || c.destroyed) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				g.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform k in s.kids.ToArray()) CopyTree(k.go, t, map, order);
			return g;
		}

		// Every field (private included) below MonoBehaviour / Component / Object is copied.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(Component); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields without [SerializeField] are copied too, whereas Unity's
					// Instantiate copies only serialized fields and leaves the others at the new
					// instance's initial values.
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
					object v = f.GetValue(src);
					bool keep;
					object nv = CopyValue(v, map, out keep);
					if (!keep) f.SetValue(dst, nv);
				}
			}
		}

		// Values Unity would serialize are copied (references into the copied hierarchy re-pointed);
		// other objects (Hashtable, Dictionary, delegates...) keep the copy's own initial value.
		static object CopyValue(object v, Dictionary<object, object> map, out bool keep)
		{
			keep = false;
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (v is Object)
			{
				object m;
				return map.TryGetValue(v, out m) ? m : v;
			}
			Type t = v.GetType();
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				var a = (Array)v;
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { bool k; object e = CopyValue(a.GetValue(i), map, out k); na.SetValue(k ? a.GetValue(i) : e, i); }
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)v;
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object e in l) { bool k; object ne = CopyValue(e, map, out k); nl.Add(k ? e : ne); }
				return nl;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object done;
				// An object reached twice is copied once and shared by both fields, whereas
				// Unity's serializer stores [Serializable] classes by value, so each field gets
				// its own copy.
				if (map.TryGetValue(v, out done)) return done;
				object copy = RuntimeHelpers.GetUninitializedObject(t);
				map[v] = copy;
				for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						bool k; object fv = f.GetValue(v);
						object nv = CopyValue(fv, map, out k);
						f.SetValue(copy, k ? fv : nv);
					}
				return copy;
			}
			keep = true;
			return null;
		}
	}

	// ---- plain assets ----
	public class Texture : Object
	{
		int w = 64, h = 64;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// Unity's Texture2D has no parameterless constructor and must be built with a width and
		/// height; a texture made this way reports 64 by 64.
		/// </summary>
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class TextAsset : Object
	{
		internal byte[] data = new byte[0];
		public TextAsset() { }
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		public string text { get { return Resources.Decode(data); } }
		public byte[] bytes { get { return data; } }
	}

	public class AudioClip : Object
	{
		/// <summary>
		/// Settable here, whereas Unity's AudioClip.length is read-only and comes from the clip's
		/// data.
		/// </summary>
		public float length { get; set; }
	}

	public class Sprite : Object
	{
		/// <summary>
		/// Settable here, whereas Unity's Sprite.texture is read-only.
		/// </summary>
		public Texture2D texture { get; set; }
	}
}
