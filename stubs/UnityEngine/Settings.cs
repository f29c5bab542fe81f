// Stand-in for the Unity engine's Screen, Resolution, QualitySettings, RenderSettings and Cursor (stubs/): plain values.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width, height, refreshRate;
		public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
	}

	public static class Screen
	{
		public static int width { get; private set; }
		public static int height { get; private set; }
		public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };

		static Screen() { Defaults(); }
		internal static void Defaults() { width = 1920; height = 1080; }
		/// <summary>
		/// Takes effect at once and ignores fullscreen here, whereas Unity applies a resolution
		/// change when the current frame ends.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class QualitySettings
	{
		static int level;
		public static int antiAliasing { get; set; }

		static QualitySettings() { Defaults(); }
		internal static void Defaults() { level = 0; antiAliasing = 0; }
		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		internal static void Defaults() { fog = false; }
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static CursorLockMode lockState { get; set; }
		public static bool visible { get; set; } = true;
		internal static void Defaults() { lockState = CursorLockMode.None; visible = true; }
	}
}
