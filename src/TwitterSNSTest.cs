/*
 * Draws a grid of buttons that call TwitterSNS.Instance() to post text, a link, a screenshot or a
 * downloaded image, to follow a user, and to log in or out. The Escape key quits the application.
 */
using UnityEngine;
using System.Collections;

public class TwitterSNSTest : MonoBehaviour {

	private float _buttonWidth;
	private float _buttonHeight = 60.0f;

	void Start () {
		// The width fits three buttons and four 10-pixel gaps into the shorter screen side. For
		// example, on 800x480 the width is (480-40)/3, about 146.7.
		_buttonWidth = (Mathf.Min(Screen.height, Screen.width) - 40.0f) / 3.0f;
	}

	void OnGUI() {
		
		if (GUI.Button(new Rect(10, 10, _buttonWidth, _buttonHeight), "Post Message\n(Without Link)")) {
			// Appending Random.value makes each posted text differ from the last.
			TwitterSNS.Instance().PostMessage("This is a test message. (TEST MSGID: " + Random.value + ")");
		}	
		
		if (GUI.Button(new Rect(20 + _buttonWidth, 10, _buttonWidth, _buttonHeight), "Post Message\n(With Link)")) {
			TwitterSNS.Instance().PostMessage("Cool unity3d plugins here. (TEST MSGID: " + Random.value + ")", "http://www.neatplug.com");
		}		
		
		if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 10, _buttonWidth, _buttonHeight), "Post ScreenShot")) {
			TwitterSNS.Instance().PostScreenShot("ScreenShot Description");
		}			
		
		// Load Image and Post it
		if (GUI.Button(new Rect(10, 80, _buttonWidth, _buttonHeight), "Post Image")) {
			StartCoroutine(LoadImageFromWeb("http://www.neatplug.com/img/neatplug-app-icon.png"));
		}		
		
		if (GUI.Button(new Rect(20 + _buttonWidth, 80, _buttonWidth, _buttonHeight), "Follow User")) {
			TwitterSNS.Instance().FollowUser("neatplug");
		}		

		if (GUI.Button(new Rect(30 + 2 * _buttonWidth, 80, _buttonWidth, _buttonHeight), "Login")) {
			TwitterSNS.Instance().Login();
		}			
		
		if (GUI.Button(new Rect(10, 150, _buttonWidth, _buttonHeight), "Logout")) {
			TwitterSNS.Instance().Logout();
		}
	}
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {	// For android to close App when back-button keydown.
			Application.Quit();
		}
	}

	/// <summary>
	/// The coroutine yields until the download finishes, then passes the raw bytes of the response
	/// to PostImage.
	/// </summary>
	IEnumerator LoadImageFromWeb(string url) {
		WWW www = new WWW(url);
		yield return www;
		byte[] imgBytes = www.bytes;
		TwitterSNS.Instance().PostImage(imgBytes, "Image description");
	}	
}
