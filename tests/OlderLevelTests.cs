/*
 * Plays the older level, scene 1, and checks its score and health display, game over with the
 * saved best score, the pause menu and the level-clear screen. Its menu choices are taps at fixed
 * screen points.
 */
using UnityEngine;
using Xunit;

public class OlderLevelTests : SceneTest
{
	public OlderLevelTests() : base(1) { }

	[Fact]
	public void KillsRaiseTheScoreAndEnemyFireEndsTheGameSavingTheBestScore()
	{
		// Health is FireButton.MAX_HEALTH, and the bar width is health / 1000 × 265 / 1.23, about
		// 215 at full health. At 1 health the game ends within 70 frames and saves the best score
		// of 40, and a tap at (400, 330) reloads scene 1.
		Run("aim Marine_Troop_rifle_Patrol_Head", "key LeftControl");
		Assert.True(Drawn("label \"Score : 40\""));
		Run("wait 90");
		Assert.True(FireButton.MAX_HEALTH < 1000f);
		Assert.True(Drawn($"texture clockFG (168, 81, {FireButton.MAX_HEALTH / 1000f * 265 / 1.23f:0}, -20)"));

		FireButton.MAX_HEALTH = 1f;
		Run("wait 70");
		Assert.True(Drawn("texture game-over"));
		Assert.False(Active("Joystick"));
		Assert.Equal(40, PlayerPrefs.GetInt("bestScore"));
		Run("tap 400 330", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Drawn("label \"Best   : 40\""));
		Assert.True(Drawn("label \"Score : 0\""));
	}

	[Fact]
	public void PauseButtonStopsTimeAndTheMenuResumesRestartsOrLeaves()
	{
		// A tap at (40, 40) pauses, (360, 330) resumes and (820, 330) leaves for scene 0.
		Run("tap 40 40", "wait 1");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Drawn("texture texPause"));
		Assert.False(Active("FireButton"));
		Run("tap 360 330");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Active("FireButton"));
		Run("tap 40 40", "tap 820 330", "wait 1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void LevelIsClearOnceNoEnemyCapsuleIsLeft()
	{
		// The clear screen appears 160 to 190 frames after the last enemy's tenth hit. A tap at
		// (720, 330) returns to scene 0.
		Run("aim Marine_Troop_rifle_Static_Head", "key LeftControl", "aim Marine_Troop_rifle_Patrol_Head", "key LeftControl");
		Run("aim Pistol_Enemy", "hold LeftControl 10", "wait 160");
		Assert.False(Drawn("texture levelClearTex"));
		Run("wait 30");
		Assert.True(Drawn("texture levelClearTex"));
		Assert.False(Active("FireButton"));
		Run("tap 720 330", "wait 1");
		Assert.Equal(0, Application.loadedLevel);
	}
}
