using UnityEngine;


public class facebookShareScore : MonoBehaviour{
	GUITexture facebookButton;
	Score score;
	// Use this for initialization
	void Awake () {
		facebookButton = GetComponent<GUITexture>();
		score = GameObject.Find("_score").GetComponent<Score>();
	}
	
	void Start () {
		#if UNITY_ANDROID || UNITY_IPHONE
		facebookButton.pixelInset = new Rect(0,0,Screen.width/8,Screen.width/8); 
		#endif
	}
	
	// Update is called once per frame
	void Update () {		
	}
	
	void OnMouseDown(){
		FacebookSNS.Instance().PostMessage("I just scored "+score.getScore()+" Points playing Goat Destruction Simulator for iOS and Android! How crazy can you perform?", "https://play.google.com/store/apps/details?id=com.selreza.goatsimulator");			
	}
}
