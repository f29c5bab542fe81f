/*
 * Handles sign-in to the platform game service and holds the signed-in state, name and avatar for
 * other scripts. Automatic sign-in at Start passes several gates in order: a first manual sign-in
 * may be required, the scene must be listed, internet must be reachable and the platform must be
 * one that is handled. The shared static prihlasen is what AchievementyManager polls before it
 * reports or shows achievements. A successful sign-in stores an autologin flag, which enables
 * automatic sign-in on Android in later sessions.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(SkoreManager))]
public class HerniSluzbyManager : MonoBehaviour
{    
	public static HerniSluzbyManager instance;

	[Space]
	public AutoPrihlaseni autoPrihlaseni;

	[System.Serializable]
	public class AutoPrihlaseni
	{
		[Space]
		[Tooltip("Nejdrive je potreba kliknout na Herni Sluzby tlacitko aby automat fungoval")]
		public PoprveManualne poprveManualne;

		[System.Serializable]
		public class PoprveManualne
		{
			[Space]
			[Tooltip("Daydream ho chce manualne")]
			public bool android;
			public bool IOS;
		}

		[Space]
		public bool aktivni = true;

		[Space]
		[Tooltip("Kde se automaticky prihlasi\n\nPro VR nechci prihlasovat v initech")]
		public string[] scena = new string[] { "Menu" };
	}

	/// <summary>
	/// Copied from the inspector in Awake and otherwise left alone here.
	/// </summary>
	public static bool autoPrihlaseniPredchozi = false;

	string jmenoHrace = string.Empty;
	public string JmenoHrace
	{
		get
		{
			// An empty name, before sign-in, falls back to the localized default player name.
			if (jmenoHrace == string.Empty)
			{
				return GUILokalizaceManager.instance.LokalizaceHrac();
			}
			else
			{
				return jmenoHrace;
			}
		}
		set
		{
			jmenoHrace = value;
		}
	}

	Texture2D avatarHrace;
	public Texture2D AvatarHrace { get { return avatarHrace; } set { avatarHrace = value; } }

	/// <summary>
	/// Static, so it survives scene loads and is read without the instance.
	/// </summary>
	public static bool prihlasen;

	void Awake()
	{
        if (transform.parent == null)
        {
			DontDestroyOnLoad(gameObject);
        }

		instance = this;

        autoPrihlaseniPredchozi = autoPrihlaseni.aktivni;
	}

	void Start()
	{
		if (autoPrihlaseni.aktivni)
		{
			AutomatickePrihlaseni();
		}
	}

	public void AutomatickePrihlaseni()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			// prvniManualniPrihlaseni is set by HerniSluzbyTlacitko.Proved, so with this option no
			// automatic sign-in happens until a button has been pressed.
			if (autoPrihlaseni.poprveManualne.android && PlayerPrefs.GetInt("prvniManualniPrihlaseni") != 1)
			{				
				return;
			}
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
            if (autoPrihlaseni.poprveManualne.IOS && PlayerPrefs.GetInt("prvniManualniPrihlaseni") != 1)
            {
                return;
            }
		}

        string aktivniScena = SceneManager.GetActiveScene().name;        

		bool prihlasovat = false;
        
        // Exact, case-sensitive scene name match; a scene not in the list skips automatic sign-in.
        foreach (string s in autoPrihlaseni.scena)
        {
            if (s == aktivniScena)
            {
				prihlasovat = true;
                break;
            }
        }

		if (!prihlasovat)
		{
            return;
		}

		if (Application.internetReachability != NetworkReachability.NotReachable)
        {            
			switch (Application.platform)
            {
				//Iphone
                case RuntimePlatform.IPhonePlayer:
				case RuntimePlatform.tvOS:
				{
					print("SM Iphone: Automaticke prihlaseni");
					Prihlaseni();
					break;
				}
				//Android
				case RuntimePlatform.Android:
				{
					// Automatic sign-in happens if an earlier sign-in succeeded, or once on the
					// very first attempt. The first-attempt flag is saved before trying, so a
					// failed first try is not repeated automatically.
					if (PlayerPrefs.GetInt("autologinGPlus") == 1)
					{
						print("SM Android: Automaticke prihlaseni");
						Prihlaseni();
					}	
					else if (PlayerPrefs.GetInt("prvniloginGPlus") != 1)
					{
						print("SM Android: Prvni prihlaseni");
						PlayerPrefs.SetInt("prvniloginGPlus", 1);
						Prihlaseni();
					}
					break;
				}
				//Editor
                case RuntimePlatform.WindowsEditor:
				case RuntimePlatform.OSXEditor:
				case RuntimePlatform.LinuxEditor:
				{
					print("SM: Prihlaseni hotovo: Pavel Testovaci");
					// In the editor the flag is set without contacting any service, so waiting
					// coroutines go on at once.
					prihlasen = true;
					break;
				}
            }
        }
        else 
        {
			print("SM: Internet neni dostupny");
        }
	}

	public void Prihlaseni()
	{
		// Activates Google Play Games as the Social implementation before authenticating.
		GooglePlayGames.PlayGamesPlatform.Activate();

		Social.localUser.Authenticate((bool prihlaseniUspesne) =>
		{
			prihlasen = prihlaseniUspesne;

			if (prihlasen)
			{
				PlayerPrefs.SetInt("autologinGPlus", 1);
				jmenoHrace = Social.localUser.userName;

				if (Application.platform == RuntimePlatform.Android)
				{
					// The avatar may arrive after authentication, so a coroutine polls until the
					// image is non-null.
					StartCoroutine(NactiAvatarHrace());
				}

				print("SM: Prihlaseni hotovo: " + jmenoHrace);
			}
			else
			{
				print("SM: Prihlaseni se nezdarilo");
			}
		});
	}

	System.Collections.IEnumerator NactiAvatarHrace()
	{
		yield return new WaitWhile(() => Social.localUser.image == null);
		AvatarHrace = Social.localUser.image;
	}
}
