/*
 * Fills a language dropdown from GUILokalizaceManager's systemovyJazyk list, merges all Chinese
 * variants into one Chinese option, and preselects the current language. Choosing an option saves
 * its array index to PlayerPrefs under JazykNastaven and switches the current language. It then
 * shows a restart message and reloads the active scene two seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GUIJazykVyber : MonoBehaviour
{
    [Space]
    public bool toUpper;

    [Space]
    public Dropdown dropdown;

    /// <summary>
    /// Stays false until Start has built and preselected the options, so ProvedZmenu ignores any
    /// change made during setup.
    /// </summary>
    private bool muzuZmenit = false;
    /// <summary>
    /// True while a reload is pending, so OnDisable can still finish the restart if the object goes
    /// away during the wait.
    /// </summary>
    private bool restart = false;
    /// <summary>
    /// The systemovyJazyk index of each dropdown option (the Chinese variants share one option).
    /// </summary>
    private List<int> indexJazyka = new List<int>();

    public void ProvedZmenu()
    {
        if (muzuZmenit)
        {
            PlayerPrefs.SetInt("JazykNastaven", indexJazyka[dropdown.value]);
            GUILokalizaceManager.soucasnyJazyk = GUILokalizaceManager.instance.systemovyJazyk[indexJazyka[dropdown.value]];
            DialogManager.instance.ZobrazDialog(GUILokalizaceManager.instance.LokalizaceRestart());
            StartCoroutine(Restart());
        }
    }

    IEnumerator Restart()
    {
        restart = true;
        yield return new WaitForSeconds (2f);
        restart = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void OnDisable()
    {
        if (restart)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    void Start ()
    {
        bool cinstinaPridana = false;

        foreach (SystemLanguage jazyk in GUILokalizaceManager.instance.systemovyJazyk)
        {
            Dropdown.OptionData moznost = null;

        
            if (jazyk == SystemLanguage.ChineseSimplified || jazyk == SystemLanguage.ChineseTraditional || jazyk == SystemLanguage.Chinese)
            {
                if (cinstinaPridana)
                {
                    continue;
                }



                if (toUpper)
                {
                    moznost = new Dropdown.OptionData ("CHINESE");
                }
                else
                {
                    moznost = new Dropdown.OptionData("Chinese");
                }
                cinstinaPridana = true;

            }
            else if (toUpper)
            {
                moznost = new Dropdown.OptionData(jazyk.ToString().ToUpper());
            }
            else
            {
                moznost = new Dropdown.OptionData(jazyk.ToString());
            }
            dropdown.options.Add(moznost);
            // Maps the option to the array position of its language; for Chinese this is the first
            // Chinese variant found. Example: [English, ChineseSimplified, ChineseTraditional,
            // Czech] gives options English, Chinese, Czech and indexJazyka [0, 1, 3].
            indexJazyka.Add(System.Array.IndexOf(GUILokalizaceManager.instance.systemovyJazyk, jazyk));
        }

        // When several options match, the last one wins.
        for (int i = 0; i < indexJazyka.Count; i++)
        {
            SystemLanguage jazyk = GUILokalizaceManager.instance.systemovyJazyk[indexJazyka[i]];
            // Any Chinese variant selects the one Chinese option.
            if (GUILokalizaceManager.soucasnyJazyk == jazyk || (GUILokalizaceManager.instance.CinskyJazyk && (jazyk == SystemLanguage.ChineseSimplified || jazyk == SystemLanguage.ChineseTraditional || jazyk == SystemLanguage.Chinese)))
            {
                dropdown.value = i;
            }
        }
        dropdown.RefreshShownValue ();
        muzuZmenit = true;
    }

    /// <summary>
    /// Editor reset hook that takes the Dropdown on the same object.
    /// </summary>
    void Reset ()
    {
        dropdown = GetComponent<Dropdown>();
    }
}
