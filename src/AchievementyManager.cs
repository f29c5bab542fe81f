/*
 * Keeps a configured list of achievements, records each one as completed in encrypted local prefs
 * and reports completed ones to the platform's social service. Other scripts call
 * AchievementSplnen with a name; a first-time match plays the popup and sounds, then stores the
 * completed flag under the upper-cased name. Reporting runs as a coroutine after
 * HerniSluzbyManager.prihlasen becomes true, either when a listed scene loads or when the
 * achievement list is opened. Stored flags are read back in Awake, so completions survive
 * restarts, and each platform id is marked sent after a successful report.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AchievementyManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake; other scripts reach the manager only through this field.
	/// </summary>
	public static AchievementyManager instance = null;
	[Space]
	public string popis;

	[Space]    
	public DebugNastaveni debug;

	[System.Serializable]
	public class DebugNastaveni
	{
		[Space]
		[Tooltip("Zobrazi ruzne varianty AV pri splneni Achievementu")]
		public bool audioVizual;
	}

	[Space]
	public Achievement[] achievement;
	[System.Serializable]
	public class Achievement
	{
		[Header("Nastaveni")]
		[Tooltip("Pouziva se jako KEY pro lokalni ulozeni")]
		public string nazev;

		[Tooltip("Neni povinne")]
		public AudioClip zvukSplneni;

		[Header("ID")]
		[Tooltip("Pouziva se jako KEY pro server uspesne poslani")]
		public string androidId;
		public string appleId;
		public string idnetId;

		[Space]
		public GUILokalizaceText lokalizace;

		[Space]
		bool stav;
		/// <summary>
		/// Loaded from prefs in NactiStavyLokalni and set to true on completion; nothing here sets
		/// it back to false afterwards.
		/// </summary>
		public bool Stav { get { return stav; } set { stav = value; } }
	}

	[Header("Zvuk oznameni")]
	public AudioClip zvukObecnyAchievmentu;

	public AudioSource audioSource;

	[Header("Vizual oznameni")]
	[Tooltip("Pro VR obvykle nechci vizual protoze to je 2D canvas")]
	public bool vizualProVR;

	[Space]
	[Tooltip("Kam se budou instancovat informace o Achievementu")]
	public Transform canvasAchievementu;
	/// <summary>
	/// Prefab for the popup; when null, completion plays only sounds.
	/// </summary>
	public Transform instancovaneGUI;

	[Header("Nastaveni")]
	public bool autoPoslani = true;

    [Tooltip("V jake scene se po loadu budou posilat Achievementy")]
	public string[] autoPoslaniScena = new string[] { "Menu" };

    [Space]
	[Tooltip("Pri zobrazeni tabulky se znova posle na server")]
	public bool vynutPoslaniPriZobrazeni = true;

	[Space]
	[Tooltip("Musim automaticky likvidovat oznameni, protoze je pod DontDestroy Canvasem")]
	[Range(2, 10)]
	public float autoDestroyGUI = 5f;

	/// <summary>
	/// Matches names case-insensitively, e.g. "level1" matches "LEVEL1". Returns true only when an
	/// entry becomes completed by this call. An already completed or unknown name returns false,
	/// and only an unknown name is logged. The loop stops at the first match that was still open.
	/// </summary>
	public bool AchievementSplnen(string nazev)
	{
		bool platnyNazev = false;

		for (int i = 0; i < achievement.Length; i++)
		{
			if (nazev.ToUpper() == achievement[i].nazev.ToUpper())
			{
				platnyNazev = true;

				if (!achievement[i].Stav)
				{
					NastavSplneniLokalni(achievement[i]);
					return true;
				}
			}
		}

		if (!platnyNazev)
		{
			print("AchManager: Nebyl nalezen achievement: " + nazev);
		}

		return false;
	}

	public void PosliAchievementyNaServer()
	{
		StartCoroutine(PosliNaServerCekej());
	}

    void Awake()
	{
        if (transform.parent == null)
        {
			// DontDestroyOnLoad works only on root objects, so a child manager stays with its
			// scene.
			DontDestroyOnLoad(gameObject);
        }

		instance = this;

		// Done in Awake so stored flags are in place before any later caller checks them.
		NactiStavyLokalni();
    }

    /// <summary>
    /// Unity calls this after each scene load; the active scene name must equal a list entry
    /// exactly.
    /// </summary>
    void OnLevelWasLoaded()
	{
        if (autoPoslani)
        {
            string aktivniScena = SceneManager.GetActiveScene().name;

            foreach (string s in autoPoslaniScena)
            {
                if (s == aktivniScena)
                {
                    PosliAchievementyNaServer();
                    break;
                }
            }
        }
	}

	public void ZobrazAchievementy()
	{
		print("AM: Zobrazuji Achievementy");
		StartCoroutine(ZobrazAchievementyCekej());
	}

	/// <summary>
	/// In the editor nothing is shown. On a device it starts sign-in if needed, then polls every
	/// 0.5 s in real time; after 40 polls, about 20 seconds, it gives up without showing the list.
	/// </summary>
	System.Collections.IEnumerator ZobrazAchievementyCekej()
	{
		//Pokud jsem v editoru, pak obcházím konec, protože ten je v editoru nezavolán v koroutině a program se tak může dál zacyklit :(
		if (Application.isEditor)
		{
			yield return null;
		}
		else
		{
			if (!HerniSluzbyManager.prihlasen)
			{
				print("AM: Nebylo prihlaseno, prihlasuji");
				HerniSluzbyManager.instance.Prihlaseni();
			}

			int pocetPokusu = 0;

			while (!HerniSluzbyManager.prihlasen)
			{
				pocetPokusu++;
				yield return new WaitForSecondsRealtime(0.5f);

				if (pocetPokusu >= 40)
				{
					print("AM: Nemohl jsem se dlouho prihlasit, prerusuji ...");
					yield break;
				}
			}

			if (vynutPoslaniPriZobrazeni)
			{
				// Runs as its own coroutine; by this point prihlasen is true, so its own wait
				// passes at once.
				PosliAchievementyNaServer();
			}

			Social.ShowAchievementsUI();
		}
	}

	void NactiStavyLokalni()
	{
		//Pokud je v lokalnich Prefs, stav je splnen, pokud ne nechavam implicitni NE
		for (int i = 0; i < achievement.Length; i++)
		{
			// A flag other than 1, including a missing key, leaves the achievement open.
			if (EncryptedPlayerPrefs.GetInt(achievement[i].nazev.ToUpper()) == 1)
			{
				achievement[i].Stav = true;
				print("AM: Achievement " + achievement[i].nazev + " splnen drive");
			}
			else
			{
				achievement[i].Stav = false;
			}
		}
	}

	void NastavSplneniLokalni(Achievement ach)
	{
		// Feedback plays before the flag is saved and Stav is set.
		AudioVizualSplneni(ach);

		EncryptedPlayerPrefs.SetInt(ach.nazev.ToUpper() , 1);
		ach.Stav = true;
		print("AM: Ukladam nove splneny achievment lokalne " + ach.nazev);
	}

	void AudioVizualSplneni(Achievement ach)
	{
		bool audioVizualProved = true;

		// The local flag is always true here, so only instancovaneGUI decides whether a popup
		// appears.
		if (instancovaneGUI != null && audioVizualProved)
		{
			Transform temp = Instantiate(instancovaneGUI);
			// The popup goes under canvasAchievementu, which keeps it across scenes, so only the
			// timed Destroy below removes it.
			temp.SetParent(canvasAchievementu);

			temp.localScale = Vector3.zero;

			if (ach.lokalizace == null)
			{
				temp.GetComponentInChildren<Text>().text = ach.nazev;
			}
			else
			{
				// With a localization object the name is used as the lookup key, not shown
				// directly.
				temp.GetComponentInChildren<Text>().text = ach.lokalizace.VratLokalizaci(ach.nazev);
			}

			Destroy(temp.gameObject, autoDestroyGUI);
		}

		//zvuky
		if (zvukObecnyAchievmentu != null)
		{
			// Both clips use PlayOneShot on the same source, so the general and specific sounds
			// overlap; audioSource must be set if either clip is.
			audioSource.PlayOneShot(zvukObecnyAchievmentu);
		}

		if (ach.zvukSplneni != null)
		{
			audioSource.PlayOneShot(ach.zvukSplneni);
		}
	}

	/// <summary>
	/// Outside the editor on mobile it waits for sign-in, at most 40 × 0.5 s. In the editor or on
	/// desktop it goes straight to the loop, which has no reporting branch for the editor.
	/// </summary>
	System.Collections.IEnumerator PosliNaServerCekej()
	{
		//Pokud jseme v Editoru nebo jeliché, že mobilní zařízení bude hrát na desktopu, pak není potřeba čekat
		if (Application.isEditor || !Application.isMobilePlatform)
		{
			yield return null;
		}
		else 
		{
			int pocetPokusu = 0;

			while (!HerniSluzbyManager.prihlasen)
			{
				pocetPokusu++;

				yield return new WaitForSecondsRealtime(0.5f);

				if (pocetPokusu >= 40)
				{
					print("AM: Nemohl jsem se dlouho prihlasit, prerusuji ...");
					yield break;
				}
			}
		}

		#region POSILANI NA SERVER
		for (int i = 0; i < achievement.Length; i++)
		{
			// Every completed entry is sent each time; PosliNaServer skips ids already confirmed.
			if (achievement[i].Stav)
			{
				print("AM: Achievement " + achievement[i].nazev + " je posilan na server");
				if (Application.platform == RuntimePlatform.Android)
				{
					PosliNaServer(achievement[i].androidId);
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					PosliNaServer(achievement[i].appleId);
				}
				else if (PlatformyManager.MamDesktop && PlatformyManager.instance.TestPlatformy(PlatformyManager.WebPlatforma.IDNet))
				{
				}
			}
		}
		#endregion
	}

	/// <summary>
	/// Reports 100% progress only when this id has no confirmed flag. The flag is written only in a
	/// successful callback, so a failed report is tried again on the next pass.
	/// </summary>
	void PosliNaServer(string idAchievement)
	{
        if (EncryptedPlayerPrefs.GetInt(idAchievement) != 1)
        {
			Social.ReportProgress(idAchievement, 100.0, (bool poslano) =>
			{
				if (poslano)
				{
					EncryptedPlayerPrefs.SetInt(idAchievement, 1);
					print("AM: Achievement " + idAchievement + " poslan na server");
				}
				else
				{
					print("AM: Achievement " + idAchievement + " chyba");
				}
			});
        }
        else
        {
			print("AM: Achievement " + idAchievement + " poslan na server drive");
        }
	}
}
