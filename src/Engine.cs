/*
 * Runs a one-button tapping game with two modes and the menu buttons around it. Unlimited mode
 * adds each tap to a total stored in encrypted prefs. Thirty-second mode counts taps from the
 * first tap until a countdown in Update reaches zero, then saves the count if it beats the stored
 * best. Prepinac switches modes, and ModeUnlimited and Mode30Sec reset the shared flags and texts.
 * In Start it hooks leaderboard callbacks into SkoreManager, filling both player lists, and points
 * SdileniManager's share text at the unlimited total.
 */
using UnityEngine;
using UnityEngine.UI;

public class Engine : MonoBehaviour 
{
	[Space]
	public Text textNadpis;
	public Text textBestScore;
	public Text textCas;
	public Text textPocetZmacknuti;

	[Space]
	public Text seznamHracuUnlimited;    
	public Text seznamHracu30sec;    

	[Space]
	public PanelManager panelManager;

	[Space]
	public AudioClip zvuk;

	public Animator animator;
	AudioSource au;

	public NactiScenu nactiScenu;

	[Space]
	public GameObject ovladac;

	public GameObject leaderboardPanel;
    
    [Space]
    public string resetKey = "Reset_2018";

    /// <summary>
    /// spustOdpocet starts on the first tap in 30-second mode. ukonci30 blocks further counting
    /// once time runs out. Mode30Sec clears both; ModeUnlimited stops the countdown.
    /// </summary>
    bool spustOdpocet, ukonci30;
	int pocetZmacknuti30;
	/// <summary>
	/// Seconds left in 30-second mode; set to 30 in Mode30Sec and counted down only while
	/// spustOdpocet is true.
	/// </summary>
	float zbyvajiciCas;

	/// <summary>
	/// Ensures the record check in Update runs once per round, not on every frame after time is up.
	/// </summary>
	bool odpocetZastaven;

	/// <summary>
	/// Starts true to match the ModeUnlimited call in Start; Prepinac flips it before choosing a
	/// mode.
	/// </summary>
	bool modUnlimited = true;

	void SeznamHracuNactenUnlimited()
	{
		seznamHracuUnlimited.text = "BEST PLAYERS ";

        // Index 0 holds the unlimited leaderboard and index 1 the 30-second one, matching the
        // callbacks set in Start.
        foreach (var hrac in SkoreManager.instance.nejlepsiSkore[0].SeznamHracu)
        {
			seznamHracuUnlimited.text += hrac.jmeno + " " + hrac.skore + " ";
        }
	}

	void SeznamHracuNacten30sec()
	{
		seznamHracu30sec.text = "BEST PLAYERS ";

		foreach (var hrac in SkoreManager.instance.nejlepsiSkore[1].SeznamHracu)
		{
			seznamHracu30sec.text += hrac.jmeno + " " + hrac.skore + " ";
		}
	}

	void Awake()
	{
        // A missing key reads as 0, so a fresh install also runs this block once.
        if (PlayerPrefs.GetInt(resetKey) != 1)
        {
			PlayerPrefs.SetInt(resetKey, 1);

			EncryptedPlayerPrefs.DeleteKey("pocetZmacknuti");
			EncryptedPlayerPrefs.DeleteKey("pocetZmacknuti30");
        }
    }

	void Start()
	{
        au = Camera.main.GetComponent<AudioSource>();

        // Share text is built when SdileniManager calls back, so it shows the unlimited total at
        // that moment.
        FindObjectOfType<SdileniManager>().metoda = NastavTextySdileni;

        ModeUnlimited();

		SkoreManager.instance.nejlepsiSkore[0].metodaSeznamHracuNacten = SeznamHracuNactenUnlimited;
		SkoreManager.instance.nejlepsiSkore[1].metodaSeznamHracuNacten = SeznamHracuNacten30sec;    

		seznamHracu30sec.text = seznamHracuUnlimited.text = "LOADING...";

		// Asks for all leaderboards, starting at rank 1 with 3 players; the callbacks above
		// replace "LOADING..." when data arrives.
		SkoreManager.instance.SeznamHracuNactiVsechny(UnityEngine.SocialPlatforms.TimeScope.AllTime, 1, 3, true);
    }

    void Update() 
	{
        if (spustOdpocet)
		{
			zbyvajiciCas -= Time.deltaTime;

			if (zbyvajiciCas > 0)
			{
				// Shows whole seconds, truncated, e.g. 29.7 shows "29" and 0.4 shows "0".
				textCas.text = ((int)zbyvajiciCas).ToString();
			}
			else
			{
				// Once set, Tlacitko stops counting, though the countdown keeps running.
				ukonci30 = true;

				if (!odpocetZastaven)
				{
					odpocetZastaven = true;
					// A strictly higher count is saved; a tie keeps the old best and headline.
					if (EncryptedPlayerPrefs.GetInt("pocetZmacknuti30") < pocetZmacknuti30)
					{
						EncryptedPlayerPrefs.SetInt("pocetZmacknuti30", pocetZmacknuti30);
						textBestScore.text = pocetZmacknuti30.ToString();
						textNadpis.text = "NEW RECORD";
						print("Padl rekord");
					}
				}
			}
		}
    }

    void NastavTextySdileni()
    {
		FindObjectOfType<SdileniManager>().text.zpravy = "Beat my " + EncryptedPlayerPrefs.GetInt("pocetZmacknuti") + " pushes!";
    }

	void ModeUnlimited()
	{
		animator.SetTrigger("PrepinacUnlimited");

		spustOdpocet = false;

		textPocetZmacknuti.text = EncryptedPlayerPrefs.GetInt("pocetZmacknuti").ToString();

		textBestScore.text = string.Empty;
		textNadpis.text = "UNLIMITED";
		textCas.gameObject.SetActive(false);

		seznamHracuUnlimited.gameObject.SetActive(true);
		seznamHracu30sec.gameObject.SetActive(false);
	}

	void Mode30Sec()
	{
		animator.SetTrigger("Prepinac30s");

		ukonci30 = false;
        spustOdpocet = false;
		// All three flags are cleared so a new round can start, count and save a record again.
		odpocetZastaven = false;

		pocetZmacknuti30 = 0;
		textPocetZmacknuti.text = pocetZmacknuti30.ToString();

		textBestScore.text = EncryptedPlayerPrefs.GetInt("pocetZmacknuti30").ToString();
		textNadpis.text = "30 SECONDS";
		textCas.gameObject.SetActive(true);

		zbyvajiciCas = 30f;
		// The countdown waits at 30 until the first tap sets spustOdpocet.
		textCas.text = zbyvajiciCas.ToString();

		seznamHracuUnlimited.gameObject.SetActive(false);
        seznamHracu30sec.gameObject.SetActive(true);
	}

    public void Prepinac()
	{
		au.PlayOneShot(zvuk);

		modUnlimited = !modUnlimited;

		if (modUnlimited)
		{
			ModeUnlimited();
		}
		else
		{
            Mode30Sec();
		}
	}     

	public void Tlacitko()
	{
        if (modUnlimited)
        {
			// Reads the stored total each tap, so the count is saved after every press.
			int pocet = EncryptedPlayerPrefs.GetInt("pocetZmacknuti") + 1;

			textPocetZmacknuti.text = pocet.ToString();
			EncryptedPlayerPrefs.SetInt("pocetZmacknuti", pocet);
        }
        else
        {
			// The first tap starts the countdown, and that tap is also counted.
			spustOdpocet = true;

			if (!ukonci30)
			{
				pocetZmacknuti30++;
				textPocetZmacknuti.text = pocetZmacknuti30.ToString();
			}
        }

		au.PlayOneShot(zvuk);
		animator.SetTrigger("Velke");
	}

	public void Leaderboard()
	{
		SkoreManager.instance.PosliSkore(0f, -1);

		au.PlayOneShot(zvuk);
        // Invoke looks the method up by name, so renaming LeaderInvoke breaks this call; the 0.4 s
        // gives the animation time to play.
        Invoke("LeaderInvoke", 0.4f);
		animator.SetTrigger("Leader");
	}

    void LeaderInvoke()
	{
		panelManager.ZobrazPanel(leaderboardPanel);
		ovladac.SetActive(false);
	}

	public void OtherGames()
	{
		au.PlayOneShot(zvuk);

        Invoke("SPInvoke", 0.4f);
		animator.SetTrigger("Other");
	}

	void SPInvoke()
	{
		// Hides the controller after the self-promo starts, like LeaderInvoke does after the
		// panel.
		FindObjectOfType<SelfPromoManager>().Proved();
        ovladac.SetActive(false);
	}

	public void Exit()
	{
		au.PlayOneShot(zvuk);
        FindObjectOfType<VypnutiManager>().ProvedVypnuti();

		animator.SetTrigger("Exit");
	}

	public void Sdilej()
	{
		au.PlayOneShot(zvuk);

		animator.SetTrigger("Share");

		Invoke("SdilejInvoke", 0.4f);
	}

	void SdilejInvoke()
	{
		FindObjectOfType<SdileniManager>().Proved();
	}

	public void NavratNaPanel()
	{
		nactiScenu.Proved();
	}
}
