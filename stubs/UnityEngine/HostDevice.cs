// Stand-in host surface for the device (stubs/): the host's input setters, the prefs file path, one-frame input and device reset.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static partial class Host
	{
		static string prefsPath;
		public static string PrefsPath
		{
			get => prefsPath ??= (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STANDIN_PREFS_FILE")) ? "playerprefs.prefs" : Environment.GetEnvironmentVariable("STANDIN_PREFS_FILE"));
			set { prefsPath = value; PlayerPrefs.Forget(); }
		}

		// A touch that began is stationary in the next frame; one that ended or was cancelled is gone.
		public static void SetTouches(params Touch[] touches) { Input.touchState = (Touch[])touches.Clone(); }
		public static void SetMousePosition(Vector3 position) { Input.mouse = position; }
		public static void PressMouse(int button) { if (Input.mouseHeld.Add(button)) Input.mouseDown.Add(button); }
		public static void ReleaseMouse(int button) { if (Input.mouseHeld.Remove(button)) Input.mouseUp.Add(button); }
		public static void SetJoysticks(params string[] names) { Input.joysticks = (string[])names.Clone(); }
		public static void PressButton(string name) { if (Input.buttonHeld.Add(name)) Input.buttonDown.Add(name); }
		public static void ReleaseButton(string name) { Input.buttonHeld.Remove(name); }
		public static void SetPointerOverUI(bool over) { Input.pointerOverUI = over; }

		public static void PressKey(KeyCode key)
		{
			Input.keyHeld.Add(key);
			string button = KeyButton(key);
			if (button != null) PressButton(button);
		}
		public static void ReleaseKey(KeyCode key)
		{
			Input.keyHeld.Remove(key);
			string button = KeyButton(key);
			if (button != null) ReleaseButton(button);
		}
		/// <summary>
		/// Only Escape and Return reach the virtual buttons here, whereas Unity's default input
		/// settings also bind joystick buttons to Cancel and Submit.
		/// </summary>
		static string KeyButton(KeyCode key) => key == KeyCode.Escape ? "Cancel" : key == KeyCode.Return ? "Submit" : null;

		internal static void EndFrameInput()
		{
			Input.mouseDown.Clear();
			Input.mouseUp.Clear();
			Input.buttonDown.Clear();
			var left = new List<Touch>();
			foreach (Touch t in Input.touchState)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				Touch n = t;
				n.phase = TouchPhase.Stationary;
				left.Add(n);
			}
			Input.touchState = left.ToArray();
		}

		internal static void ResetDevice(bool keepPrefs)
		{
			Application.Defaults();
			SystemInfo.Defaults();
			Input.Defaults();
			Screen.Defaults();
			QualitySettings.Defaults();
			RenderSettings.Defaults();
			Cursor.Defaults();
			EventSystem.current = null;
			Random.Reseed();
			if (keepPrefs) PlayerPrefs.Forget();
			else PlayerPrefs.Clear();
		}
	}
}
