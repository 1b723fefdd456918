// Stand-in for the Unity engine: MonoBehaviour (messages, coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, Fixed, EndOfFrame, Child, Until }

		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal Wait wait;
		internal int frame;          // frame (or fixed step) at which the wait began
		internal double until;       // WaitForSeconds end, in scaled time
		internal object on;          // WWW / AsyncOperation / CustomYieldInstruction waited for
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
	}

	public class MonoBehaviour : Behaviour
	{
		internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> running = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static int fixedSteps;

		internal bool awoken, started;

		internal class Invocation { public MonoBehaviour owner; public string name; public double due; public float repeat; }

		// ---- messages found by reflection (private and base-class methods included) ----
		static readonly Dictionary<Type, Dictionary<string, List<MethodInfo>>> cache = new Dictionary<Type, Dictionary<string, List<MethodInfo>>>();

		internal static List<MethodInfo> Named(Type type, string name)
		{
			Dictionary<string, List<MethodInfo>> byName;
			if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, List<MethodInfo>>();
			List<MethodInfo> list;
			if (byName.TryGetValue(name, out list)) return list;
			list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
			byName[name] = list;
			return list;
		}

		// Calls an engine message (no parameter, or the one given); an IEnumerator result runs as a coroutine.
		internal void Message(string name, params object[] args)
		{
			foreach (MethodInfo m in Named(GetType(), name))
			{
				int n = m.GetParameters().Length;
				if (n == 0) { Call(m, null); return; }
				if (n == args.Length) { Call(m, args); return; }
			}
		}

		internal void Call(MethodInfo m, object[] args)
		{
			object r;
			try { r = m.Invoke(this, args); }
			catch (Exception e) { Host.Report(e); return; }
			IEnumerator e2 = r as IEnumerator;
			if (e2 != null) StartCoroutine(e2);
		}

		internal void Wake()
		{
			if (!awoken) { awoken = true; Message("Awake"); }
			if (enabled && !destroyed && go != null && go.activeInHierarchy) Message("OnEnable");
		}

		internal bool Live { get { return !destroyed && enabled && go != null && !go.isAsset && go.activeInHierarchy; } }

		// ---- coroutines ----
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (destroyed || go == null || go.isAsset || !go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, routine = routine };
			running.Add(c);
			Step(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			List<MethodInfo> named = Named(GetType(), methodName);
			MethodInfo m = named.Find(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? named.Find(x => x.GetParameters().Length == 0);
			if (m != null)
			{
				object r;
				try { r = m.Invoke(this, m.GetParameters().Length == 1 ? new object[] { value } : null); }
				catch (Exception e) { Host.Report(e); return null; }
				IEnumerator it = r as IEnumerator;
				if (it == null) return null;
				Coroutine c = StartCoroutine(it);
				if (c != null) c.method = methodName;
				return c;
			}
			Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
			return null;
		}

		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in running.ToArray()) if (c.owner == (object)this && c.routine == routine) c.done = true; }
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == (object)this) routine.done = true; }
		public void StopCoroutine(string methodName) { foreach (Coroutine c in running.ToArray()) if (c.owner == (object)this && c.method == methodName) c.done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in running.ToArray()) if (c.owner == (object)this) c.done = true; }

		// Runs the coroutine until its next yield and records what it waits for.
		internal static void Step(Coroutine c)
		{
			while (!c.done)
			{
				object cur;
				try
				{
					if (!c.routine.MoveNext()) { Finish(c); return; }
					cur = c.routine.Current;
				}
				catch (Exception e) { Host.Report(e); Finish(c); return; }
				if (c.done) return;
				c.frame = Time.frameCount;
				if (cur is IEnumerator && !(cur is CustomYieldInstruction)) cur = c.owner.StartCoroutine((IEnumerator)cur);
				if (cur is Coroutine)
				{
					var child = (Coroutine)cur;
					if (child.done) continue;
					child.waiters.Add(c);
					c.wait = Coroutine.Wait.Child;
				}
				else if (cur is WaitForSeconds) { c.wait = Coroutine.Wait.Seconds; c.until = Time.now + ((WaitForSeconds)cur).seconds; }
				else if (cur is WaitForFixedUpdate) { c.wait = Coroutine.Wait.Fixed; c.frame = fixedSteps; }
				else if (cur is WaitForEndOfFrame) c.wait = Coroutine.Wait.EndOfFrame;
				else if (cur is WWW || cur is AsyncOperation || cur is CustomYieldInstruction) { c.wait = Coroutine.Wait.Until; c.on = cur; }
				else c.wait = Coroutine.Wait.Frame;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			foreach (Coroutine w in c.waiters.ToArray()) if (!w.done && w.wait == Coroutine.Wait.Child) Step(w);
		}

		static bool Ready(Coroutine c, Coroutine.Wait pass)
		{
			if (c.done || c.wait != pass) return false;
			switch (c.wait)
			{
				case Coroutine.Wait.Frame: return c.frame < Time.frameCount;
				case Coroutine.Wait.Seconds: return c.frame < Time.frameCount && Time.now + 1e-6 >= c.until;
				case Coroutine.Wait.Fixed: return c.frame < fixedSteps;
				case Coroutine.Wait.EndOfFrame: return true;
				case Coroutine.Wait.Until:
					if (c.frame >= Time.frameCount) return false;
					// A coroutine that waits on a WWW blocks the whole frame here until the
					// request ends or times out, unlike Unity, where the main loop keeps running
					// and the coroutine resumes on a later frame once the download is done.
					if (c.on is WWW) { ((WWW)c.on).WaitDone(); return true; }
					if (c.on is AsyncOperation) return ((AsyncOperation)c.on).isDone;
					return !((CustomYieldInstruction)c.on).keepWaiting;
			}
			return false;
		}

		// One pass over the coroutines: Frame/Seconds/Until after Update, Fixed after each physics step, EndOfFrame last.
		internal static void RunCoroutines(params Coroutine.Wait[] kinds)
		{
			running.RemoveAll(x => x.done);
			foreach (Coroutine c in running.ToArray())
				foreach (Coroutine.Wait k in kinds)
					if (Ready(c, k)) { Step(c); break; }
		}

		// ---- Invoke ----
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invokes.Add(new Invocation { owner = this, name = methodName, due = Time.now + time, repeat = repeatRate });
		}
		public void CancelInvoke() { invokes.RemoveAll(i => i.owner == (object)this); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.owner == (object)this && i.name == methodName); }
		public bool IsInvoking() { return invokes.Exists(i => i.owner == (object)this); }
		public bool IsInvoking(string methodName) { return invokes.Exists(i => i.owner == (object)this && i.name == methodName); }

		internal static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.owner.destroyed) { invokes.Remove(i); continue; }
				if (Time.now + 1e-6 < i.due) continue;
				if (i.repeat > 0f) i.due += i.repeat; else invokes.Remove(i);
				MethodInfo m = Named(i.owner.GetType(), i.name).Find(x => x.GetParameters().Length == 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
				else i.owner.Call(m, null);
			}
		}

		// ---- frame passes ----
		internal static void RunStarts()
		{
			bool again = true;
			while (again)
			{
				again = false;
				foreach (MonoBehaviour mb in all.ToArray())
				{
					if (mb.started || !mb.awoken || !mb.Live) continue;
					mb.started = true;
					again = true;
					mb.Message("Start");
				}
			}
		}

		internal static void RunAll(string message)
		{
			foreach (MonoBehaviour mb in all.ToArray())
				if (mb.started && mb.Live) mb.Message(message);
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
