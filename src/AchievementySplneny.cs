/*
 * Tests one value against a set of thresholds and reports the matching achievements to
 * AchievementyManager. After a delay set in the inspector it runs once through the list:
 * VetsiRovno passes when hodnota is at least the threshold and MensiRovno when it is at most the
 * threshold. Calls for names that are already completed do nothing, because the manager ignores
 * them.
 */
using System.Collections;
using UnityEngine;

public class AchievementySplneny : MonoBehaviour 
{
	[Header("Nastaveni")]
	public float hodnota;

	[Space]
	public Achievement[] achievementy;
	[System.Serializable]
	public class Achievement
	{
		public string nazev;

		public TestHodnoty testHodnoty;
		public float testovanaHodnota;
	}

	[Range(0f, 4f)]
	public float jakCastoTestovat = 2f;

	void Start()
	{
		StartCoroutine(TestSplneni());
	}

	IEnumerator TestSplneni()
	{
        // Scaled time, so pausing timeScale also delays the test; there is no loop, so the list is
        // checked once per Start.
        yield return new WaitForSeconds(jakCastoTestovat);

		for (int i = 0, pocet = achievementy.Length; i < pocet; i++)
        {
            if (achievementy[i].testHodnoty == TestHodnoty.VetsiRovno)
            {
                if (hodnota >= achievementy[i].testovanaHodnota)
                {
                    AchievementyManager.instance.AchievementSplnen(achievementy[i].nazev);
                }
            }
            else if (achievementy[i].testHodnoty == TestHodnoty.MensiRovno)
            {
                if (hodnota <= achievementy[i].testovanaHodnota)
                {
                    AchievementyManager.instance.AchievementSplnen(achievementy[i].nazev);
                }
            }
        }
	}

	public enum TestHodnoty
	{
		VetsiRovno,
		MensiRovno
	}
}
