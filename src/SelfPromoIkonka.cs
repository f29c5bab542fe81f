using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One game in the self-promo list; its button opens the game's store link.
/// </summary>
public class SelfPromoIkonka : MonoBehaviour {

    public RawImage ikonka;
    public Text text;
    public GameObject ikonkaVR;
    public string webAdresa;

    public void Proved() {
        print("SelfPromoIkonka: Oteviram " + webAdresa);
        Application.OpenURL(webAdresa);
    }
}
