/*
 * Starts the Heyzap SDK and copies the inspector-set Admob and Leadbolt keys into PlayerPrefs
 * under fixed names. It also initializes Unity Ads with precaching, but only on platforms that
 * support it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class InitializeSDK : MonoBehaviour {
	public string HeyzapID, AdmobInter, AdmobBanner, UnityID, LeadboltApiKey;
	
	void Start () {
		HeyzapAds.start(HeyzapID, HeyzapAds.FLAG_NO_OPTIONS);
		PlayerPrefs.SetString("AdmobInter", AdmobInter);
		PlayerPrefs.SetString("AdmobBanner", AdmobBanner);
		PlayerPrefs.SetString("LeadboltAPIKey", LeadboltApiKey);
		if (Advertisement.isSupported)
		{
			Advertisement.allowPrecache = true;
			// The false argument is Unity Ads' test-mode flag, so live ads are requested.
			Advertisement.Initialize (UnityID, false);
		}
		else
		{
			Debug.Log("Platform not supported for Unity ADs");
		}
	}

	void Update () {
	}
}
