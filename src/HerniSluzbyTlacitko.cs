/*
 * Handles a button that opens a score table or the achievement list and can reload the player
 * lists afterwards. Every press records that a manual sign-in was requested, which unlocks
 * automatic sign-in where the HerniSluzbyManager option requires it. When forced reloading is on,
 * the reload runs at once in the editor; on a device it waits until the app regains focus.
 */
using UnityEngine;

public class HerniSluzbyTlacitko : MonoBehaviour 
{
	[Space]
	[Tooltip("Skore Konkretni - Jedna tabulka podle indexu\n\nSkore Seznam - Tabulka vsech skore\n\nAchievementy - :)")]
	public Tabulka tabulka;

	public enum Tabulka
	{ 
		SkoreKonkretni, SkoreSeznam, Achievementy 
	}

	[Range(0, 5)]
	public int indexKonkretniTabulky;

	[Space]
	public SeznamHracu seznamHracu;

	[System.Serializable]
	public class SeznamHracu
	{
		[Space]
		[Tooltip("Vynutim nacteni pri zobrazeni seznamu hracu")]
		public bool vynutNacteni = false;

		[Space]
		public UnityEngine.SocialPlatforms.TimeScope timeScope;

		[Range(1, 50)]
		public int odJakehoHrace = 1;

		[Range(1, 50)]
		public int kolikHracu = 1;
	}

	/// <summary>
	/// Set when a reload is deferred and cleared after the focus handler runs it, so each press
	/// gives at most one reload.
	/// </summary>
	bool nacitamVynucenim;

	public void Proved()
	{
		PlayerPrefs.SetInt("prvniManualniPrihlaseni", 1);

		switch (tabulka)
		{
			case Tabulka.SkoreKonkretni:
			{
				SkoreManager.instance.ZobrazSkore(indexKonkretniTabulky);
				VynuceniNacteni();
				break;
			}
			case Tabulka.SkoreSeznam:
			{
				SkoreManager.instance.ZobrazSkoreVsechna();
				VynuceniNacteni();
				break;
			}
			case Tabulka.Achievementy:
			{
				AchievementyManager.instance.ZobrazAchievementy();
				break;
			}
		}
	}

	void VynuceniNacteni()
	{
		if (seznamHracu.vynutNacteni)
		{
			//Když jsem v editoru nemůžu čekat na návrat do aplikace :)
			if (Application.isEditor)
			{
                SkoreManager.instance.SeznamHracuNactiVsechny(seznamHracu.timeScope, seznamHracu.odJakehoHrace, seznamHracu.kolikHracu, true);
			}
			else
			{
				nacitamVynucenim = true;
			}
		}
	}

	void OnApplicationFocus(bool hasFocus)
	{
        // Focus returns after the native score screen closes, which is when fresh lists are
        // requested.
        if (hasFocus && nacitamVynucenim && !Application.isEditor)
        {
			print("HST: Vynucuji nacitani seznamy hracu");
			SkoreManager.instance.SeznamHracuNactiVsechny(seznamHracu.timeScope, seznamHracu.odJakehoHrace, seznamHracu.kolikHracu, true);
			nacitamVynucenim = false;
        }
	}

	public enum Nepodporovane
	{
		Schovat, Varovani, Deaktivovat
	}

	void Start()
	{
		// A button set to the achievement list deactivates itself, so that case is not reachable
		// from this object.
		if (tabulka == Tabulka.Achievementy)
		{
			gameObject.SetActive(false);
		}
	}
}
