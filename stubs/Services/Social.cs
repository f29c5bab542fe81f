// Stand-in for the Unity engine's Social API and UnityEngine.SocialPlatforms (game services kept in memory as a server would).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		internal static ISocialPlatform active;
		/// <summary>
		/// With no platform set, Active falls back to the Google Play Games platform class, whereas
		/// Unity supplies its own default social platform.
		/// </summary>
		public static ISocialPlatform Active { get { return active ?? (active = GooglePlayGames.PlayGamesPlatform.Instance); } set { active = value; } }
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static ILeaderboard CreateLeaderboard() { return Active.CreateLeaderboard(); }
		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { Active.LoadUsers(userIDs, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today, Week, AllTime }

	public struct Range
	{
		public int from;
		public int count;
		public Range(int fromValue, int valueCount) { from = fromValue; count = valueCount; }
	}

	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IScore
	{
		long value { get; set; }
		string userID { get; }
		int rank { get; }
	}

	public interface ILeaderboard
	{
		string id { get; set; }
		Range range { get; set; }
		TimeScope timeScope { get; set; }
		void LoadScores(Action<bool> callback);
		IScore[] scores { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
		void ReportScore(long score, string board, Action<bool> callback);
		ILeaderboard CreateLeaderboard();
		void ShowLeaderboardUI();
	}

	// The server side of the game services stand-in: what a test or the host sets and reads.
	public static class GameServicesStandIn
	{
		public static string PlayerName = "Tapper";
		internal static string PlayerId = "player1";
		public static bool RefuseSignIn;

		internal class Entry { public string playerId; public long score; public DateTime date; }
		internal static readonly Dictionary<string, Dictionary<string, Entry>> boards = new Dictionary<string, Dictionary<string, Entry>>();
		internal static readonly Dictionary<string, Dictionary<string, double>> progress = new Dictionary<string, Dictionary<string, double>>();
		internal static readonly Dictionary<string, string> names = new Dictionary<string, string>();

		static GameServicesStandIn()
		{
			Host.Resetting += () =>
			{
				PlayerName = "Tapper"; PlayerId = "player1"; RefuseSignIn = false;
				boards.Clear(); progress.Clear(); names.Clear();
				Social.active = null;
				GooglePlayGames.PlayGamesPlatform.instance = null;
			};
		}

		public static void PutScore(string leaderboardId, string playerId, string playerName, long score)
		{
			names[playerId] = playerName;
			Keep(leaderboardId, playerId, score);
		}

		public static long? BestScore(string leaderboardId, string playerId)
		{
			return boards.TryGetValue(leaderboardId, out var b) && b.TryGetValue(playerId, out var e) ? e.score : (long?)null;
		}

		public static double? Progress(string playerId, string achievementId)
		{
			return progress.TryGetValue(playerId, out var p) && p.TryGetValue(achievementId, out var v) ? v : (double?)null;
		}

		internal static void Keep(string leaderboardId, string playerId, long score)
		{
			if (!boards.TryGetValue(leaderboardId, out var b)) boards[leaderboardId] = b = new Dictionary<string, Entry>();
			if (!b.TryGetValue(playerId, out var e) || score > e.score) b[playerId] = new Entry { playerId = playerId, score = score, date = DateTime.Now };
		}

		internal static void KeepProgress(string playerId, string achievementId, double value)
		{
			if (!progress.TryGetValue(playerId, out var p)) progress[playerId] = p = new Dictionary<string, double>();
			if (!p.TryGetValue(achievementId, out var old) || value > old) p[achievementId] = value;
		}

		internal static List<Entry> Ranked(string leaderboardId, TimeScope scope)
		{
			DateTime now = DateTime.Now;
			DateTime since = scope == TimeScope.Today ? now.Date : scope == TimeScope.Week ? now.AddDays(-7) : DateTime.MinValue;
			if (!boards.TryGetValue(leaderboardId ?? "", out var b)) return new List<Entry>();
			return b.Values.Where(e => e.date >= since).OrderByDescending(e => e.score).ThenBy(e => e.date).ToList();
		}

		internal static string Name(string playerId) { return names.TryGetValue(playerId, out var n) ? n : playerId; }
	}
}
