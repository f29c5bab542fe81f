/*
 * Hides or shows a GameObject depending on a platform restriction and a minimum graphics level,
 * switching an optional inverse object the opposite way. Proved runs on Start when autoProved is
 * set, and KvalitaOvladani calls it again after each level change.
 */
using UnityEngine;

public class KvalitaObjekt : MonoBehaviour
{
    [Header("Omezeni")]
    [Tooltip("Kdyz to neni platforma kterou ocekavam, nebude delat nic!")]
    public Omezeni omezeni;

    [Tooltip("Pokud neprojde pres omezeni, schova (invertuje) objekty\n\nPokud uz je na startu schovany, nemusim davat True")]
    public bool omezeniSchovej;

    [Space]
    [Tooltip("Pokud nedosashne tohoto stupne, objekt bude skryt")]
    [Range(0, 5)]
    public int minimalniStupenGrafiky;
    [Tooltip("Bude moci zobrazovat, ne pouze skryvat\n\nMusim v Ovladani aktivovat Nastav\nnebo primo volat Proved")]
    public bool umozniZobrazeni;

    public enum Omezeni { Vypnuto, Mobil, Desktop }

    [Header("Komponenty")]
    [Tooltip("Pokud ho nevyplnim, pouzije se soucasny\nNutne pro zobrazeni")]
    public GameObject objekt;
    [Tooltip("Udela presny opak zobrazeni objektu - Nepovinny")]
    public GameObject objektInvertni;

    [Header("Nastaveni")]
    public bool autoProved = true;

    /// <summary>
    /// A failed platform check hides the object and returns before the level check. A level below
    /// the minimum hides it, and any other level shows it only when umozniZobrazeni is set, so
    /// without that flag a hidden object stays hidden.
    /// </summary>
    public void Proved()
    {
        bool nasledujici = true;

        if (objekt == null) { objekt = gameObject; }

        // Desktop passes on desktop or while KvalitaManager.extreme is true, and Mobil fails on
        // desktop.
        if (omezeni == Omezeni.Desktop && !PlatformyManager.MamDesktop && !KvalitaManager.extreme && nasledujici)
        {
            Schovej();
            return;
        }
        else if (omezeni == Omezeni.Mobil && PlatformyManager.MamDesktop)
        {
            Schovej();
            return;
        }

        // With minimalniStupenGrafiky 3, level 2 hides the object and level 3 shows it if allowed.
        if (KvalitaSystem.instance.StupenGrafiky < minimalniStupenGrafiky)
        {
            Schovej();
        }
        else if (umozniZobrazeni)
        {
            Zobraz();
        }
    }

    void Schovej()
    {
        objekt.SetActive(false);

        if (objektInvertni != null)
        {
            objektInvertni.SetActive(true);
        }
    }
    /// <summary>
    /// Both helpers need objekt to be set, which Proved does before calling them.
    /// </summary>
    void Zobraz()
    {
        objekt.SetActive(true);

        if (objektInvertni != null)
        {
            objektInvertni.SetActive(false);
        }
    }

    void Start()
    {
        if (autoProved)
        {
            Proved();
        }
    }
}
