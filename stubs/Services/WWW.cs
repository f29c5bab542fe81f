// Stand-in for the Unity engine's WWW: a yield instruction over UnityWebRequest; texture size is read from the PNG header.
using UnityEngine.Networking;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		readonly UnityWebRequest request;
		Texture2D tex;

		public WWW(string url)
		{
			request = UnityWebRequest.Get(url);
			request.SendWebRequest();
		}

		public bool isDone { get { return request.isDone; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string error { get { return request.error; } }
		byte[] bytes { get { return request.downloadHandler.data; } }
		public string text { get { return request.downloadHandler.text; } }

		public Texture2D texture
		{
			get
			{
				if (tex != null || !isDone || error != null) return tex;
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				// Only PNG width and height are read, no pixels; other data gives an 8x8 texture.
				return tex = png ? new Texture2D(BigEndian(b, 16), BigEndian(b, 20)) : new Texture2D(8, 8);
			}
		}

		static int BigEndian(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
	}
}
