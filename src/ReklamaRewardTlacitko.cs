/*
 * Button handler that either grants a reward at once or asks ReklamaRewardManager for a rewarded
 * ad. It grants at once when rewards are deactivated or no reward service is set, and on desktop
 * when desktopDostaneReward is set. It also grants at once in VR on Android or iOS when the
 * matching flag is set, and hides schovejDostaneReward.
 */
using UnityEngine;

public class ReklamaRewardTlacitko : MonoBehaviour {
	[Header("Nastaveni")]
	[Tooltip("Text ktery se schova, kdyz reward hned dostanu\nDeaktivaci (inapp) nebo nastavena platforma\nNepovinne")]
	public GameObject schovejDostaneReward;

	[Header("Automaticke dostani")]
	public bool desktopDostaneReward = true;

	[Header("VR")]
	[Tooltip("VR automaticky dostava odmenu")]
	public bool VRDostaneRewardAndroid = true;
	public bool VRDostaneRewardIOS = true;

	public void Proved() {
		// Does nothing until a ReklamaRewardManager has woken.
		if(ReklamaRewardManager.instance == null)
        {
			return;
		}

        if (ReklamaRewardManager.instance.Deaktivace || !ReklamaRewardManager.instance.MamNastavenouReklamu()) {
			NastavProvadeniHned ();
			print ("RReward: Bud je deaktivovana nebo neni nastavena");
		} 
		else if (desktopDostaneReward && PlatformyManager.MamDesktop)
		{
			NastavProvadeniHned ();
		}
		else if (PlatformyManager.MamVR && ((VRDostaneRewardAndroid && Application.platform == RuntimePlatform.Android) || (VRDostaneRewardIOS && Application.platform == RuntimePlatform.IPhonePlayer)))
		{
			NastavProvadeniHned ();
		}
		else 
        {
			ReklamaRewardManager.instance.ZobrazRewardReklamu();
		}
	}

    void NastavProvadeniHned()
    {
		ReklamaRewardManager.instance.ProvedReward ();
		if(schovejDostaneReward != null) //pokud je deaktivovana nebo platforma
        {
			schovejDostaneReward.SetActive (false);
		}
	}
}
