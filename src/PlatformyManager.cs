/*
 * Detects at Init whether the game runs on a TV device, tvOS or Android in television mode, or on
 * a device whose model name contains SHIELD, and stores the results in static flags. MamTV and
 * MamShield return false until Init has run. Init also keeps the object across scene loads, and
 * after each later load one platform analytics event is sent for scenes chosen by an exclusion or
 * inclusion list. TestPlatformy compares a web platform value with the one set in the inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity adds a SystemManager when this component is added, if one is missing.
/// </summary>
[RequireComponent(typeof(SystemManager))]
public class PlatformyManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the most recently awakened instance.
    /// </summary>
    public static PlatformyManager instance;

    [Space]
    public DebugNastaveni debug;

    [Space]
    public WebPlatforma webPlatforma;

    [Header("tvOS")]
	[Tooltip("Menu tlacitko jde do Launcheru" + "\nNepouzije se vraceni do menu")]
	public bool menuTlacitkoDoLauncheru;
	[Tooltip("Pro tvOS musim schovat hlavni panel (tam kde je GameCenter), hledam podle jmena")]
	public string[] zahrnuteSceny = new string[] { "Menu" };

    [Space]
    public InputManagery inputManagery;

    [Header("Analytics (Statistika platformy)")]
    [Tooltip("\nAnalytika pocitaji na jakych platformach hrajou" + "\n" + "\nVyloucene - Nebude se tam pocitat" + "\nZahrnute - Bude se pocitat pouze tam")]
    public TypVylouceni typVylouceni;
    public enum TypVylouceni
    {
        Vyloucene,
        Zahrnute
    }
    /// <summary>
    /// With Vyloucene the listed scenes send no event. With Zahrnute only the listed scenes send
    /// one.
    /// </summary>
    public string[] sceny = new string[] { "Level" };

    // Priority
    bool poslanoJednou = false;
    
	// Shield
	public static bool _shield = false;

	// TV
	public static bool _tv = false;

    /*################################### Testy ######################################*/

    public bool TestPlatformy(WebPlatforma p)
    {
        /* Kontrola */

        bool kontrola = p == webPlatforma;

        /* Vystup */

        return kontrola;
    }

	/// <summary>
	/// Returns false; the local value is never changed.
	/// </summary>
	public static bool MamVR
	{
		get
		{
			bool MetodaVR = false;

			return MetodaVR;
		}
	}

	public static bool MamTV
	{
		get
		{
			return _tv;
		}
	}

	public static bool MamShield
	{
		get
		{
			return _shield;
		}
	}

	public static bool MamDesktop
	{
		get
		{
			return false;
		}
	}

    /*################################### Init ######################################*/

    public void Init()
    {
        // Keeps this object through scene changes so that OnLevelWasLoaded fires on later loads.
        DontDestroyOnLoad(gameObject);

		// A case-sensitive substring match on the device model string.
		_shield = SystemInfo.deviceModel.Contains("SHIELD");

		// The Java calls of the Android check run on Android only.
		if (Application.platform == RuntimePlatform.tvOS || (Application.platform == RuntimePlatform.Android && TestAndroidTV()))
		{
			_tv = true;

			print("TV aktivovan, gamepad je vynuceny");
		}

        /* Debug */

        print("\n[Device Model] " + SystemInfo.deviceModel + "\n[Device Name] " + SystemInfo.deviceName + "\n[Device Type] " + SystemInfo.deviceType);
	}

    /*################################### Awake ######################################*/

    void Awake()
    {
        instance = this;
    }

    /*################################### Level nebo Leveru ######################################*/
    
    void OnLevelWasLoaded()
    {
        // Unity calls this after a scene has loaded.
        StatistikaPlatformy();
    }

    /*################################### Statistika ######################################*/

    void StatistikaPlatformy()
    {
        // Example with Vyloucene and {"Level"}: loading Menu sends the event, and loading Level
        // returns early. With Zahrnute the outcome is reversed.
        string aktualni = SceneManager.GetActiveScene().name;

        /* Provedni */

        bool vypocitej = false;

        if (typVylouceni == TypVylouceni.Vyloucene)
        {
            for (int i = 0, j = sceny.Length; i < j; i++) {
                string scena = sceny[i];

                if (aktualni == scena)
                {
                    return;
                }
            }

            vypocitej = true;
        }
        else if (typVylouceni == TypVylouceni.Zahrnute)
        {
            for (int i = 0, j = sceny.Length; i < j; i++) {
                string scena = sceny[i];

                if (aktualni == scena)
                {
                    vypocitej = true;
                }
            }
        }

        if (vypocitej)
        {
            string platformStatistic = string.Empty;

            // TV takes priority over WebGL; every other case reports Normal.
            if (MamTV)
            {
                platformStatistic = "TV";
            }
            else if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                platformStatistic = "WebGL";
            }
            else
            {
                platformStatistic = "Normal";
            }

            // UnityAnalyticsManager.instance must exist by the time an eligible scene loads.
            UnityAnalyticsManager.instance.Udalost("Platforma", "Typ", platformStatistic);
        }
    }

    /*################################### Ostatni ######################################*/

    public enum WebPlatforma {
        Vypnuto,
        IDNet,
        Kongregate,
        SuperHry,
        GameArter
    }

    /*################################### Pomocne funkce ######################################*/

    private bool TestAndroidTV()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass context = new AndroidJavaClass("android.content.Context");
        AndroidJavaObject UI_MODE_SERVICE = context.GetStatic<AndroidJavaObject>("UI_MODE_SERVICE");
        AndroidJavaObject uiModeManager = currentActivity.Call<AndroidJavaObject>("getSystemService", UI_MODE_SERVICE);

        int currentModeType = uiModeManager.Call<int>("getCurrentModeType");

        AndroidJavaClass configuration = new AndroidJavaClass("android.content.res.Configuration");
        int UI_MODE_TYPE_TELEVISION = configuration.GetStatic<int>("UI_MODE_TYPE_TELEVISION");

        if (UI_MODE_TYPE_TELEVISION == currentModeType)
        {
            return true;
        }

        return false;
    }

    /*################################### Tridy ######################################*/

    [System.Serializable]
    public class DebugNastaveni
    {
        [Space]
        public bool vynutTV;
        public bool vynutShield;
    }

    [System.Serializable]
    public class InputManagery
    {
        [Space]
		[Tooltip("Nesmi byt vnoreny")]
        public Object adresarInputu;

        [Space]
        public Object normalni;
        public Object desktop;
        public Object oculus;
        public Object appleTV;
    }
}
