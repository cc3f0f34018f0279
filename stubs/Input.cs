// Stand-in for the Unity engine's Input: a device that the host presses. A change made by the host
// shows in the next frame, where Down and Up are true for that one frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		A = 97, D = 100, LeftArrow = 276, RightArrow = 275,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4,
		Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9,
		Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13
	}

	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		/// <summary>
		/// The host can set this here; in Unity it is read-only.
		/// </summary>
		public static Vector3 mousePosition { get; set; }

		public static void SetKey(KeyCode key, bool down)
		{
			if (down) pressed.Add(key); else pressed.Remove(key);
		}
		public static void SetMouseButton(int button, bool down) { SetKey(KeyCode.Mouse0 + button, down); }
		public static void SetAxis(string name, float value) { axes[name] = value; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !previous.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && previous.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool anyKeyDown => held.Any(k => !previous.Contains(k));
		/// <summary>
		/// An unknown name gives 0 here, unlike Unity, which throws for an axis not set up in its
		/// input settings.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }

		internal static void nextFrame()
		{
			previous = held;
			held = new HashSet<KeyCode>(pressed);
		}

		internal static void reset()
		{
			pressed.Clear();
			held.Clear();
			previous.Clear();
			axes.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
