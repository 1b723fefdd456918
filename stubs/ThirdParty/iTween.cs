// Replacement of the third-party iTween tweening script: each tween is an iTween component on the tweened object, advanced in its Update.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each tween is an iTween component that the static calls add after cleaning the argument table.
/// The component reads its start values on its first Update, then each frame eases the elapsed
/// fraction of time into the target property. At the end of a pass it loops, ping-pongs or removes
/// itself, then sends oncomplete.
/// </summary>
public class iTween : MonoBehaviour
{
	// Local modification of the script (pause.cs:135-150): while set, oncomplete/onupdate go to this object.
	static GameObject callbackItem;

	string kind;                      // move, scale, rotate, color, audio, value, shake
	Hashtable args;
	float time, elapsed, value;
	string ease, loopType;
	bool realTime, isLocal, isChild, reverse, begun, stopped;
	bool[] named = new bool[4];
	float[] from = new float[4], to = new float[4], span = new float[4];
	AudioSource audioSource;

	// ---- static API ----

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0)
		{
			Debug.LogError("Tween Error: Hash requires an even number of arguments!");
			return null;
		}
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length - 1; i += 2)
			h.Add(args[i], args[i + 1]);
		return h;
	}

	public static void setCallbackItem(GameObject target) { callbackItem = target; }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "move"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "scale"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "rotate"); }
	public static void AudioTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "audio"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Clean(args), "value"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Clean(args), "shake"); }

	public static void ColorTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		if (!args.Contains("includechildren") || (bool)args["includechildren"])
		{
			foreach (Transform child in target.transform)
			{
				Hashtable c = (Hashtable)args.Clone();
				c["ischild"] = true;
				ColorTo(child.gameObject, c);
			}
		}
		Launch(target, args, "color");
	}

	public static void FadeTo(GameObject target, Hashtable args)
	{
		args = Clean(args);
		if (args.Contains("alpha"))
			args["a"] = args["alpha"];
		ColorTo(target, args);
	}

	// Ends every tween on the object, without completing it.
	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>())
			if (!t.stopped)
				t.Dispose();
	}

	// One smoothing step toward the target each call (the script's SmoothDamp with time * 0.05).
	public static void MoveUpdate(GameObject target, Hashtable args)
	{
		args = Clean(args);
		bool local = B(args, "islocal", false);
		float smooth = F(args, "time", 1f) * 0.05f;
		Transform tr = target.transform;
		Vector3 cur = local ? tr.localPosition : tr.position;
		Vector3 dest = new Vector3(F(args, "x", cur.x), F(args, "y", cur.y), F(args, "z", cur.z));
		float vx = 0f, vy = 0f, vz = 0f;
		Vector3 p = new Vector3(Mathf.SmoothDamp(cur.x, dest.x, ref vx, smooth), Mathf.SmoothDamp(cur.y, dest.y, ref vy, smooth), Mathf.SmoothDamp(cur.z, dest.z, ref vz, smooth));
		if (local)
			tr.localPosition = p;
		else
			tr.position = p;
	}

	// Places the object at a fraction of a Catmull-Rom path through the nodes (uniform per segment).
	public static void PutOnPath(GameObject target, Vector3[] path, float percent)
	{
		Vector3[] pts = new Vector3[path.Length + 2];
		Array.Copy(path, 0, pts, 1, path.Length);
		int n = pts.Length;
		pts[0] = pts[1] + (pts[1] - pts[2]);
		pts[n - 1] = pts[n - 2] + (pts[n - 2] - pts[n - 3]);
		if (pts[1] == pts[n - 2])
		{
			// Closed path: the ends continue round the loop.
			pts[0] = pts[n - 3];
			pts[n - 1] = pts[2];
		}
		int sections = n - 3;
		int cur = Math.Min((int)Math.Floor(percent * sections), sections - 1);
		float u = percent * sections - cur;
		Vector3 a = pts[cur], b = pts[cur + 1], c = pts[cur + 2], d = pts[cur + 3];
		target.transform.position = 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	// ---- launching ----

	// Keys lower-cased, ints and doubles turned into floats (the caller's table is left as it is).
	static Hashtable Clean(Hashtable args)
	{
		Hashtable h = new Hashtable();
		foreach (DictionaryEntry e in args)
		{
			object v = e.Value;
			if (v is int)
				v = (float)(int)v;
			else if (v is double)
				v = (float)(double)v;
			h[((string)e.Key).ToLowerInvariant()] = v;
		}
		return h;
	}

	static float F(Hashtable h, string key, float def) { return h.Contains(key) ? Convert.ToSingle(h[key]) : def; }
	static bool B(Hashtable h, string key, bool def) { return h.Contains(key) ? (bool)h[key] : def; }

	static void Launch(GameObject target, Hashtable args, string kind)
	{
		// A running tween of the same kind is replaced, unless it has exactly the same arguments (then it is kept).
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.stopped || old.kind != kind)
				continue;
			if (SameArgs(old.args, args))
				return;
			old.Dispose();
		}
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		// Keys this stub never reads, such as delay, speed, position or amount, have no effect
		// here, while the iTween script honours them; a tween given a delay starts at once in this
		// stub.
		t.time = F(args, "time", 1f);
		t.ease = args.Contains("easetype") ? ((string)args["easetype"]).ToLowerInvariant() : "easeoutexpo";
		t.loopType = args.Contains("looptype") ? ((string)args["looptype"]).ToLowerInvariant() : "none";
		t.realTime = B(args, "ignoretimescale", false);
		t.isLocal = B(args, "islocal", false);
		t.isChild = args.Contains("ischild");
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count)
			return false;
		foreach (DictionaryEntry e in b)
			if (!a.Contains(e.Key) || !Equals(a[e.Key], e.Value))
				return false;
		return true;
	}

	void Dispose()
	{
		stopped = true;
		Destroy(this);
	}

	// ---- running ----

	// Start values are read when the tween first runs, as the script does in its Start.
	void Begin()
	{
		string[] keys;
		switch (kind)
		{
		// Only the separate r, g, b and a keys are read, so a single "color" argument, which the
		// iTween script accepts, leaves the colour unchanged here.
		case "color": keys = new string[] { "r", "g", "b", "a" }; break;
		case "audio": keys = new string[] { "volume", "pitch" }; break;
		case "value": keys = new string[] { "to" }; break;
		default: keys = new string[] { "x", "y", "z" }; break;
		}
		switch (kind)
		{
		case "move": case "shake": Set3(isLocal ? transform.localPosition : transform.position); break;
		case "scale": Set3(transform.localScale); break;
		case "rotate": Set3(isLocal ? transform.localEulerAngles : transform.eulerAngles); break;
		case "color":
			Color c = GetColor();
			from[0] = c.r; from[1] = c.g; from[2] = c.b; from[3] = c.a;
			break;
		case "audio":
			audioSource = args.Contains("audiosource") ? (AudioSource)args["audiosource"] : GetComponent<AudioSource>();
			if (audioSource == null)
			{
				Debug.LogError("iTween Error: AudioTo requires an AudioSource.");
				Dispose();
				return;
			}
			from[0] = audioSource.volume;
			from[1] = audioSource.pitch;
			break;
		case "value": from[0] = F(args, "from", 0f); break;
		}
		for (int i = 0; i < 4; i++)
		{
			named[i] = i < keys.Length && args.Contains(keys[i]);
			to[i] = named[i] ? F(args, keys[i], 0f) : from[i];
			span[i] = kind == "rotate" ? Mathf.DeltaAngle(from[i], to[i]) : to[i] - from[i];
			if (kind == "shake")
			{
				span[i] = named[i] ? to[i] : 0f;   // the shake amount
				to[i] = from[i];
			}
		}
	}

	void Set3(Vector3 v) { from[0] = v.x; from[1] = v.y; from[2] = v.z; }

	void Update()
	{
		if (stopped)
			return;
		if (!begun)
		{
			begun = true;
			Begin();
			if (stopped)
				return;
		}
		elapsed += realTime ? Time.unscaledDeltaTime : Time.deltaTime;
		float p = time > 0f ? elapsed / time : 1f;
		if (p < 0.9999f)   // (a pass of n frames ends on its n-th frame despite float sums)
		{
			Apply(reverse ? 1f - p : p, false);
			// Only value tweens send onupdate in this stub; the iTween script sends onupdate each
			// frame for every kind of tween.
			if (kind == "value")
				CallBack("onupdate");
			return;
		}
		// End of a pass: the end values exactly.
		Apply(reverse ? 0f : 1f, true);
		if (kind == "value")
			CallBack("onupdate");
		elapsed = 0f;
		if (loopType == "pingpong")
			reverse = !reverse;
		else if (loopType == "loop")
			Apply(0f, true);
		else
			Dispose();
		CallBack("oncomplete");
	}

	void Apply(float p, bool exact)
	{
		float e = Ease(ease, p);
		float[] v = new float[4];
		for (int i = 0; i < 4; i++)
		{
			if (kind == "shake")
				v[i] = from[i] + (!exact && named[i] ? UnityEngine.Random.Range(-span[i] * (1f - p), span[i] * (1f - p)) : 0f);
			else if (exact)
				v[i] = p >= 1f ? to[i] : from[i];
			else
				v[i] = from[i] + span[i] * e;
		}
		Vector3 v3 = new Vector3(v[0], v[1], v[2]);
		switch (kind)
		{
		case "move":
		case "shake":
			if (isLocal)
				transform.localPosition = v3;
			else
				transform.position = v3;
			break;
		case "scale": transform.localScale = v3; break;
		case "rotate":
			if (isLocal)
				transform.localEulerAngles = v3;
			else
				transform.eulerAngles = v3;
			break;
		case "color": SetColor(new Color(v[0], v[1], v[2], v[3])); break;
		case "audio":
			audioSource.volume = v[0];
			audioSource.pitch = v[1];
			break;
		case "value": value = v[0]; break;
		}
	}

	// The colour of the object's GUITexture, else its GUIText, else its Renderer's material.
	Color GetColor()
	{
		GUITexture gt = GetComponent<GUITexture>();
		if (gt != null)
			return gt.color;
		GUIText tx = GetComponent<GUIText>();
		if (tx != null)
			return tx.color;
		Renderer r = GetComponent<Renderer>();
		if (r != null)
			return r.material.color;
		return new Color(0f, 0f, 0f, 0f);
	}

	void SetColor(Color c)
	{
		GUITexture gt = GetComponent<GUITexture>();
		GUIText tx = GetComponent<GUIText>();
		Renderer r = GetComponent<Renderer>();
		if (gt != null)
			gt.color = c;
		else if (tx != null)
			tx.color = c;
		else if (r != null)
			r.material.color = c;
	}

	// Sent to "<callback>target" if given, else the setCallbackItem object, else the tweened object.
	void CallBack(string cb)
	{
		if (isChild || !args.Contains(cb))
			return;
		GameObject dest = args[cb + "target"] as GameObject;
		if (dest == null)
			dest = callbackItem;
		if (dest == null)
			dest = gameObject;
		string method = (string)args[cb];
		if (cb == "onupdate" && kind == "value")
			dest.SendMessage(method, (object)value, SendMessageOptions.DontRequireReceiver);
		else if (args.Contains(cb + "params"))
			dest.SendMessage(method, args[cb + "params"], SendMessageOptions.DontRequireReceiver);
		else
			dest.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	// The curves the game names; any other name gets easeOutExpo, the default.
	static float Ease(string name, float t)
	{
		switch (name)
		{
		case "linear": return t;
		case "easeoutsine": return Mathf.Sin(t * Mathf.PI / 2f);
		case "easeinoutsine": return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1f);
		case "easeoutcirc": t -= 1f; return Mathf.Sqrt(1f - t * t);
		case "spring": return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
		case "easeoutelastic":
			if (t <= 0f || t >= 1f)
				return t;
			return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
		case "easeoutbounce":
			if (t < 1f / 2.75f)
				return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		default: return 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}
