// Stand-in for Unity Ads (UnityEngine.Advertisements): placements ready after Initialize, a shown ad lasts 3 frames, then calls back.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static HashSet<string> NotReady = new HashSet<string>();
		public static ShowResult NextResult = ShowResult.Finished;
		public static List<string> Shown = new List<string>();

		static bool isInitialized;
		public static bool isShowing { get; private set; }

		static Advertisement()
		{
			Host.Resetting += () =>
			{
				NotReady.Clear(); NextResult = ShowResult.Finished; Shown.Clear();
				isInitialized = false; isShowing = false; Banner.Showing = null;
			};
		}

		public static void Initialize(string gameId)
		{
			isInitialized = true;
			Host.Print("Unity Ads: initialized " + gameId);
		}

		public static bool IsReady(string placementId)
		{
			// Here a placement is ready as soon as Initialize has run, unless it is listed in
			// NotReady; the real Unity Ads reports a placement ready only after its ad has loaded.
			return isInitialized && !NotReady.Contains(placementId);
		}

		public static void Show(string placementId, ShowOptions options = null)
		{
			Action<ShowResult> callback = options != null ? options.resultCallback : null;
			if (isShowing || !IsReady(placementId))
			{
				Host.Print("Unity Ads: " + placementId + " not ready");
				if (callback != null) callback(ShowResult.Failed);
				return;
			}
			isShowing = true;
			Shown.Add(placementId);
			Host.Print("Unity Ads: showing " + placementId);
			Host.AfterFrames(3, () =>
			{
				isShowing = false;
				ShowResult result = NextResult;
				Host.Print("Unity Ads: " + placementId + " " + result);
				if (callback != null) callback(result);
			});
		}

		public static class Banner
		{
			internal static string Showing;

			public static void Show(string placementId)
			{
				Showing = placementId;
				Host.Print("Unity Ads: banner " + placementId + " shown");
			}

			public static void Hide()
			{
				Host.Print("Unity Ads: banner " + Showing + " hidden");
				Showing = null;
			}
		}
	}
}
