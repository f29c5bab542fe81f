/*
 * Keeps the player's best score per leaderboard in EncryptedPlayerPrefs, keyed by nazev, and
 * reports it through Social. It also opens the leaderboard UI and loads top-player lists into each
 * entry's SeznamHracu. Every server action runs through the PoPrihlaseni coroutine, which waits
 * for HerniSluzbyManager.prihlasen and drops the action after about 20 seconds. Only the two
 * display methods start sign-in themselves; reporting and list loading only wait for it. A loaded
 * list is announced through the entry's metodaSeznamHracuNacten, and nacteneTabulky remembers
 * which entries have loaded in this session.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Persistent singleton: local best per leaderboard under nazev, reporting and best players lists.
/// </summary>
public class SkoreManager : MonoBehaviour
{
	public static SkoreManager instance = null;

	public delegate void Metoda();

	[Space]
	public NejlepsiSkore[] nejlepsiSkore;

	[System.Serializable]
	public class NejlepsiSkore
	{
		[Header("Nastaveni")]
		[Tooltip("Pouziva se jako KEY pro lokalni ulozeni")]
		public string nazev;

		[Header("ID")]
		public string androidId;
		public string appleId;

		/// <summary>
		/// Filled in at runtime by NactiSeznamHracu, so it is hidden from the inspector.
		/// </summary>
		[HideInInspector]
		public List<Hrac> SeznamHracu = new List<Hrac>();

		/// <summary>
		/// Called after a list loads, or at once when a list already loaded is reused without
		/// forcing.
		/// </summary>
		public Metoda metodaSeznamHracuNacten;
	}

	[System.Serializable]
	public class Hrac
	{
		public string jmeno;
		public long skore;
	}

	/// <summary>
	/// Entries whose list loaded successfully in this session; each entry appears at most once.
	/// </summary>
	List<NejlepsiSkore> nacteneTabulky = new List<NejlepsiSkore>();

	void Awake()
	{
		if (transform.parent == null)
		{
			DontDestroyOnLoad(gameObject);
		}

		instance = this;
	}

	public void PosliSkore(float skore, int index)
	{
		// Index -1 reports the stored best of every leaderboard.
		if (index >= 0 && skore > EncryptedPlayerPrefs.GetInt(nejlepsiSkore[index].nazev))
		{
			// Stored as a truncated int: 12.9 becomes 12.
			EncryptedPlayerPrefs.SetInt(nejlepsiSkore[index].nazev, (int)skore);
			print("SkM: Nove nejlepsi skore " + nejlepsiSkore[index].nazev + ": " + (int)skore);
		}

		// Reporting happens even when the score is not a new best, and it always sends the stored
		// best rather than the skore argument.
		StartCoroutine(PoPrihlaseni(() =>
		{
			for (int i = 0; i < nejlepsiSkore.Length; i++)
			{
				if (index == -1 || index == i)
				{
					PosliNaServer(nejlepsiSkore[i]);
				}
			}
		}));
	}

	void PosliNaServer(NejlepsiSkore s)
	{
		long nejlepsi = EncryptedPlayerPrefs.GetInt(s.nazev);

		// The callback reports success or failure only in the log; the stored best stays as it is
		// either way.
		Social.ReportScore(nejlepsi, IdTabulky(s), (bool poslano) =>
		{
			if (poslano)
			{
				print("SkM: Skore " + s.nazev + " (" + nejlepsi + ") poslano na server");
			}
			else
			{
				print("SkM: Skore " + s.nazev + " chyba");
			}
		});
	}

	public void ZobrazSkore(int index)
	{
		print("SkM: Zobrazuji skore " + nejlepsiSkore[index].nazev);
		Prihlas();
		// The leaderboard UI is opened through the Play Games plugin by board ID;
		// ZobrazSkoreVsechna below uses Social's general UI.
		StartCoroutine(PoPrihlaseni(() => GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(IdTabulky(nejlepsiSkore[index]))));
	}

	public void ZobrazSkoreVsechna()
	{
		print("SkM: Zobrazuji vsechna skore");
		Prihlas();
		StartCoroutine(PoPrihlaseni(() => Social.ShowLeaderboardUI()));
	}

	public void SeznamHracuNactiVsechny(TimeScope timeScope, int odJakehoHrace, int kolikHracu, bool vynutNacteni)
	{
		StartCoroutine(PoPrihlaseni(() =>
		{
			foreach (NejlepsiSkore s in nejlepsiSkore)
			{
				// Without forcing, a leaderboard loaded earlier in this session hands on its list.
				if (!vynutNacteni && nacteneTabulky.Contains(s))
				{
					print("SkM: Seznam hracu " + s.nazev + " uz je nacteny");
					if (s.metodaSeznamHracuNacten != null) s.metodaSeznamHracuNacten();
				}
				else
				{
					NactiSeznamHracu(s, timeScope, odJakehoHrace, kolikHracu);
				}
			}
		}));
	}

	void NactiSeznamHracu(NejlepsiSkore s, TimeScope timeScope, int odJakehoHrace, int kolikHracu)
	{
		ILeaderboard tabulka = Social.CreateLeaderboard();
		tabulka.id = IdTabulky(s);
		tabulka.timeScope = timeScope;
		// Range(1, 3) asks for ranks 1 to 3.
		tabulka.range = new Range(odJakehoHrace, kolikHracu);

		print("SkM: Nacitam seznam hracu " + s.nazev);

		tabulka.LoadScores((bool nacteno) =>
		{
			if (!nacteno)
			{
				print("SkM: Seznam hracu " + s.nazev + " se nepodarilo nacist");
				return;
			}

			// Sorted by rank, so SeznamHracu comes out in leaderboard order whatever order the
			// scores arrived in.
			IScore[] skore = tabulka.scores.OrderBy(x => x.rank).ToArray();

			Social.LoadUsers(skore.Select(x => x.userID).ToArray(), (IUserProfile[] hraci) =>
			{
				// Cleared only once profiles arrive, so the previous list stays readable while
				// loading and stays as it was if loading fails.
				s.SeznamHracu.Clear();

				foreach (IScore sk in skore)
				{
					IUserProfile hrac = hraci.FirstOrDefault(h => h.id == sk.userID);
					// A player without a loaded profile is listed by user ID instead of name.
					s.SeznamHracu.Add(new Hrac { jmeno = hrac != null ? hrac.userName : sk.userID, skore = sk.value });
				}

				if (!nacteneTabulky.Contains(s)) nacteneTabulky.Add(s);
				print("SkM: Seznam hracu " + s.nazev + " nacten (" + s.SeznamHracu.Count + ")");

				if (s.metodaSeznamHracuNacten != null) s.metodaSeznamHracuNacten();
			});
		});
	}

	string IdTabulky(NejlepsiSkore s)
	{
		// Google Play Games is activated on every platform at sign-in, so only iOS uses its own ID.
		return Application.platform == RuntimePlatform.IPhonePlayer ? s.appleId : s.androidId;
	}

	void Prihlas()
	{
		if (!HerniSluzbyManager.prihlasen)
		{
			print("SkM: Nebylo prihlaseno, prihlasuji");
			HerniSluzbyManager.instance.Prihlaseni();
		}
	}

	/// <summary>
	/// Polls for up to 40 × 0.5 s = 20 s of real time, so it still counts while Time.timeScale is
	/// 0.
	/// </summary>
	IEnumerator PoPrihlaseni(System.Action akce)
	{
		// Same wait as AchievementyManager: 40 polls of 0.5 s real time, then it gives up.
		int pocetPokusu = 0;

		while (!HerniSluzbyManager.prihlasen)
		{
			pocetPokusu++;

			yield return new WaitForSecondsRealtime(0.5f);

			if (pocetPokusu >= 40)
			{
				print("SkM: Nemohl jsem se dlouho prihlasit, prerusuji ...");
				yield break;
			}
		}

		akce();
	}
}
