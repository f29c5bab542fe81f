using UnityEngine;

/// <summary>
/// Persistent music player: plays its clips in order, from the first one at start.
/// </summary>
public class HudbaManager : MonoBehaviour
{
	public static HudbaManager instance = null;

	[Space]
	public AudioClip[] hudba;
	public AudioSource audioSource;

	int soucasnaHudba = -1;

	void Awake()
	{
		if (transform.parent == null)
		{
			DontDestroyOnLoad(gameObject);
		}

		instance = this;
	}

	void Start()
	{
		SpustHudbuNovou();
	}

	public void ZastavHudbu()
	{
		print("HM: Zastavuji hudbu");
		audioSource.Stop();
	}

	public void SpustHudbuNovou()
	{
		if (hudba.Length == 0)
		{
			return;
		}

		soucasnaHudba = (soucasnaHudba + 1) % hudba.Length;
		audioSource.clip = hudba[soucasnaHudba];
		audioSource.Play();
		print("HM: Hraje " + audioSource.clip.name);
	}
}
