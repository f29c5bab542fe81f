// Stand-in for the Unity engine's Application and SystemInfo (stubs/): an Android phone; values settable for tests.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer,
		WSAPlayerX86, WSAPlayerX64, WSAPlayerARM, PS4, XboxOne, tvOS, Switch
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class Application
	{
		/// <summary>
		/// These are settable here and reset by Defaults, whereas in Unity platform,
		/// internetReachability and systemLanguage are read-only and describe the real device.
		/// </summary>
		public static RuntimePlatform platform { get; set; }
		public static NetworkReachability internetReachability { get; set; }
		public static SystemLanguage systemLanguage { get; set; }
		public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor;
		public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;

		static Application() { Defaults(); }
		internal static void Defaults()
		{
			platform = RuntimePlatform.Android;
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			systemLanguage = SystemLanguage.English;
		}

		public static void Quit()
		{
			Host.Print("Application.Quit");
			Host.QuitRequested();
		}
		/// <summary>
		/// Unity opens the URL, while this stub only prints it; Quit and ExternalEval below
		/// likewise only print, and Quit also reports to the host instead of closing the player.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("OpenURL: " + url); }
		public static void ExternalEval(string script) { Host.Print("ExternalEval: " + script); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get; set; }
		public static string deviceName { get; set; }
		public static DeviceType deviceType { get; set; }
		public static bool supportsGyroscope { get; set; }
		public static string graphicsDeviceVersion { get; set; }
		public static int processorFrequency { get; set; }
		public static int processorCount { get; set; }
		public static int systemMemorySize { get; set; }

		static readonly int cpuMHz = CpuMHz();
		static SystemInfo() { Defaults(); }
		internal static void Defaults()
		{
			deviceModel = "Stand-in Android phone";
			deviceName = Environment.MachineName;
			deviceType = DeviceType.Handheld;
			supportsGyroscope = true;
			graphicsDeviceVersion = "OpenGL ES 3.0";
			processorFrequency = cpuMHz;
			processorCount = Environment.ProcessorCount;
			systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
		}

		static int CpuMHz()
		{
			try
			{
				foreach (string line in File.ReadLines("/proc/cpuinfo"))
					if (line.StartsWith("cpu MHz"))
						return (int)double.Parse(line.Substring(line.IndexOf(':') + 1), System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (IOException) { }
			catch (UnauthorizedAccessException) { }
			return 0;
		}
	}
}
