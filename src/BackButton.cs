/*
 * Loads an interstitial ad and logs in at startup; Escape, the Android back key, quits.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

	void Start () {
		AdmobAd.Instance().LoadInterstitialAd (false);
		GoogleGPGS.Instance ().Login ();
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
