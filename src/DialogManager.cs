using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Persistent singleton showing a message window under its canvas for a while.
/// </summary>
public class DialogManager : MonoBehaviour
{
	public static DialogManager instance = null;

	[Tooltip("Prefab okna, obsahuje Text a DialogOkno")]
	public Transform dialogOkno;

	[Tooltip("Kam se okno instancuje")]
	public Transform canvas;

	void Awake()
	{
		if (transform.parent == null)
		{
			DontDestroyOnLoad(gameObject);
		}

		instance = this;
	}

	/// <summary>
	/// Uses only inspector fields, so it works before Awake (KvalitaSystem calls it from its own Awake).
	/// vyska 0 keeps the prefab's height; pauza stops scaled time while the window is open.
	/// </summary>
	public Transform ZobrazDialog(string text, float cas = 3f, float vyska = 0f, bool pauza = false, Font font = null, bool zavritCancel = true, Transform rodic = null, bool velkaPismena = false)
	{
		Transform okno = Instantiate(dialogOkno);
		okno.SetParent(rodic != null ? rodic : canvas, false);

		if (vyska > 0f)
		{
			RectTransform rt = okno.GetComponent<RectTransform>();
			rt.sizeDelta = new Vector2(rt.sizeDelta.x, vyska);
		}

		Text t = okno.GetComponentInChildren<Text>();
		t.text = velkaPismena ? text.ToUpper() : text;

		if (font != null)
		{
			t.font = font;
		}

		DialogOkno d = okno.GetComponentInChildren<DialogOkno>();
		d.cas = cas;
		d.zavritCancel = zavritCancel;
		d.pauza = pauza;

		if (pauza)
		{
			Time.timeScale = 0f;
		}

		print("DM: Dialog na " + cas + " s: " + text);

		return okno;
	}
}
