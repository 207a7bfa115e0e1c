/*
 * Writes a log line for each ad event raised by AdmobAdAgent while debug is true. When an
 * interstitial fails to load or is dismissed in the scene with build index 3, it also submits the
 * stored high score to a GoogleGPGS leaderboard. Awake registers this object with the agent,
 * initialises AdmobAd and caches the Score component. OnEnable then attaches the handlers to the
 * agent's static events, and OnDisable detaches the same twelve.
 */
using UnityEngine;

public class AdmobAdListener : MonoBehaviour {
	private Score score;
	public bool debug = true;
	
	// Retains the GameAdListener object while loading Scene
	// If there are two GameAdListener objects in Scenes, remove one of them.
	// (Only one AdListener Object can exist but it doesn't matter whether in Banner scene or Interstitial scene..)
	static bool _instanceFound = false;
	void Awake() {
		// The flag is passed by reference so the agent can both read and change it. Because it is
		// static, one value is shared by every instance of this class across scene loads.
		AdmobAdAgent.RetainGameObject( ref _instanceFound, gameObject, null );
		
		AdmobAd.Instance();	
		// GameObject.Find returns null unless an active object named "_score" exists when Awake
		// runs, and GetComponent would then throw. The scene must therefore hold that object
		// before this listener wakes.
		score = GameObject.Find("_score").GetComponent<Score>();
	}
	
	void OnEnable() {
		// Attaching here and detaching in OnDisable keeps the static events from calling a
		// disabled or destroyed listener. Each += below needs a matching -= in OnDisable.
		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen += OnPresentScreen;
        AdmobAdAgent.OnDismissScreen += OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;
        AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnAdShown += OnAdShown;
        AdmobAdAgent.OnAdHidden += OnAdHidden;
    }
	
    void OnDisable() {
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
        AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;
        AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnAdShown -= OnAdShown;
        AdmobAdAgent.OnAdHidden -= OnAdHidden;
    }

    /// <summary>
    /// Each handler logs only while debug is true, which is its default. The log line starts with
    /// the runtime type name.
    /// </summary>
    void OnReceiveAd() {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnReceiveAd() Fired.");			
		}
    }

    void OnFailedToReceiveAd(string err) {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err);
		}
    }

    void OnPresentScreen() {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnPresentScreen() Fired.");
		}
    }

    void OnDismissScreen() {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnDismissScreen() Fired.");
		}
    }

    void OnLeaveApplication() {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnLeaveApplication() Fired.");
        }
	}

    void OnReceiveAdInterstitial() {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");
		}
    }

    void OnFailedToReceiveAdInterstitial(string err) {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);
		}
		// loadedLevel is the build index of the current scene. In scene 3, a failed interstitial
		// load still submits getHighScore() from the cached Score.
		if(Application.loadedLevel.Equals(3)){
		GoogleGPGS.Instance().SubmitScore("YOUR_LEADERBOARD_ID", score.getHighScore());}

    }

    void OnPresentScreenInterstitial() {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");
		}
    }

    void OnDismissScreenInterstitial() {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");
		}
		// This repeats the submission from the failure handler, so scene 3 submits the high score
		// whether the interstitial loaded or not.
		if(Application.loadedLevel.Equals(3)){
		GoogleGPGS.Instance().SubmitScore("YOUR_LEADERBOARD_ID", score.getHighScore());}
    }	

    void OnLeaveApplicationInterstitial() {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");
		}
    }

    void OnAdShown() {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnAdShown() Fired.");
		}
    }

    void OnAdHidden() {
		if( debug ) {
        	Debug.Log(GetType().ToString() + " - OnAdHidden() Fired.");
		}
    }
}
