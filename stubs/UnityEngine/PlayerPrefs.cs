// Stand-in for the Unity engine's PlayerPrefs (stubs/): values kept in one text file (Host.PrefsPath), read at first use, written on each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> data;

		static Dictionary<string, object> Data
		{
			get
			{
				if (data == null)
				{
					data = new Dictionary<string, object>();
					if (File.Exists(Host.PrefsPath))
						foreach (string line in File.ReadAllLines(Host.PrefsPath))
						{
							string[] p = line.Split('\t');
							if (p.Length != 3) continue;
							string key = Unescape(p[1]), value = Unescape(p[2]);
							if (p[0] == "i") data[key] = int.Parse(value, CultureInfo.InvariantCulture);
							else data[key] = value;
						}
				}
				return data;
			}
		}

		internal static void Forget() { data = null; }
		internal static void Clear()
		{
			data = new Dictionary<string, object>();
			if (File.Exists(Host.PrefsPath)) File.Delete(Host.PrefsPath);
		}

		public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Data.ContainsKey(key);
		/// <summary>
		/// Each set rewrites the whole file at once here, whereas Unity keeps changes in memory
		/// until Save or a normal quit.
		/// </summary>
		public static void SetInt(string key, int value) { Data[key] = value; Save(); }
		public static void SetString(string key, string value) { Data[key] = value; Save(); }
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in Data)
				sb.Append(kv.Value is int ? "i" : "s").Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value is int n ? n.ToString(CultureInfo.InvariantCulture) : (string)kv.Value)).Append('\n');
			File.WriteAllText(Host.PrefsPath, sb.ToString());
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
