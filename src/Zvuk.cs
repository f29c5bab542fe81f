/*
 * Plays a random clip from a list on one AudioSource, either on request or on its own in Awake or
 * Start. Proved applies an optional real-time delay, then either plays a one-shot at a random
 * volume or replaces the source's clip and plays it.
 */
using UnityEngine;

public class Zvuk : MonoBehaviour 
{
	[Space]
	public AudioClip[] zvuk;

	[Header("Nastaveni")]
	public AutoProvadeni autoProvadeni;

	public enum AutoProvadeni
	{
		Vypnuto,
		Awake,
		Start
	}

	public TypZvuku typZvuku;

	public enum TypZvuku
	{
		PlayOneShot,
		Normalni
	}

	[Tooltip("Za jak dlouho se ma prehrat")]
	[Range(0f, 4f)]
	public float zpozdeni;

	[Header("Komponenty")]
	public AudioSource audioSource;    

	[Header("Play One Shot")]
	public Vector2 hlasitostOneShot = Vector2.one;

	public void Proved()
	{
        if (zpozdeni > 0)
        {
			StartCoroutine(PrehrejZvukCekej());
        }
        else
        {
			PrehrejZvuk();
        }
	}

    System.Collections.IEnumerator PrehrejZvukCekej()
	{
		// Real time, so the delay still runs while timeScale is zero.
		yield return new WaitForSecondsRealtime(zpozdeni);
		PrehrejZvuk();
	}

    public void ProvedStop()
	{
		audioSource.Stop();
		audioSource.clip = null;
	}

    void PrehrejZvuk()
	{
        // The integer Random.Range excludes the upper bound, so every clip can be picked; the list
        // needs at least one clip.
        AudioClip klip = zvuk[Random.Range(0, zvuk.Length)];

        if (typZvuku == TypZvuku.PlayOneShot)
        {
			audioSource.PlayOneShot(klip, Random.Range(hlasitostOneShot.x, hlasitostOneShot.y));
        }
        else
        {
			// Normal mode replaces the source's current clip, stopping what it was playing.
			audioSource.clip = klip;
            audioSource.Play();
        }
	}

	void Awake()
	{
		if (autoProvadeni == AutoProvadeni.Awake)
		{
			Proved();
		}
	}

	void Start()
	{
		if (autoProvadeni == AutoProvadeni.Start)
		{
			Proved();
		}
	}
}
