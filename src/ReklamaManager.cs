/*
 * Decides when an interstitial ad may be shown and walks a configured list of ad services, first
 * to cache one and later to show one. Scene loads drive it: OnLevelWasLoaded runs the general
 * checks, counts the load and starts CachujReklamu. Results come back through
 * NastavDostupnostReklamy, which moves on to the next service after each unavailable or
 * undetermined answer. ZobrazReklamu walks its own cursor over the same list and skips entries
 * marked Nedostupna. ReklamaZobrazena marks the shown service and blocks further shows until the
 * next counted load.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ReklamaManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake by whichever instance wakes last; other scripts reach the manager through it.
	/// </summary>
	public static ReklamaManager instance = null;
    
    public enum ReklamaTyp
    {
		AdBuddiz,
		AppLovin = 100,
		ColorTV = 150,
		Chartboost = 200,
		Immersv = 300,
		Ogury = 400,
		UnityAds = 500,
		VirtualSky = 600
	}

    /// <summary>
    /// This is a class, not a struct, so the foreach loops over reklamaPouzita can change
    /// dostupnostReklamy on the stored entries in place.
    /// </summary>
    public class ReklamaNastaveni
    {
        public ReklamaTyp typReklamy;
		public DostupnostReklamy dostupnostReklamy;

        public ReklamaNastaveni(ReklamaTyp typ, DostupnostReklamy dostupnost)
        {
            typReklamy = typ;
            dostupnostReklamy = dostupnost;
        }
		/// <summary>
		/// Both Nezjisteno and Nedostupna make NastavDostupnostReklamy go on to cache the next
		/// service, and only Dostupna stops that chain. ZobrazReklamu skips only Nedostupna, so it
		/// still tries a Nezjisteno entry.
		/// </summary>
		public enum DostupnostReklamy 
		{
			Nezjisteno,
			Nedostupna,
			Dostupna
		}
    }

	[System.Serializable]
	public class DebugNastaveni
	{
		[Tooltip("Chova se jako by byl soucasny mezi jazyky deaktivace (pouze editor)")]
		public bool jazykDeaktivace;
		[Space]
		[Tooltip("Nastavuje dostupnost reklamy"), Range(0, 100)]
		public float dostupnost = 50f;
	}

    public enum TypVylouceni
    {
		Vyloucene,
		Zahrnute
	}

    [Tooltip("Vypinacich reklam se omezeni netyka")]
	public string[] sceny = new string[] { "Init" };
	[Header("Reklama bezna")]
	[Tooltip("Vyloucene - Nebude se pocitat\nZahrnute - Bude se pocitat pouze tam")]
	public TypVylouceni typVylouceni;
	[Header("Nastaveni")]
	[Tooltip("U jakych jazyku se nezobrazuje reklama, deaktivace neni trvala, staci zmenit jazyk a testem zobrazeni uz projde")]
	public SystemLanguage[] deaktivujPodleJazyka;

	[Tooltip("Pri kolikatem spusteni sceny se zobrazi reklama"), Range(1, 50)]
	public int[] kdyZobrazit = new int[] { 3, 9 };
	[Tooltip("Pri dalsim volani, pokracuje v dalsi reklame")]
	public bool pokracujDalsiReklamou = true;

	[Header("Typy reklam")]
	public ReklamaTyp[] reklama;
	public ReklamaTyp[] reklamaTV;
	public ReklamaTyp[] reklamaVR;
	public ReklamaTyp[] reklamaAR;

	/// <summary>
	/// Result of TestObecny at the last scene load. Unless mamVypinaciReklamu is set, CachujReklamu
	/// and ZobrazReklamu return at once while it is false.
	/// </summary>
	bool testObecny = false;

	/// <summary>
	/// Set by ReklamaZobrazena and cleared by the next load that passes TestObecny. While it is
	/// set, TestZobrazeni refuses, so only one ad is shown per counted load outside the quit mode.
	/// </summary>
	bool reklamaBylaZobrazena = false;
	/// <summary>
	/// These are one-shot flags. When the cache or show cursor runs past the end of the list with
	/// its flag set, the flag is cleared and the walk restarts once from the first service.
	/// </summary>
	bool reklamaZobrazenaDriveCache = false;
	bool reklamaZobrazenaDrive = false;
	/// <summary>
	/// Number of scene loads that passed TestObecny while zobrazReklamuVolano was set; only
	/// InitReklama resets it.
	/// </summary>
	int reklamaPocetSpusteni = 0;

	/// <summary>
	/// When true, OnLevelWasLoaded does nothing and both walks skip their gating checks. A show
	/// walk that ends without a retry then quits the application.
	/// </summary>
	bool mamVypinaciReklamu = false;

	[Space]
	public DebugNastaveni debug;
	
	[Header("Reklama vypinaci")]
	[Tooltip("Pri deaktivaci se vypne")]
	public bool reklamaPriVypnuti = true;
	
	/// <summary>
	/// Cursors into reklamaPouzita for the cache walk and the show walk. -1 means before the first
	/// entry, because each walk increments before it reads.
	/// </summary>
	int jakaReklamaCache = -1;
	int jakaReklama = -1;
	/// <summary>
	/// Starts true so that the first scene load is counted. OnLevelWasLoaded clears it after a
	/// counted load and each ZobrazReklamu call sets it again, so a load raises the count only if a
	/// show was requested since then.
	/// </summary>
	bool zobrazReklamuVolano = true; //pouzije se pouze, pokud je pokracujDalsiReklamou
    List<ReklamaNastaveni> reklamaPouzita = new List<ReklamaNastaveni>(); //obsahuje reklamu pro danou platformu a ma dostupnost

	/// <summary>
	/// Stored with EncryptedPlayerPrefs so it survives restarts; any stored value other than 1
	/// reads as false. Setting it also sets reklamaPriVypnuti to the opposite value.
	/// </summary>
	public bool Deaktivace
	{
		get { return EncryptedPlayerPrefs.GetInt ("reklamaManagerInterDeaktivace") == 1 ? true : false; }
		set 
		{
			if (value) 
			{
				reklamaPriVypnuti = false;
				EncryptedPlayerPrefs.SetInt ("reklamaManagerInterDeaktivace", 1);
				print ("ReklamaManager: Bude do priste deaktivovana");
			} 
			else 
			{
				reklamaPriVypnuti = true;
				EncryptedPlayerPrefs.SetInt ("reklamaManagerInterDeaktivace", 0);
				print ("ReklamaManager: Bude do priste aktivovana");
			}
		}
	}

	public bool MamNastavenouReklamu()
    {
		// Stays false until InitReklama has filled reklamaPouzita from a non-empty array.
		return (reklamaPouzita.Count > 0 ? true : false);
	}

	public bool MamVypinaciReklamu
	{
		get { return mamVypinaciReklamu; }
		set { mamVypinaciReklamu = value; }
	}

	public bool JeReklamaZobrazena()
    {
		// Only Unity Ads is asked whether an ad is on screen.
		if (UnityEngine.Advertisements.Advertisement.isShowing)
        {
			print ("ReklamaManager: Je zobrazena reklama, tlacitko nefunguje");
			return true;
		}

		return false;
	}

	//pokud nemam uz dostupnou jinou reklamu, pouziju tuto funkci
	//kvuli moznemu vyhodnoceni soucasne dostupne reklamy (hud / zvuk) nebo dalsich veci
	//jinak si muzu overit ve filmu a postupu (napr v menu) a nemusim pouzivat tuto funkci
	public void CachujReklamu()
    {
		// Outside the quit mode, nothing is cached if the last load failed TestObecny. Nothing is
		// cached either if TestCache refuses, because an ad is already available or this load
		// count is not one to cache on.
		if(!mamVypinaciReklamu && !testObecny)
        {
			return;
		}

		if(!mamVypinaciReklamu && !TestCache())
        {
			return;
		}

		// The cursor advances first, so a re-entry from NastavDostupnostReklamy reaches the next
		// service. Example outside the editor with { AppLovin, UnityAds }: index 0 marks AppLovin
		// Nedostupna, the callback re-enters, and index 1 hands UnityAds to UnityAds_moje.
		jakaReklamaCache++;
		if (jakaReklamaCache < reklamaPouzita.Count)
        {
			switch (reklamaPouzita [jakaReklamaCache].typReklamy) 
			{
			case ReklamaTyp.AdBuddiz:
				print ("ReklamaManager: Cache | AdBuddiz");
				// In the editor, availability is simulated: services passed true are marked
				// Nezjisteno, and the others get a random roll.
				if(Application.isEditor)
                {
					DebugNastavDostupnostReklamy (ReklamaTyp.AdBuddiz, true);
				}
                else
                {
					// Outside the editor this service is marked Nedostupna, and through
					// NastavDostupnostReklamy the walk goes straight on to the next entry.
					NastavDostupnostReklamy (ReklamaTyp.AdBuddiz, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
				}
				break;
			case ReklamaTyp.AppLovin:
				print ("ReklamaManager: Cache | AppLovin");
				if(Application.isEditor)
				{
					DebugNastavDostupnostReklamy (ReklamaTyp.AppLovin);
				}
				else
				{
					NastavDostupnostReklamy (ReklamaTyp.AppLovin, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
				}
				break;
			case ReklamaTyp.Chartboost:
				print ("ReklamaManager: Cache | Chartboost");
				if(Application.isEditor)
				{
					DebugNastavDostupnostReklamy (ReklamaTyp.Chartboost);
				}
				else
				{
					NastavDostupnostReklamy (ReklamaTyp.Chartboost, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
				}
				break;
			case ReklamaTyp.Immersv:
				print ("ReklamaManager: Cache | IMMERSV neni nastaveno pro reklamu!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				//IMMERSV NENI NASTAVENO!
				break;
			case ReklamaTyp.ColorTV:
				print ("ReklamaManager: Cache | ColorTV");
				if(Application.isEditor)
				{
					DebugNastavDostupnostReklamy (ReklamaTyp.ColorTV, true);
				}
				else
				{
					NastavDostupnostReklamy (ReklamaTyp.ColorTV, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
				}
				break;
			case ReklamaTyp.Ogury:
				print ("ReklamaManager: Cache | Ogury");
				if(Application.isEditor)
				{
					DebugNastavDostupnostReklamy (ReklamaTyp.Ogury, true);
				}
				else
				{
					NastavDostupnostReklamy (ReklamaTyp.Ogury, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
				}
				break;
			case ReklamaTyp.UnityAds:
				print ("ReklamaManager: Cache | UnityAds");
				if(Application.isEditor)
				{
					DebugNastavDostupnostReklamy (ReklamaTyp.UnityAds);
				}
				else
				{
					// Uses the first UnityAds_moje found. This branch does not advance the chain
					// itself; it goes on only when availability is set through
					// NastavDostupnostReklamy.
					FindObjectOfType<UnityAds_moje> ().CacheReklamy ();
				}
				break;
			case ReklamaTyp.VirtualSky:
				print ("ReklamaManager: Cache | Virtual Sky");
				if(Application.isEditor)
				{
					DebugNastavDostupnostReklamy (ReklamaTyp.VirtualSky, true);
				}
				else
				{
					NastavDostupnostReklamy (ReklamaTyp.VirtualSky, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
				}
				break;
			}
		}
		else
        {
			// At the end of the list the cursor is reset. The walk restarts once if
			// ReklamaZobrazena flagged an earlier success; otherwise it stops until the next call.
			jakaReklamaCache = -1;
			if(reklamaZobrazenaDriveCache)
            {
				print ("ReklamaManager: Cache | Predchozi probehl uspesne, zkousim znova");
				reklamaZobrazenaDriveCache = false;
				CachujReklamu ();
			}
			else
            {
				print ("ReklamaManager: Cache | Neni dalsi sluzba pro cachovani");
			}
		}
	}

	/// <summary>
	/// Example with dostupnost 50: Random.value 0.3 gives 30 &lt; 50, so Dostupna and the chain
	/// stops. 0.7 gives 70, so Nedostupna and the chain moves on.
	/// </summary>
	void DebugNastavDostupnostReklamy(ReklamaTyp reklama, bool stavNezjisteno = false)
    {
		if (stavNezjisteno)
        {
			NastavDostupnostReklamy (reklama, ReklamaNastaveni.DostupnostReklamy.Nezjisteno);
		} else if (Random.value * 100f < debug.dostupnost)
        {
			NastavDostupnostReklamy (reklama, ReklamaNastaveni.DostupnostReklamy.Dostupna);
		}
        else
        {
			NastavDostupnostReklamy (reklama, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
		}
	}

	private void Awake()
	{
		instance = this;
		// DontDestroyOnLoad works only on root GameObjects, so a nested manager is destroyed with
		// its scene.
		if (transform.parent == null)
		{
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start ()
    {
		// Fills reklamaPouzita before any scene-load callback reads it.
		InitReklama ();
		//Kdyz mam deakttivaci a hra startuje poprve, resim, kdyz je ukoncena vypinacem reklam, deakttivace nefunguje, nechava puvodni
		//i kdyz se po startu nastavi deakttivaceReklama = true
		if (Deaktivace) {
			reklamaPriVypnuti = false;
		}
	}

	void OnLevelWasLoaded()
    {
		// In the quit mode, the load count and both cursors carry over unchanged.
		if (mamVypinaciReklamu) {
			return;
		}

		// Evaluated before the count is raised; VsechnyReklamyZobrazeny accounts for the coming
		// increment through zobrazReklamuVolano.
		testObecny = TestObecny ();
		if (testObecny)
        {
			reklamaBylaZobrazena = false;
			if(!pokracujDalsiReklamou)
            {
				jakaReklamaCache = -1;
				jakaReklama = -1;
			}

			if(zobrazReklamuVolano)
            {
				// Because only requested loads are counted, scenes that never ask for an ad do not
				// bring the next one closer.
				reklamaPocetSpusteni++;
			}
            else
            {
				print ("ReklamaManager: Zobrazeni nebylo volano, nezvedam pocet spusteni");
			}
			string retezec = string.Empty;
			foreach(int i in kdyZobrazit)
            {
				retezec += i.ToString () + ", ";
			}
			print ("ReklamaManager: Spusteno | " + reklamaPocetSpusteni + " |  " + retezec);
			// Runs after the increment, so SpravnyPocetSpusteniCache sees this load's number.
			CachujReklamu ();
			zobrazReklamuVolano = false;
		}
	}

	bool TestObecny()
    {
		//je deaktivace
		if (Deaktivace) {
			print ("ReklamaManager: Deaktivovano");
			return false;
		}

		//jazyk deaktivace
		if (JazykDeaktivace ()) {
			print ("ReklamaManager: Deaktivovano na zaklade jazyka");
			return false;
		}

		//mam nastavenou reklamu
		if (!MamNastavenouReklamu ()) {
			print ("ReklamaManager: Zadna reklama neni nastavena");
			return false;
		}

		//je scena
		string sceneName = SceneManager.GetActiveScene ().name;
		// Vyloucene fails on a listed scene. Zahrnute fails on any scene that is not listed, so an
		// empty sceny blocks every scene in that mode.
		if (typVylouceni == TypVylouceni.Vyloucene) 
		{
			foreach (string s in sceny) 
			{
				if (sceneName == s) 
				{
					print ("ReklamaManager: Vyloucena scena | " + s);
					return false;
				}
			}
		} 
		else if (typVylouceni == TypVylouceni.Zahrnute) 
		{
			bool scenaZahrnuta = false;
			foreach (string s in sceny) 
			{
				if (sceneName == s) 
				{
					scenaZahrnuta = true;
					break;
				}
			}

			if (!scenaZahrnuta) 
			{
				print ("ReklamaManager: Scena neni zahrnuta | " + sceneName);
				return false;
			}
		}

		//je nastaven dalsi move spusteni
		if (kdyZobrazit.Length == 0)
        {
			print ("ReklamaManager: Zadna reklama k zobrazeni (\"Kdy Zobrazit\" neni nastaveno)");
			return false;
		}

		//vsechny reklamy jiz byly vyreklamovany
		if (VsechnyReklamyZobrazeny ()) 
		{
			print ("ReklamaManager: Vsechny reklamy uz byly zobrazeny");
			return false;
		}

		return true;
	}
    
	public bool JazykDeaktivace()
    {
		// Reads GUILokalizaceManager.soucasnyJazyk on every call, so after a language change the
		// next TestObecny can pass.
		if (deaktivujPodleJazyka.Length > 0) 
		{
			foreach (SystemLanguage s in deaktivujPodleJazyka) 
			{
				if (s == GUILokalizaceManager.soucasnyJazyk) 
				{
					return true;
				}
			}
		}
		return false;
	}

	public void InitReklama()
    {
		// The list is rebuilt from scratch and every entry starts as Nedostupna. ZobrazReklamu
		// therefore skips all of them until caching marks them otherwise.
		reklamaPouzita.Clear ();
		if (PlatformyManager.MamTV) {
			foreach (ReklamaTyp rt in reklamaTV) 
			{
				ReklamaNastaveni r = new ReklamaNastaveni (rt, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
				reklamaPouzita.Add (r);
			}
		} else {
			foreach(ReklamaTyp rt in reklama)
            {
				ReklamaNastaveni r = new ReklamaNastaveni (rt, ReklamaNastaveni.DostupnostReklamy.Nedostupna);
				reklamaPouzita.Add (r);
			}   
		}

		reklamaPocetSpusteni = 0;
		jakaReklama = -1;
		jakaReklamaCache = -1;
		print ("ReklamaManager: Init");
	}

	//nastavuje dostupnost k jednotlivym reklamam pro funkci CachujReklamu()
	public void NastavDostupnostReklamy(ReklamaTyp reklama, ReklamaNastaveni.DostupnostReklamy dostupnost)
    {
		// Every entry of the given type is updated. With duplicate types, the follow-up
		// CachujReklamu runs once per duplicate and advances the cursor each time.
		foreach (ReklamaNastaveni r in reklamaPouzita) 
		{
			if(r.typReklamy == reklama)
            {
				r.dostupnostReklamy = dostupnost;
				switch(dostupnost)
                {
				// This ends the chain, because TestCache refuses further caching while any entry
				// is Dostupna.
				case ReklamaNastaveni.DostupnostReklamy.Dostupna:
					print ("ReklamaManager: Cache | " + r.typReklamy.ToString () + " | Dostupna");
					break;
				case ReklamaNastaveni.DostupnostReklamy.Nedostupna:
					print ("ReklamaManager: Cache | " + r.typReklamy.ToString () + " | Nedostupna");
					CachujReklamu ();
					break;
				case ReklamaNastaveni.DostupnostReklamy.Nezjisteno:
					print ("ReklamaManager Cache | " + r.typReklamy.ToString () + " | Nezjistena");
					CachujReklamu ();
					break;
				}
			}
		}
	}

	//pokud uz nejaka reklama byla zobrazena, nastaveno se na nedostupne
	public void ReklamaZobrazena(ReklamaTyp reklamaTyp)
    {
		foreach (ReklamaNastaveni r in reklamaPouzita) 
		{
			if(r.typReklamy == reklamaTyp)
            {
				// A later show walk skips this service until caching marks it again.
				r.dostupnostReklamy = ReklamaNastaveni.DostupnostReklamy.Nedostupna;
			}
		}
		reklamaBylaZobrazena = true;
		// Arms both one-shot restarts, so the next walk that reaches the end goes once more from
		// the first service.
		if (pokracujDalsiReklamou)
        {
			reklamaZobrazenaDriveCache = true;
			reklamaZobrazenaDrive = true;
		}		
	}
    
    //vraci true, pokud pro nejaky backend je dostupna reklama
	bool TestCache()
    {
		// Returns false, stopping the caching, as soon as any entry is Dostupna. Otherwise it
		// allows caching only on loads accepted by SpravnyPocetSpusteniCache.
		foreach (ReklamaNastaveni r in reklamaPouzita) 
		{
			if (r.dostupnostReklamy == ReklamaNastaveni.DostupnostReklamy.Dostupna) 
			{
				print ("ReklamaManager: Cache | Jiz mam dostupnou: " + r.typReklamy.ToString ());
				return false;
			}
		}

		//pokud neni dalsi pocet vhodny, vracim false
		if(!SpravnyPocetSpusteniCache()) //pokud hotovo vrati false (TADY JE CACHOVANI)
        {
			print ("ReklamaManager: Cache | Ted se cachovat nema");
			return false;
		}

		return true;
	}

	public void ZobrazReklamu()
    {
		// Set before the gates, so even a refused request lets the next scene load raise the
		// count.
		zobrazReklamuVolano = true;
		if(!mamVypinaciReklamu && !testObecny)
        {
			return;
		}

		if(!mamVypinaciReklamu && !TestZobrazeni())
        {
			return;
		}

		// Nedostupna entries are skipped by re-entering this method, which re-runs the gates and
		// advances the cursor. Example with { AppLovin, UnityAds } and AppLovin Nedostupna: index
		// 0 is skipped and index 1 goes to UnityAds_moje.
		jakaReklama++;
		if (jakaReklama < reklamaPouzita.Count)
        {
			if(reklamaPouzita[jakaReklama].dostupnostReklamy == ReklamaNastaveni.DostupnostReklamy.Nedostupna)
            {
				print ("ReklamaManager: Zobrazeni | " + reklamaPouzita [jakaReklama].typReklamy.ToString () + " | Nedostupna");
				ZobrazReklamu ();
			}
            else
            {
				switch(reklamaPouzita[jakaReklama].typReklamy)
				{
				case ReklamaTyp.AdBuddiz:
					DebugBily ("ReklamaManager: Zobrazeni | AdBuddiz");
					// In the editor, showing is simulated through ReklamaZobrazena, which also
					// blocks further shows until the next counted load.
					if(Application.isEditor)
					{
						ReklamaZobrazena (ReklamaTyp.AdBuddiz);
					}
					else
					{
						// Outside the editor this service moves straight on to the next entry.
						ZobrazReklamu();
					}
					break;
				case ReklamaTyp.AppLovin:
					DebugBily ("ReklamaManager: Zobrazeni | Applovin");
					if(Application.isEditor)
					{
						ReklamaZobrazena (ReklamaTyp.AppLovin);
					}
					else
					{
						ZobrazReklamu();
					}
					break;
				case ReklamaTyp.Chartboost:
					DebugBily ("ReklamaManager: Zobrazeni | Chartboost");
					if(Application.isEditor)
					{
						ReklamaZobrazena (ReklamaTyp.Chartboost);
					}
					else
					{
						ZobrazReklamu();
					}
					break;
                case ReklamaTyp.Immersv:
                    DebugBily("ReklamaManager: Zobrazeni | Immersv - NENI HOTOVO");
					break;
				case ReklamaTyp.ColorTV:
					DebugBily ("ReklamaManager: Zobrazeni | ColorTV");
					if(Application.isEditor)
					{
						ReklamaZobrazena (ReklamaTyp.ColorTV);
					}
					else
					{
						ZobrazReklamu();
					}
					break;
				case ReklamaTyp.Ogury:
					DebugBily ("ReklamaManager: Zobrazeni | Ogury");
					if(Application.isEditor)
					{
						ReklamaZobrazena (ReklamaTyp.Ogury);
					}
					else
					{
						ZobrazReklamu();
					}
					break;
				case ReklamaTyp.UnityAds:
					DebugBily ("ReklamaManager: Zobrazeni | UnityAds");
					if(Application.isEditor)
					{
						ReklamaZobrazena (ReklamaTyp.UnityAds);
					}
					else
					{
						// Hands over to the first UnityAds_moje found; this method does not call
						// ReklamaZobrazena for it.
						FindObjectOfType<UnityAds_moje> ().ZobrazReklamu ();
					}
					break;
				case ReklamaTyp.VirtualSky:
					DebugBily ("ReklamaManager: Zobrazeni | VirtualSky");
					// Marked as shown on every build, without contacting any service.
					ReklamaZobrazena (ReklamaTyp.VirtualSky);
					break;
				}
			}
		}
		else
        {
			// At the end of the list, the walk restarts once if an earlier show armed
			// reklamaZobrazenaDrive. Otherwise, in the quit mode, the application exits.
			jakaReklama = -1;
			if(reklamaZobrazenaDrive)
            {
				print ("ReklamaManager: Zobrazeni | Predchozi byla zobrazena, zkousim znova");
				reklamaZobrazenaDrive = false;
				ZobrazReklamu ();
			}
            else
            {
				print ("ReklamaManager: Zobrazeni | Jsem na konci");
				if(mamVypinaciReklamu)
                {
					print ("ReklamaManager: Jsem na konci | Vypinam hru");
					Application.Quit ();
				}
			}
		}
	}

	public void ZobrazReklamu(float spozdeni)
	{
		// The delay runs in a coroutine on this component, so its GameObject must be active.
		// WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds the call back.
		StartCoroutine (ZobrazReklamaCoroutine (spozdeni));
	}

	IEnumerator ZobrazReklamaCoroutine(float spozdeni)
	{
		yield return new WaitForSeconds (spozdeni);
		ZobrazReklamu ();
	}

	bool TestZobrazeni()
    {
		// Checks run in this order: another Unity Ads ad on screen, an ad already shown since the
		// last counted load, then the load count.
		if(JeReklamaZobrazena())
        {
			print ("ReklamaManager: Zobrazeni | Jina reklama je zobrazena");
			return false;
		}
		if(reklamaBylaZobrazena)
        {
			print ("ReklamaManager: Zobrazeni | Jiz byla zobrazena");
			return false;
		}

		if(SpravnyPocetSpusteniZobrazeni())
        {
			return true;
		}

		print ("ReklamaManager: Zobrazeni | Ted se zobrazit nema");
		return false;
	}

	//kontroluje pro kazdou reklamu
	bool SpravnyPocetSpusteniCache()
    {
		// Example with { 3, 9 }: count 1 passes on the first element, 3 and 9 match, and 2 fails.
		// With an empty array the loop never runs, so even load 1 fails.
		for(int i = 0; i < kdyZobrazit.Length; i++)
        {
			if(reklamaPocetSpusteni == 1 || reklamaPocetSpusteni == kdyZobrazit[i])
            {
				return true;
            }
		}
		return false;
	}

	//kontroluje jen jednu reklamu za move
	bool SpravnyPocetSpusteniZobrazeni()
    {
		foreach(int k in kdyZobrazit)
        {
			if(reklamaPocetSpusteni == k)
            {
				return true;
			}
		}
		return false;
	}

	//pri zobrazeni je spravna podminka
	bool VsechnyReklamyZobrazeny()
    {
		// Predicts the count after the increment in OnLevelWasLoaded. Example with { 3, 9 }: at
		// count 9 with a pending request, 10 is above every entry, so this returns true and
		// TestObecny fails. Without a request, 9 <= 9 returns false. Once it is true the count
		// stops rising, because failed loads are not counted.
		foreach(int meze in kdyZobrazit)
        {
			if(zobrazReklamuVolano)
            {
				if((reklamaPocetSpusteni + 1) <= meze)
                {
					return false;
				}
			}
			else
            {
				if(reklamaPocetSpusteni <= meze)
                {
					return false;
				}
			}
		}
		return true;
	}
	void DebugBily(string text)
    {
		print (text);
	}
}
