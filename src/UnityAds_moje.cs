/*
 * Wraps Unity Ads for ReklamaManager and ReklamaRewardManager: it initializes with gameId in
 * Awake, reports whether the video placement is ready, and shows video, rewarded and banner
 * placements. When a placement is not ready, it hands control back to the managing class to try
 * its next network. Each finished video counts as shown whatever its result, while only a Finished
 * rewarded video grants the reward; PoRewardu follows in both rewarded paths.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent singleton for the Unity Ads network: video, reward and banner placements.
/// </summary>
public class UnityAds_moje : MonoBehaviour
{
	public static UnityAds_moje instance = null;

	[Header("Nastaveni")]
	public string gameId;

	[Header("Placement ID")]
	public string video = "video";
	public string reward = "rewardedVideo";
	public string banner = "banner";

	void Awake()
	{
		if (transform.parent == null)
		{
			DontDestroyOnLoad(gameObject);
		}

		instance = this;

		// In Awake, so placements can be ready when ReklamaManager caches on the first scene load.
		Advertisement.Initialize(gameId);
		print("UA: Inicializace " + gameId);
	}

	public void CacheReklamy()
	{
		// Readiness is judged by the video placement alone; reward and banner are not checked
		// here.
		if (Advertisement.IsReady(video))
		{
			ReklamaManager.instance.NastavDostupnostReklamy(ReklamaManager.ReklamaTyp.UnityAds, ReklamaManager.ReklamaNastaveni.DostupnostReklamy.Dostupna);
		}
		else
		{
			ReklamaManager.instance.NastavDostupnostReklamy(ReklamaManager.ReklamaTyp.UnityAds, ReklamaManager.ReklamaNastaveni.DostupnostReklamy.Nedostupna);
		}
	}

	public void ZobrazReklamu()
	{
		if (Advertisement.IsReady(video))
		{
			print("UA: Zobrazuji reklamu");
			// The show call is not awaited; the outcome arrives through ReklamaSkoncila.
			Advertisement.Show(video, new ShowOptions { resultCallback = ReklamaSkoncila });
		}
		else
		{
			print("UA: Reklama neni pripravena, zkousim dalsi");
			ReklamaManager.instance.ZobrazReklamu();
		}
	}

	void ReklamaSkoncila(ShowResult vysledek)
	{
		print("UA: Reklama skoncila | " + vysledek);
		// Reported as shown whether the result was Finished, Skipped or Failed.
		ReklamaManager.instance.ReklamaZobrazena(ReklamaManager.ReklamaTyp.UnityAds);

		// The closing ad: reloading the scene lets VypnutiManager.Start quit the game.
		if (ReklamaManager.instance.MamVypinaciReklamu)
		{
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}

	public void ZobrazRewardReklamu()
	{
		// PredRewardem runs before any attempt, and PoRewardu follows on either path, so the two
		// always come in pairs.
		ReklamaRewardManager.instance.PredRewardem();

		if (Advertisement.IsReady(reward))
		{
			print("UA: Zobrazuji reward reklamu");
			Advertisement.Show(reward, new ShowOptions { resultCallback = RewardReklamaSkoncila });
		}
		else
		{
			// Music comes back before the next network takes over.
			print("UA: Reward reklama neni pripravena, zkousim dalsi");
			ReklamaRewardManager.instance.PoRewardu();
			ReklamaRewardManager.instance.ZobrazRewardReklamu();
		}
	}

	void RewardReklamaSkoncila(ShowResult vysledek)
	{
		print("UA: Reward reklama skoncila | " + vysledek);

		// Skipped or Failed gives no reward.
		if (vysledek == ShowResult.Finished)
		{
			ReklamaRewardManager.instance.ProvedReward();
		}

		ReklamaRewardManager.instance.PoRewardu();
	}

	public void ZobrazBanner()
	{
		print("UA: Zobrazuji banner");
		Advertisement.Banner.Show(banner);
	}

	public void SchovejBanner()
	{
		print("UA: Schovavam banner");
		Advertisement.Banner.Hide();
	}
}
