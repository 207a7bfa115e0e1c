using UnityEngine;


public class facebookShareScore : MonoBehaviour{
	GUITexture facebookButton;
	Score score;
	// Use this for initialization
	void Awake () {
		facebookButton = this.gameObject.GetComponent ("GUITexture") as GUITexture;
		score = GameObject.Find("_score").GetComponent<Score>();
	}
	
	void Start () {
		#if UNITY_ANDROID || UNITY_IPHONE
		int screenResolution = Screen.width;
		facebookButton.pixelInset = new Rect(0,0,(screenResolution/8),(screenResolution/8)); 
		#endif
	}
	
	// Update is called once per frame
	void Update () {		
	}
	
	void OnMouseDown(){
		FacebookSNS.Instance().PostMessage("I just scored "+score.getScore().ToString()+" Points playing Goat Destruction Simulator for iOS and Android! How crazy can you perform?", "https://play.google.com/store/apps/details?id=com.selreza.goatsimulator");			
	}
}
