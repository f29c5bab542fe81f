/*
 * Replaces a Text's content with the translation for GUILokalizaceManager.soucasnyJazyk, and keeps
 * the current text when no translation matches; it runs by itself in Start unless autoProved is
 * off.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Translations of one text; the one for GUILokalizaceManager.soucasnyJazyk replaces the default.
/// </summary>
public class GUILokalizaceText : MonoBehaviour
{
	[Tooltip("Provede se samo ve Start")]
	public bool autoProved = true;

	[Space]
	public Preklad[] preklady;

	[System.Serializable]
	public class Preklad
	{
		public SystemLanguage jazyk;
		[Multiline]
		public string text;
	}

	void Start()
	{
		if (autoProved)
		{
			Proved();
		}
	}

	public string VratLokalizaci(string vychozi)
	{
		// The first match wins, so a later translation for the same language is ignored.
		foreach (Preklad p in preklady)
		{
			if (p.jazyk == GUILokalizaceManager.soucasnyJazyk)
			{
				return p.text;
			}
		}

		return vychozi;
	}

	public void Proved()
	{
		Text text = GetComponent<Text>();
		// The text typed on the Text serves as the default.
		text.text = VratLokalizaci(text.text);
	}
}
