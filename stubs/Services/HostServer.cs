// Stand-in host setting for the self-promo server: the folder WWW/UnityWebRequest read URLs from (env STANDIN_SERVER_DIR).
using System;

namespace UnityEngine
{
	public static partial class Host
	{
		public static string ServerFolder { get { return ServerSetting.folder; } set { ServerSetting.folder = value; } }

		static class ServerSetting
		{
			internal static string folder = Environment.GetEnvironmentVariable("STANDIN_SERVER_DIR");

			static ServerSetting() { Resetting += () => folder = Environment.GetEnvironmentVariable("STANDIN_SERVER_DIR"); }
		}
	}
}
