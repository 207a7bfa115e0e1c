/*
 * Checks that Score keeps its high score across a level load, that HudScore refreshes its text
 * only after a change, and that LvlChange saves the score before loading its level.
 */
using UnityEngine;
using Xunit;

public class ScoreTests : SceneTest
{
	[Fact]
	public void HighScoreIsRaisedOnlyWhenBeatenAndOutlivesALevelLoad()
	{
		score.addScore(5);
		Assert.True(score.doUpdate);
		score.saveScore();
		Application.LoadLevel("town");
		var next = Make<Score>("_score");
		next.addScore(3);
		next.saveScore();
		// A score of 3 does not beat the saved 5, but adding 4 brings the running score to 7,
		// which does.
		Assert.Equal(5, next.getHighScore());
		next.addScore(4);
		next.saveScore();
		Assert.Equal(7, next.getHighScore());
	}

	[Fact]
	public void HudShowsTheScoreOnceItChanges()
	{
		var text = Make<GUIText>("hud");
		text.text = "Score: 0";
		text.gameObject.AddComponent<HudScore>();
		Engine.Frame();
		Assert.Equal("Score: 0", text.text);
		score.addScore(7);
		Engine.Frame();
		Assert.Equal("Score: 7", text.text);
		// Once the HUD has shown the change, the doUpdate flag is cleared.
		Assert.False(score.doUpdate);
	}

	[Fact]
	public void LvlChangeSavesTheScoreAndLoadsItsLevel()
	{
		var trigger = Make<LvlChange>("exit");
		trigger.lvl = "start";
		score.addScore(9);
		trigger.gameObject.SendMessage("OnTriggerEnter", Make<CharacterController>("goat"));
		Assert.Equal(9, score.getHighScore());
		Assert.Equal("start", Application.loadedLevelName);
		// The trigger object no longer exists after its level is loaded.
		Assert.Null(GameObject.Find("exit"));
	}
}
