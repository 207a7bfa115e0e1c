/*
 * Initializes, loads and shows an AdMob interstitial in Awake, which Unity runs before Start
 * writes its log line.
 */
using UnityEngine;

public class AdLoading : MonoBehaviour {
		
	void Start () {
		Debug.Log("ADMOB_TOWN_ONSTART");
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnGUI()
	{

	}

	void Awake()
	{
		AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
		AdmobAd.Instance().SetTestMode(false);
		AdmobAd.Instance().LoadInterstitialAd();
		AdmobAd.Instance().ShowInterstitialAd();
		Debug.Log("ADMOB");

	}
	

}
