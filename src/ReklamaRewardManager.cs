/*
 * Grants rewards for rewarded ads by walking a per-platform service list with a cursor that
 * persists between requests. Start and each scene load pick the list and reset the cursor.
 * ZobrazRewardReklamu advances the cursor on each call: it hands Unity Ads to UnityAds_moje and
 * grants the other services at once through ProvedReward, which runs the caller's metodaReward.
 * Past the end of the list it restarts once if something was granted, and otherwise shows the
 * unavailable dialog. A stored deactivation flag turns every request into an immediate grant.
 */
using UnityEngine;

/// <summary>
/// Unity adds a ReklamaManager to the same GameObject if one is missing.
/// </summary>
[RequireComponent(typeof(ReklamaManager))]
public class ReklamaRewardManager : MonoBehaviour {
	public static ReklamaRewardManager instance = null;

	public enum RewardReklama
    {
		AdColony,
        Applovin,
        Chartboost,
        UnityAds,
        Vungle,
		Immersv,
		VirtualSky,
		ColorTV
	}

    public delegate void MetodaReward();

    [Header("Typy reklam")]
    public RewardReklama[] rewardReklama;
    public RewardReklama[] rewardReklamaTV;
	public RewardReklama[] rewardReklamaVR;
	public RewardReklama[] rewardReklamaAR;

	[Header("Debug")]
    [Tooltip("Nastavuje dostupnost Reward")] [Range(0, 100)]
    public float debugDostupnost = 50;

    [HideInInspector]
    public bool rewardOdemykaLevel;
    bool rewardZobrazen = false;

    public static bool? ingameReward = null; //pokud je nastaveno, je metoda tohoto rewardu jina

    public static bool? IngameReward
    {
        get { return ingameReward; }
        set { ingameReward = value; }
    }

	/// <summary>
	/// Run by ProvedReward. Assign it before requesting a reward; if it is null, only an error is
	/// logged.
	/// </summary>
	public MetodaReward metodaReward;

	int jakaRewardReklama = -1;
	RewardReklama[] rewardReklamaPouzita; //zahrnuje platformy a pouzito z rewardReklama, nebo z TV

	private void Awake()
	{
		instance = this;
		if (transform.parent == null)
		{
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start () {
		OnLevelWasLoaded();
	}

	void OnLevelWasLoaded()
    {
		// The list is chosen at Start and anew on every scene load, and the cursor is reset.
		if (PlatformyManager.MamTV) 
		{
			rewardReklamaPouzita = rewardReklamaTV;
			if(rewardReklamaPouzita.Length > 1)
            {
				Debug.Log ("<color=red>ReklamaRewardManager: Pro TV se muze pouzit pouze jedna reklama, dalsi se nikdy nezavolaji</color>");
			}
		}
		else
		{
			rewardReklamaPouzita = rewardReklama;
		}
		jakaRewardReklama = -1;
	}

	public bool Deaktivace
	{
		get { return EncryptedPlayerPrefs.GetInt ("reklamaRewardManagerDeaktivace") == 1 ? true : false; }
		set
		{
			if (value) 
			{
				EncryptedPlayerPrefs.SetInt ("reklamaRewardManagerDeaktivace", 1);
				print ("ReklamaRewardManager: Bude do priste deaktivovana");
			} 
			else 
			{
				EncryptedPlayerPrefs.SetInt ("reklamaRewardManagerDeaktivace", 0);
				print ("ReklamaRewardManager: Bude do priste aktivovana");
			}
		}
	}

	public bool MamNastavenouReklamu()
    {
		return (rewardReklamaPouzita.Length > 0 ? true : false);
	}
    
	public void ZobrazRewardReklamu()
    {
		// Reads the same stored key as Deaktivace. A value of 1 grants at once and leaves the
		// cursor untouched.
		if(EncryptedPlayerPrefs.GetInt("reklamaRewardManagerDeaktivace") == 1)
        {
			print ("RRM: Reward ziskan deaktivaci (inapp)");
			ProvedReward ();
			return;
		}
		if (ReklamaManager.instance != null) {
			// While a Unity Ads ad is on screen, the request is dropped with neither a reward nor
			// a dialog.
			if (ReklamaManager.instance.JeReklamaZobrazena ()) {
				return;
			}
		}

		// Example with { UnityAds, Vungle }: the first call goes to UnityAds and the second grants
		// through Vungle. The third runs past the end, restarts because rewardZobrazen is set, and
		// goes to UnityAds again. An empty list goes straight to RewardNeniDostupny.
		jakaRewardReklama++;
		if (jakaRewardReklama < rewardReklamaPouzita.Length) 
		{
			switch(rewardReklamaPouzita[jakaRewardReklama])
			{
			case RewardReklama.AdColony:
				print ("ReklamaRewardManager: AdColony");
				ProvedReward ();
				break;
			case RewardReklama.Applovin:
				print ("ReklamaRewardManager: AppLovin");
				ProvedReward ();
				break;
			case RewardReklama.Chartboost:
				print ("ReklamaRewardManager: Chartboost");
				ProvedReward ();
				break;
			case RewardReklama.UnityAds:
				print ("ReklamaRewardManager: UnityAds");
				if(UnityAds_moje.instance != null)
				{
					UnityAds_moje.instance.ZobrazRewardReklamu();
				}
				else
				{
					Debug.Log ("<color=red>UnityAds: UnityAds_moje.cs nebyl nalezen!</color>");
				}
				break;
			case RewardReklama.Vungle:
				print ("ReklamaRewardManager: Vungle");
				ProvedReward ();
				break;
			case RewardReklama.Immersv:
				print ("ReklamaRewardManager: Immersv");
				ProvedReward();
                break;
			case RewardReklama.VirtualSky:
				print ("ReklamaRewardManager: VirtualSky");
				ProvedReward();
				break;
			case RewardReklama.ColorTV:
				print ("ReklamaRewardManager: ColorTV");
				ProvedReward();
				break;
			}
		}
		else 
		{
			jakaRewardReklama = -1;
			if (rewardZobrazen) 
			{
				// Clearing the flag before the retry limits it to one pass from the first entry.
				rewardZobrazen = false;
				ZobrazRewardReklamu();
				print("ReklamaRewardManager: Nejaky reward byl zobrazen, zkousim znova");
			}
			else 
			{
				RewardNeniDostupny ();
			}
		}
	}

	bool DebugReklamaReward()
    {
		if (Random.value * 100 < debugDostupnost) 
		{
			ProvedReward ();
		}
		else 
		{
			RewardNeniDostupny ();
		}
		return true;
	}

	public void PredRewardem(){
		if (HudbaManager.instance != null) {
			HudbaManager.instance.ZastavHudbu();
		}
	}

    /// <summary>
    /// rewardOdemykaLevel takes precedence: it is cleared and metodaReward is not run.
    /// rewardZobrazen is set in every case, which arms the restart in ZobrazRewardReklamu.
    /// </summary>
    public void ProvedReward() {
        rewardZobrazen = true;

        if(rewardOdemykaLevel)
        {
            Debug.Log("<color=red>RRM: Volam LevelManager reward, ale nebyl definovan!</color>");
            rewardOdemykaLevel = false;
        }
        else if (metodaReward != null)
        {
            metodaReward();
            print("ReklamaRewardManager: Nastaveny reward");
        }
        else
        {
            Debug.Log("<color=red>ReklamaRewardManager: Metoda pro reward nebyla nastavena!\nPrirad metodu do metodaReward, bez ()</color>");
        }
    }

	/// <summary>
	/// Counterpart of PredRewardem; both do nothing when HudbaManager.instance is null.
	/// </summary>
	public void PoRewardu(){
		if (HudbaManager.instance != null) {
			HudbaManager.instance.SpustHudbuNovou ();
		}
	}

	public void RewardNeniDostupny()
    {
        // DialogManager.instance and GUILokalizaceManager.instance must both be set, because
        // neither is checked here.
        DialogManager.instance.ZobrazDialog(GUILokalizaceManager.instance.LokalizaceRewardNeniDustupny());
        print ("ReklamaRewardManager: Zadna reward reklama neni dostupna");
	}
}
