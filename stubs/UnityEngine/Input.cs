// Stand-in for the Unity engine's Input (stubs/): touches, mouse, keys and virtual buttons from state the host sets; the phone has no mouse and no axis moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Stationary, Ended, Canceled }

	public enum KeyCode { Return, Escape }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static Touch[] touchState;
		internal static Vector3 mouse;
		internal static bool pointerOverUI;
		internal static string[] joysticks;
		internal static readonly HashSet<int> mouseHeld = new HashSet<int>(), mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
		internal static readonly HashSet<KeyCode> keyHeld = new HashSet<KeyCode>();
		internal static readonly HashSet<string> buttonHeld = new HashSet<string>(), buttonDown = new HashSet<string>();

		static Input() { Defaults(); }
		internal static void Defaults()
		{
			touchState = new Touch[0];
			mouse = Vector3.zero;
			pointerOverUI = false;
			joysticks = new string[0];
			mouseHeld.Clear(); mouseDown.Clear(); mouseUp.Clear();
			keyHeld.Clear();
			buttonHeld.Clear(); buttonDown.Clear();
		}

		public static Touch[] touches => (Touch[])touchState.Clone();
		public static int touchCount => touchState.Length;
		public static Touch GetTouch(int index) => touchState[index];
		public static Vector3 mousePosition => mouse;
		/// <summary>
		/// Fixed false here, whereas Unity reports whether a mouse is attached.
		/// </summary>
		public static bool mousePresent => false;
		public static bool GetMouseButton(int button) => mouseHeld.Contains(button);
		public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
		public static bool GetMouseButtonUp(int button) => mouseUp.Contains(button);
		public static string[] GetJoystickNames() => (string[])joysticks.Clone();
		/// <summary>
		/// Always 0 for any name here, whereas Unity reads the axis and throws for one that is not
		/// set up.
		/// </summary>
		public static float GetAxisRaw(string axisName) => 0f;
		public static bool GetButton(string buttonName) => buttonHeld.Contains(buttonName);
		public static bool GetButtonDown(string buttonName) => buttonDown.Contains(buttonName);
		public static bool GetKey(KeyCode key) => keyHeld.Contains(key);
	}
}
