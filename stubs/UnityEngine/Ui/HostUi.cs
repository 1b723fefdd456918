// Stand-in for the Unity engine: the host's input and screen controls (not Unity API).
using System;

namespace UnityEngine
{
	public static partial class Host
	{
		public static void SetScreen(int w, int h) { Screen.w = w; Screen.h = h; }

		// Seeds UnityEngine.Random.
		public static void Seed(int seed) { Random.rng = new System.Random(seed); }

		// Button 0 goes down at this point: GetMouseButtonDown is true during the next frame.
		public static void Press(Vector2 screen) { Input.SetMouse(screen); Input.QueuePress(); }
		// Button 0 comes up at this point: GetMouseButtonUp is true during the next frame.
		public static void Release(Vector2 screen) { Input.SetMouse(screen); Input.QueueRelease(); }
		// Moves the pointer (the button stays as it is).
		public static void Hold(Vector2 screen) { Input.SetMouse(screen); }

		// Press, one frame, release, one frame.
		public static void TapAt(Vector2 screen) { Press(screen); Frame(1); Release(screen); Frame(1); }
		public static void Click(Vector2 screen) { TapAt(screen); }
		public static void Tap(GUITexture g) { TapAt(ScreenPointOf(g)); }

		// Down during the next frame, up during the one after.
		public static void Key(KeyCode k) { Input.QueueKey(k); }

		// The touches of the next frame; afterwards Began/Moved ones stay as Stationary, Ended ones go.
		public static void SetTouches(params Touch[] t) { Input.QueueTouches(t); }
		public static void SetAcceleration(Vector3 a) { Input.SetAcceleration(a); }

		// Text typed into the last keyboard the game opened.
		public static void TypeText(string text) { if (TouchScreenKeyboard.last != null) TouchScreenKeyboard.last.text = text; }

		// Centre of the element's hit rectangle, in pixels.
		public static Vector2 ScreenPointOf(GUITexture g) { return g.ScreenRect().center; }
		public static Vector2 ScreenPointOf(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

		// Input, screen, keyboard and listener back to their start state (for Reset).
		internal static void ResetUi()
		{
			Input.Reset();
			Screen.w = 1024; Screen.h = 768; Screen.sleepTimeout = SleepTimeout.SystemSetting;
			TouchScreenKeyboard.last = null;
			AudioListener.volume = 1f; AudioListener.pause = false;
		}
	}
}
