using UnityEngine;

public class backButtonTown : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		#if UNITY_ANDROID||UNITY_IPHONE                  
		if(Input.GetKeyDown(KeyCode.Escape)){
			AdmobAd.Instance().LoadInterstitialAd(false);
			Application.LoadLevel("start");
		}
		#endif
	}
}
