using UnityEngine;

/// <summary>
/// Displays the highscore.
/// </summary>
public class HighScore : MonoBehaviour {
	
	private Score score;
	private FacebookSNSListener fbl;
	
	/// <summary>
	/// Start this instance. Sets the font size.
	/// </summary>
	void Start () {
		// The font scales with screen width; 720 px wide gives size 60.
		guiText.fontSize = Screen.width / 12;
	}
	
	/// <summary>
	/// Updates every frame.
	/// </summary>
	void Update () {	
	}
	
	void OnMouseDown(){
		// Must match the ID used when scores are submitted.
		GoogleGPGS.Instance().ShowLeaderboard("YOUR_LEADERBOARD_ID");	
	}
}
