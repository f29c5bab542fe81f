// Stand-in for the Google Play Games plugin (GooglePlayGames): the platform behind Social, backed by GameServicesStandIn's in-memory server.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		internal static PlayGamesPlatform instance;
		public static PlayGamesPlatform Instance { get { return instance ?? (instance = new PlayGamesPlatform()); } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		readonly PlayGamesLocalUser user;
		PlayGamesPlatform() { user = new PlayGamesLocalUser(this); }
		public ILocalUser localUser { get { return user; } }

		internal void Authenticate(Action<bool> callback)
		{
			bool ok = !GameServicesStandIn.RefuseSignIn;
			PlayGamesHelperObject.RunOnGameThread(() =>
			{
				if (ok)
				{
					user.name = GameServicesStandIn.PlayerName;
					user.playerId = GameServicesStandIn.PlayerId;
					GameServicesStandIn.names[user.playerId] = user.name;
					// The signed-in user's image is a blank 96x96 texture rather than the player's
					// avatar as in the plugin.
					user.image = new Texture2D(96, 96);
					user.signedIn = true;
				}
				if (callback != null) callback(ok);
			});
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			bool ok = user.signedIn;
			if (ok) GameServicesStandIn.KeepProgress(user.playerId, achievementID, progress);
			PlayGamesHelperObject.RunOnGameThread(() => { if (callback != null) callback(ok); });
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			bool ok = user.signedIn;
			if (ok) GameServicesStandIn.Keep(board, user.playerId, score);
			PlayGamesHelperObject.RunOnGameThread(() => { if (callback != null) callback(ok); });
		}

		public ILeaderboard CreateLeaderboard() { return new PlayGamesLeaderboard(this); }

		internal void LoadScores(PlayGamesLeaderboard board, Action<bool> callback)
		{
			bool ok = user.signedIn;
			var list = ok ? GameServicesStandIn.Ranked(board.id, board.timeScope) : new List<GameServicesStandIn.Entry>();
			var result = new List<IScore>();
			int from = Math.Max(board.range.from, 1);
			for (int i = from - 1; i < list.Count && result.Count < board.range.count; i++)
				result.Add(new PlayGamesScore(list[i].playerId, list[i].score, i + 1));
			PlayGamesHelperObject.RunOnGameThread(() =>
			{
				board.scores = result.ToArray();
				if (callback != null) callback(ok);
			});
		}

		public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
		{
			IUserProfile[] users = user.signedIn
				? userIDs.Where(i => GameServicesStandIn.names.ContainsKey(i)).Select(i => (IUserProfile)new PlayGamesUserProfile(GameServicesStandIn.names[i], i, "")).ToArray()
				: new IUserProfile[0];
			PlayGamesHelperObject.RunOnGameThread(() => { if (callback != null) callback(users); });
		}

		public void ShowAchievementsUI()
		{
			if (!Opened()) return;
			var p = GameServicesStandIn.progress.TryGetValue(user.playerId, out var d) ? d : new Dictionary<string, double>();
			Host.Print("Game services achievements (" + user.name + "): " + (p.Count == 0 ? "none" : string.Join(", ", p.Select(a => a.Key + " " + a.Value + "%"))));
		}

		public void ShowLeaderboardUI()
		{
			if (!Opened()) return;
			if (GameServicesStandIn.boards.Count == 0) Host.Print("Game services leaderboards: none");
			foreach (string id in GameServicesStandIn.boards.Keys) PrintBoard(id);
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			if (Opened()) PrintBoard(leaderboardId);
		}

		/// <summary>
		/// The show methods print the data instead of opening the plugin's native screens. When the
		/// user is signed in, this sends OnApplicationFocus(false) to all objects now and
		/// OnApplicationFocus(true) one frame later. When not signed in, it prints a message and
		/// nothing is shown.
		/// </summary>
		bool Opened()
		{
			if (!user.signedIn)
			{
				Host.Print("Game services: not signed in");
				return false;
			}
			Host.SendToAll("OnApplicationFocus", false);
			Host.AfterFrames(1, () => Host.SendToAll("OnApplicationFocus", true));
			return true;
		}

		static void PrintBoard(string id)
		{
			var list = GameServicesStandIn.Ranked(id, TimeScope.AllTime);
			Host.Print("Game services leaderboard " + id + ": " + (list.Count == 0 ? "no scores" : string.Join(", ", list.Select((e, i) => (i + 1) + ". " + GameServicesStandIn.Name(e.playerId) + " " + e.score))));
		}
	}

	public class PlayGamesUserProfile : IUserProfile
	{
		readonly string displayName, playerId;

		internal PlayGamesUserProfile(string displayName, string playerId, string avatarUrl)
		{
			this.displayName = displayName;
			this.playerId = playerId;
		}

		public string userName { get { return displayName; } }
		public string id { get { return playerId; } }
		/// <summary>
		/// image is always null and the avatarUrl argument is ignored, whereas the plugin's profile
		/// loads its picture from that URL.
		/// </summary>
		public Texture2D image { get { return null; } }
	}

	class PlayGamesLocalUser : ILocalUser
	{
		internal string name = "", playerId = "";
		internal Texture2D image;
		internal bool signedIn;
		readonly PlayGamesPlatform platform;
		internal PlayGamesLocalUser(PlayGamesPlatform platform) { this.platform = platform; }

		public void Authenticate(Action<bool> callback) { platform.Authenticate(callback); }
		public bool authenticated { get { return signedIn; } }
		public string userName { get { return name; } }
		public string id { get { return playerId; } }
		Texture2D IUserProfile.image { get { return image; } }
	}

	class PlayGamesLeaderboard : ILeaderboard
	{
		readonly PlayGamesPlatform platform;
		internal PlayGamesLeaderboard(PlayGamesPlatform platform) { this.platform = platform; }

		public string id { get; set; }
		public UnityEngine.SocialPlatforms.Range range { get; set; } = new UnityEngine.SocialPlatforms.Range(1, 10);
		public TimeScope timeScope { get; set; } = TimeScope.AllTime;
		public IScore[] scores { get; internal set; } = new IScore[0];
		public void LoadScores(Action<bool> callback) { platform.LoadScores(this, callback); }
	}

	class PlayGamesScore : IScore
	{
		internal PlayGamesScore(string player, long score, int place)
		{
			userID = player; value = score; rank = place;
		}

		public long value { get; set; }
		public string userID { get; }
		public int rank { get; }
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus
	{
		Success = 1,
		SuccessWithStale = 2,
		NotAuthorized = -1
	}
}

namespace GooglePlayGames.OurUtils
{
	public static class PlayGamesHelperObject
	{
		// Answers from the services arrive on the game's thread one frame later.
		public static void RunOnGameThread(Action action) { Host.AfterFrames(1, action); }
	}
}
