using UnityEngine;

/// <summary>
/// handles the level change. Used for menu aswell.
/// </summary>
public class LvlChange : MonoBehaviour {
	
	private Score score;
	public string lvl = string.Empty;
	
	/// <summary>
	/// Awake this instance. Initializes the score.
	/// </summary>
	void Awake () {
		score = GameObject.Find("_score").GetComponent<Score>();
	}
	
	//load the level if something enetered the trigger
	void OnTriggerEnter (Collider other)
	{
		// Any collider entering triggers this, and the score is saved before the load replaces the
		// scene.
		score.saveScore();
		Application.LoadLevel(lvl);
	}
	

}
