using UnityEngine;

/// <summary>
/// Controls the score displayed in the middle of the screen.
/// </summary>
public class HudScore : MonoBehaviour {
	
	Score score;
	
	/// <summary>
	/// Finds the score.
	/// </summary>
	void Start () {
		score = GameObject.Find("_score").GetComponent<Score>();
	}
	
	/// <summary>
	/// Updates the score after score.doUpdate is set.
	/// </summary>
	void Update () {

		// Clearing doUpdate consumes the change, so the text is rebuilt only once per change.
		if(score.doUpdate)
		{
			guiText.text = "Score: "+ score.getScore();
		score.doUpdate = false;
		}
	}
}
