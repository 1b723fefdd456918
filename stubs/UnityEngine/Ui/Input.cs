// Stand-in for the Unity engine: Input, Touch, TouchPhase, KeyCode, Screen, SleepTimeout and
// TouchScreenKeyboard. The host sets what the player does (Host.Press, Key, SetTouches...); a press,
// release or key is seen for exactly one frame, that frame's FixedUpdate steps included.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Host calls queue input in the Next fields, BeginFrame moves it into what the getters read,
	/// and EndFrame clears presses and keys, so a key queued once reads down on one frame and up on
	/// the following one.
	/// </summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static Vector3 mouse;
		static bool downNext, upNext, down, up, held;
		static HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(),
			keysUp = new HashSet<KeyCode>(), keysUpNext = new HashSet<KeyCode>();
		static Touch[] touchesNext;
		static Touch[] current = new Touch[0];
		static Vector3 accel;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && down; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// This reads true only on the frame of the press, unlike Unity, whose GetKey stays true
		/// for as long as the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keysDown.Contains(key); }
		public static int touchCount { get { return current.Length; } }
		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 acceleration { get { return accel; } }

		internal static void BeginFrame()
		{
			down = downNext; up = upNext;
			if (down) held = true;
			if (up) held = false;
			downNext = upNext = false;
			var swap = keysUp; keysUp = keysUpNext; keysUpNext = swap; keysUpNext.Clear();
			foreach (KeyCode k in keysNext) { keysDown.Add(k); keysUpNext.Add(k); }
			keysNext.Clear();
			// A touch that began or moved is stationary next frame; an ended one is gone.
			var kept = new List<Touch>();
			foreach (Touch t in current)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				Touch s = t; s.phase = TouchPhase.Stationary; kept.Add(s);
			}
			current = touchesNext ?? kept.ToArray();
			touchesNext = null;
		}

		internal static void EndFrame()
		{
			down = up = false;
			keysDown.Clear(); keysUp.Clear();
		}

		internal static void Reset()
		{
			mouse = Vector3.zero; accel = Vector3.zero;
			downNext = upNext = down = up = held = false;
			keysNext.Clear(); keysDown.Clear(); keysUp.Clear(); keysUpNext.Clear();
			touchesNext = null; current = new Touch[0];
		}

		internal static void SetMouse(Vector2 p) { mouse = new Vector3(p.x, p.y, 0f); }
		internal static void QueuePress() { downNext = true; }
		internal static void QueueRelease() { upNext = true; }
		internal static void QueueKey(KeyCode k) { keysNext.Add(k); }
		internal static void QueueTouches(Touch[] t) { touchesNext = t; }
		internal static void SetAcceleration(Vector3 a) { accel = a; }
	}

	public static class Screen
	{
		internal static int w = 1024, h = 768;
		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard last;

		public string text { get; set; }

		public static TouchScreenKeyboard Open(string text)
		{
			last = new TouchScreenKeyboard { text = text };
			Host.Write("TouchScreenKeyboard.Open");
			return last;
		}
	}
}
