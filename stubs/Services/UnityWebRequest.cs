// Stand-in for the Unity engine's UnityWebRequest (UnityEngine.Networking): a URL scheme://host/path is read from <Host.ServerFolder>/<host>/<path>, one frame later.
using System.IO;
using System.Text;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public byte[] data { get; internal set; } = new byte[0];
		public string text { get { return Encoding.UTF8.GetString(data); } }
	}

	public class UnityWebRequest
	{
		public string url { get; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		public UnityWebRequest(string url) { this.url = url; }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri); }

		/// <summary>
		/// Returns nothing here, unlike Unity, which returns an async operation that can be
		/// yielded.
		/// </summary>
		public void SendWebRequest() { Host.AfterFrames(1, Complete); }

		void Complete()
		{
			isDone = true;
			string folder = Host.ServerFolder;
			int s = url == null ? -1 : url.IndexOf("://");
			string rest = s < 0 ? "" : url.Substring(s + 3).Split('?', '#')[0];
			int slash = rest.IndexOf('/');
			string host = slash < 0 ? rest : rest.Substring(0, slash), path = slash < 0 ? "" : rest.Substring(slash + 1);
			if (string.IsNullOrEmpty(folder) || host == "" || !Directory.Exists(Path.Combine(folder, host)))
				error = "Cannot resolve destination host";
			else if (!File.Exists(Path.Combine(folder, host, path)))
				error = "HTTP/1.1 404 Not Found";
			else
				downloadHandler.data = File.ReadAllBytes(Path.Combine(folder, host, path));
		}
	}
}
