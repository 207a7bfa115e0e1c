/*
 * Start paints the main camera's background with backgroundColor. While loadingScreenEnabled is
 * true, each OnGUI pass draws the message in textColor near the screen centre.
 */
using UnityEngine;

/// <summary>
/// Loading screen.
/// </summary>
public class LoadingScreen : MonoBehaviour {
	
	public bool loadingScreenEnabled = false;
	public Color backgroundColor = Color.black;	
	public Color textColor = Color.blue;		
	public string message="Loading...";
	
	// Use this for initialization
	void Start () {
		Camera.main.backgroundColor=backgroundColor;
	}

	//updates the screen
	void OnGUI(){
		
	
		if(loadingScreenEnabled){
			
			// The previous content colour is restored afterwards so that later GUI drawing keeps
			// its own colour.
			Color oldc=GUI.contentColor;
			GUI.contentColor=textColor;		
			GUI.skin.label.fontSize=20;
			float w=100;
			float h=30;
			
			float x=Screen.width/2-w/2;
			float y=Screen.height/2-h;
			
			Rect r=new Rect(x,y,w,h);
			GUI.Label(r,message);
			
			GUI.contentColor=oldc;		
		}
	}	
	
}
