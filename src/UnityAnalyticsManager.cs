using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Persistent singleton sending custom Unity Analytics events with one value.
/// </summary>
public class UnityAnalyticsManager : MonoBehaviour
{
	public static UnityAnalyticsManager instance = null;

	void Awake()
	{
		if (transform.parent == null)
		{
			DontDestroyOnLoad(gameObject);
		}

		instance = this;
	}

	public void Udalost(string udalost, string parametr, object hodnota)
	{
		print("UAM: " + udalost + " | " + parametr + " | " + hodnota);
		Analytics.CustomEvent(udalost, new Dictionary<string, object> { { parametr, hodnota } });
	}
}
