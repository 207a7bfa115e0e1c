using UnityEngine;

public class backbuttonMain : MonoBehaviour {

	void Start () {
		#if UNITY_ANDROID
		AdmobAd.Instance().LoadInterstitialAd(false);
		#elif UNITY_IPHONE
		AdmobAd.Instance().LoadInterstitialAd(false);
		#endif
	}
	
	void Update () {
		#if UNITY_ANDROID
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("start");
		}
		#elif UNITY_IPHONE		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Application.LoadLevel("start");
		}
		#endif
	}
}
