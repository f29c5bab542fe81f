// Stand-in for the EncryptedPlayerPrefs helper: ints kept in PlayerPrefs with a keyed checksum; a value changed outside the game reads as the default.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	static readonly byte[] secret = Encoding.UTF8.GetBytes("Tapper/EncryptedPlayerPrefs/7f3a");

	static string Checksum(string key, string value)
	{
		using (var h = new HMACSHA256(secret))
			return Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes(key + "\n" + value)));
	}

	public static void SetInt(string key, int value)
	{
		string v = value.ToString();
		PlayerPrefs.SetString(key, Convert.ToBase64String(Encoding.UTF8.GetBytes(v)) + ":" + Checksum(key, v));
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		string[] parts = PlayerPrefs.GetString(key, "").Split(':');
		if (parts.Length != 2) return defaultValue;
		try
		{
			string v = Encoding.UTF8.GetString(Convert.FromBase64String(parts[0]));
			return parts[1] == Checksum(key, v) && int.TryParse(v, out int n) ? n : defaultValue;
		}
		catch (FormatException)
		{
			return defaultValue;
		}
	}

	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
}
