using UnityEngine;

/// <summary>
/// Keeps the running score on the "_score" object; the high score is stored in PlayerPrefs so that
/// it outlives a level load.
/// </summary>
public class Score : MonoBehaviour {
	
	/// <summary>
	/// Collision sounds stay silent until this is set.
	/// </summary>
	public bool firstContact = false;
	/// <summary>
	/// Set on every change; HudScore clears it once it has shown the new score.
	/// </summary>
	public bool doUpdate = false;
	private int score = 0;
	
	public int getScore() {
		return score;
	}
	
	public void addScore(int points) {
		score += points;
		doUpdate = true;
	}
	
	public int getHighScore() {
		return PlayerPrefs.GetInt("highscore");
	}
	
	/// <summary>
	/// Raises the stored high score only when the running score beats it.
	/// </summary>
	public void saveScore() {
		if(score > getHighScore()) {
			PlayerPrefs.SetInt("highscore", score);
		}
	}
}
