/*
 * Handles quitting the game, optionally through a closing ad. The Cancel button toggles a
 * confirmation dialog, while buttons in vypnutiOkamzite quit directly through ProvedVypnuti. When
 * ReklamaManager wants an ad on exit, Vypinani sets MamVypinaciReklamu and caches the ad. Vypnuti
 * then disables every camera it finds and shows the ad instead of quitting, and a VypnutiManager
 * that starts while the flag is still set quits at once. ZrusVypnuti clears the flag and returns
 * to the first panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class VypnutiManager : MonoBehaviour
{
    public Font font;
    [Header ("Komponenty")]
    public GameObject dialog;
    public GameObject buttonZrusit;
    public Selectable[] buttonky;
    /// <summary>
    /// NastavFonty expects at least three entries: the confirmation text first, then two button
    /// labels.
    /// </summary>
    public Text[] texty;

    [Header("Vypnuti")]
    [Tooltip("Pro tlacitko v menu\n\n- Schovam WebGL\n- Schovam mobilni VR (neni Standalone, DD - chce to review team)\n\n- Automaticky prida metodu vypnuti (kdyz tam neco neni)")]
    public Button[] vypnutiOkamzite;

    private Coroutine testESCCoroutine;


    [Header("Fonty")]
    [Range(20f, 100f)]
    public int velikostFontConfirm = 50;
    [Range(20f, 100f)]
    public int velikostFontTlacitka = 40;
    public Color fontBarva = Color.white;

    
    

    public void ProvedVypnuti ()
    {
        Vypinani(false);       
    }

    public void ZrusVypnuti()
    {
        // Clears the flag that Vypinani set, so a later Start does not quit the game.
        if (ReklamaManager.instance != null && ReklamaManager.instance.reklamaPriVypnuti)
        {
            ReklamaManager.instance.MamVypinaciReklamu = false;
        }
        FindObjectOfType<PanelManager>().ZobrazPanel(FindObjectOfType<PanelManager>().prvniPanel);
        dialog.SetActive(false);
    }

    public void Vypnuti()
    {
        bool mamReklamu = false;
        if (ReklamaManager.instance != null)
        {
            // TV platforms use their own ad list; an empty list for the current platform means
            // quitting without an ad.
            if (PlatformyManager.MamTV)
            {
                mamReklamu = ReklamaManager.instance.reklamaTV.Length > 0 ? true : false;
            }
            else
            {
                mamReklamu = ReklamaManager.instance.reklama.Length > 0 ? true : false;
            }
        }


        if (ReklamaManager.instance != null && ReklamaManager.instance.reklamaPriVypnuti && mamReklamu)
        {
            Camera[] allCameras = FindObjectsOfType<Camera>();
            foreach (Camera cam in allCameras)
            {
                cam.enabled = false;
            }
            ReklamaManager.instance.ZobrazReklamu();
        }
        else
        {
            print("Vypinam hru");
            Quit();
        }      
    }

    void Awake()
    {
        if (vypnutiOkamzite != null && vypnutiOkamzite.Length > 0)
        {
            foreach (Button but in vypnutiOkamzite)
            {
                // Only buttons with no listeners set in the Inspector get ProvedVypnuti; listeners
                // added from code are not counted.
                if (but.onClick.GetPersistentEventCount () == 0)
                {
                    but.onClick.AddListener(ProvedVypnuti);
                }
            }
        }
    }
	void Start ()
    {
        if (ReklamaManager.instance != null && ReklamaManager.instance.MamVypinaciReklamu)
        {
            print("Vypinam hru po reklame (loaded)");
            Quit();
        }
        dialog.SetActive (false);
        NastavFonty ();
        //edge ma selection problem
        if (!KonfigurujJoystickyNastaveni.instance.MamTlacitkoveOvladani() && !PlatformyManager.MamVR)
        {
            VypniHighlight();
        }
	}


    void OnEnable()
    {
        // Each enable restarts the coroutine, including its initial frame wait.
        testESCCoroutine = StartCoroutine(TestESC());
    }

    void OnDisable()
    {
        if (testESCCoroutine != null)
        {
            StopCoroutine(testESCCoroutine);
        }
    }

    IEnumerator TestESC()
    {
        //minimalne dva frames, protoze na misto quitting se Input.GetKeyUp (KeyCode.Escape) nedetekuje rovnou
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        while (true)
        {
            // Pressing Cancel opens the dialog, or closes it when it is already shown.
            if (Input.GetButtonDown("Cancel"))
            {
                Vypinani(true);
            }
            yield return null;
        }
    }

    void Vypinani(bool zobrazDialog)
    {
        // The flag and the ad caching happen before either branch, so merely opening the dialog
        // marks the quit as pending until ZrusVypnuti clears it.
        if (ReklamaManager.instance != null && ReklamaManager.instance.reklamaPriVypnuti)
        {
            ReklamaManager.instance.MamVypinaciReklamu = true;
            ReklamaManager.instance.CachujReklamu();
        }       
        if (zobrazDialog)
        {
            if (dialog.activeSelf)
            {
                ZrusVypnuti();
            }
            else
            {
                dialog.SetActive(true);
                // Selects the cancel button so joystick or keyboard navigation starts on it.
                EventSystem.current.SetSelectedGameObject(buttonZrusit);
            }
        }
        else
        {
            Vypnuti();
        }
       
    }

    void VypniHighlight()
    {
        foreach (Selectable buttonka in buttonky)
        {
            SpriteState vS = buttonka.spriteState;
            vS.highlightedSprite = null;
            buttonka.spriteState = vS;

            ColorBlock barvy = buttonka.colors;
            // Matching normalColor makes a highlighted control look the same as an idle one.
            barvy.highlightedColor = barvy.normalColor;
            buttonka.colors = barvy;
        }
    }

    public void NastavFonty ()
    {
        texty[0].font = font;
        texty[1].font = font;
        texty[2].font = font;
        texty[0].color = fontBarva;
        texty[1].color = fontBarva;
        texty[2].color = fontBarva;
        texty[0].fontSize = velikostFontConfirm;
        texty[1].fontSize = velikostFontTlacitka;
        texty[2].fontSize = velikostFontTlacitka;
    }

    void Quit ()
    {
        Application.Quit ();
    }
   
}
