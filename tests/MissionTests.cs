/*
 * Plays mission scene 2 through scripted aim, key, hold, tap, click and wait steps, then checks
 * active objects, drawn GUI lines, static game state and saved settings. Counts after hold and
 * wait are frames, and the test names treat about sixty of them as a second. A second class runs
 * the same scene as Android, where touches replace the fire key.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MissionTests : SceneTest
{
	public MissionTests() : base(2) { }

	static GameObject Soldier => GameObject.Find("PlayerSolider");

	static GameObject Walker => GameObject.Find("Marine_Troop_rifle_Patrol");

	[Fact]
	public void PlayerStartsAtOneOfTheFourSpawnPoints()
	{
		var spawns = Find<PlayerPosition>("PlayerPosition").player_position.Select(t => t.position);
		Assert.Contains(Soldier.transform.position, spawns);
	}

	[Fact]
	public void LeftControlFiresAtWhatTheCameraFacesWithTheShotSoundAtMostEveryHalfSecond()
	{
		var console = Console();
		Run("aim Wall", "hold LeftControl 60");
		// Sixty held frames give two shot sounds, which fits a half-second gap. The Dirt impact
		// shows the wall was hit, and no muzzle flash stays active on this platform.
		Assert.Equal(2, Regex.Matches(console.ToString(), "sound FireSound").Count);
		Assert.True(Active("Dirt(Clone)"));
		Assert.False(Active("MuzzleFlash"));
		Run("aim Barrel", "key LeftControl", "aim Block", "key LeftControl");
		Assert.True(Active("Metal(Clone)"));
		Assert.True(Active("Concrete(Clone)"));
	}

	[Fact]
	public void RifleEnemyDiesOnTheTenthBodyHitAndAtOnceOnAHeadHit()
	{
		// Nine body hits on one enemy and one hit on another leave both standing. The tenth hit on
		// the first kills it, scores 20 and saves EnemyDead as 1.
		Run("aim Marine_Troop_rifle_Static", "hold LeftControl 9", "aim Marine_Troop_rifle_Patrol", "key LeftControl");
		Assert.True(Active("Marine_Troop_rifle_Static"));
		Assert.True(Active("Marine_Troop_rifle_Patrol"));
		Run("aim Marine_Troop_rifle_Static", "key LeftControl");
		Assert.False(Active("Marine_Troop_rifle_Static"));
		Assert.True(Active("DyingEnemy(Clone)"));
		Assert.Equal(20, GameControllerNew.score);
		Assert.Equal(1, PlayerPrefs.GetInt("EnemyDead"));

		// A head hit kills at once and adds 40, taking the score from 20 to 60. It counts in both
		// death settings, and its label is gone within 120 frames.
		Run("aim Marine_Troop_rifle_Patrol_Head", "key LeftControl");
		Assert.False(Active("Marine_Troop_rifle_Patrol"));
		Assert.Equal(60, GameControllerNew.score);
		Assert.Equal(2, PlayerPrefs.GetInt("EnemyDead"));
		Assert.Equal(1, PlayerPrefs.GetInt("EnemyHeadDead"));
		Assert.True(Active("HeadShotLabel"));
		Run("wait 120");
		Assert.False(Active("HeadShotLabel"));
	}

	[Fact]
	public void PistolEnemyDiesOnTheTenthHitFrozenAndIsGoneThreeSecondsLater()
	{
		// After the tenth hit the pistol enemy plays Death, with its collider off and its
		// constraints at 126. It is destroyed within 180 frames, the three seconds of the test
		// name.
		Run("aim Pistol_Enemy", "hold LeftControl 10");
		var pistol = GameObject.Find("Pistol_Enemy");
		Assert.True(pistol.animation.IsPlaying("Death"));
		Assert.False(pistol.GetComponent<Collider>().enabled);
		Assert.Equal(126, (int)pistol.rigidbody.constraints);
		Assert.Equal(20, GameControllerNew.score);
		Run("wait 180");
		Assert.False(pistol);
	}

	[Fact]
	public void AircraftSmokesFromTwentyHitsWorthAndExplodesAtForty()
	{
		Run("aim AirFighterBody", "hold LeftControl 110");
		// After 110 held frames the counter is between 18 and 20 and there is no smoke. Twenty
		// more frames bring smoke, and sixty after that the explosion.
		Assert.InRange(FireButton.counter, 18f, 20f);
		Assert.False(Active("Smoke"));
		Run("hold LeftControl 20");
		Assert.True(Active("Smoke"));
		Assert.True(Active("AirFighter"));
		Run("hold LeftControl 60");
		Assert.False(Active("AirFighter"));
		Assert.True(Active("Explosion(Clone)"));

		// A hand-built second aircraft has a tagged child body with a collider. One hit must leave
		// its parent in place, even though the first aircraft has just exploded.
		var second = new GameObject("SecondAirFighter");
		var body = new GameObject("SecondAirFighterBody") { tag = "AirFighter" };
		body.transform.parent = second.transform;
		body.transform.position = new Vector3(10f, 8f, 30f);
		body.AddComponent<Collider>().radius = 2f;
		Run("aim SecondAirFighterBody", "key LeftControl");
		Assert.True(Active("SecondAirFighter"));
	}

	[Fact]
	public void PatrollingEnemyWalksThenAttacksWithinActivationDistance()
	{
		// The walker moves along +x while patrolling. Within 300 more frames it has switched from
		// patrol AI to attack AI, plays Fire_standing and faces the soldier.
		var x = Walker.transform.position.x;
		Run("wait 10");
		Assert.True(Walker.transform.position.x > x);
		Assert.True(Walker.GetComponent<EnemyPatrolAI>().enabled);
		Assert.False(Walker.GetComponent<EnemyAI>().enabled);
		Run("wait 300");
		Assert.False(Walker.GetComponent<EnemyPatrolAI>().enabled);
		Assert.True(Walker.GetComponent<EnemyAI>().enabled);
		Assert.True(Walker.animation.IsPlaying("Fire_standing"));
		// Only the horizontal direction counts. A dot product above 0.99 keeps the walker's
		// forward within about eight degrees of the soldier.
		var toPlayer = Soldier.transform.position - Walker.transform.position;
		toPlayer.y = 0f;
		Assert.True(Vector3.Dot(Walker.transform.forward, toPlayer.normalized) > 0.99f);
	}

	[Fact]
	public void PatrollingEnemyAttacksAPlayerInFrontOfItBeyondActivationDistance()
	{
		// With an activation distance of 1, the soldier is about 5.1 units away (5 along x, 1
		// lower), so he is out of range but in front. The walker still switches to attack within
		// two frames.
		Walker.GetComponent<PatrolAndAIswitch>().ActivationDistance = 1;
		Soldier.transform.position = Walker.transform.position + new Vector3(5f, -1f, 0f);
		Run("wait 2");
		Assert.True(Walker.GetComponent<EnemyAI>().enabled);
	}

	[Fact]
	public void EnemyProjectileTakesHealthOnHitAndIsGoneAfterDestroyTimeAnyway()
	{
		// The projectile present at the start still exists after 240 frames, by which time health
		// is below 1000 and the blood screen shows. Sixty-two frames later it is gone.
		var first = GameObject.Find("EnemyBullet(Clone)");
		Soldier.transform.position += new Vector3(3f, 0f, 0f);
		Run("wait 240");
		Assert.True(first);
		Assert.True(PlayerHealthGreen.myHealth < 1000f);
		Assert.True(Active("BloodScreen(Clone)"));
		Run("wait 62");
		Assert.False(first);
	}

	[Fact]
	public void FiringNamedRifleEnemySetsTheBlinkWhichTogglesAtMostOnceASecond()
	{
		Run("wait 1");
		Assert.True(GameControllerNew.blinkSwitchPlayer);
		var hud = Find<GameControllerNew>("GameController");
		var toggles = new List<int>();
		// Steps one frame at a time and records Host.frame at each change of startBlink, stopping
		// after three changes. Zip with Skip(1) pairs neighbouring changes, so two gaps must each
		// be 60 to 62 frames.
		for (bool last = hud.startBlink; toggles.Count < 3; Run("wait 1")) {
			if (hud.startBlink == last) continue;
			last = hud.startBlink;
			toggles.Add(Host.frame);
		}
		Assert.All(toggles.Zip(toggles.Skip(1)), pair => Assert.InRange(pair.Second - pair.First, 60, 62));
	}

	[Fact]
	public void BlinkStaysOffUntilARifleEnemyIsNearOrFiring()
	{
		// With the static enemy dead and the flag cleared by hand, it stays clear for 20 frames.
		// Moving the walker 8 units ahead of the soldier sets it again within one frame.
		Run("aim Marine_Troop_rifle_Static_Head", "key LeftControl");
		GameControllerNew.blinkSwitchPlayer = false;
		Run("wait 20");
		Assert.False(GameControllerNew.blinkSwitchPlayer);
		Walker.transform.position = Soldier.transform.position + new Vector3(0f, 1f, 8f);
		Run("wait 1");
		Assert.True(GameControllerNew.blinkSwitchPlayer);
	}

	[Fact]
	public void HudShowsScoreTimeHealthAndCrosshairAndTheZoomButtonTogglesTheScope()
	{
		// The health bar width is health / 1000 × 280 / 1.23, rounded, so full health of 1000
		// gives 228. One kill and 120 frames show score 40 and 00:02.
		Run("aim Marine_Troop_rifle_Static_Head", "key LeftControl", "wait 120");
		Assert.True(Drawn("label \"40\""));
		Assert.True(Drawn("label \"00:02\""));
		Assert.True(Drawn($"texture clockFGGreen (134, 102, {PlayerHealthGreen.myHealth / 1000f * 280 / 1.23f:0}, -13)"));
		Assert.True(Drawn("texture crossHair"));
		// A tap at (1100, 410) toggles the scope, which replaces the crosshair. The field of view
		// narrows to 33–35 after 29 frames and to 20–21 after 120.
		Run("tap 1100 410");
		Assert.True(FireButton.isZoomGreen);
		Assert.True(Active("ZoomTex"));
		Assert.False(Drawn("texture crossHair"));
		Run("wait 29");
		Assert.InRange(Camera.main.fieldOfView, 33f, 35f);
		Run("wait 91");
		Assert.InRange(Camera.main.fieldOfView, 20f, 21f);
		Run("tap 1100 410", "wait 1");
		Assert.False(FireButton.isZoomGreen);
		Assert.False(Active("ZoomTex"));
		Assert.True(Drawn("texture crossHair"));
	}

	[Fact]
	public void EscapePausesStoppingTimeFiveFramesLaterAndThePauseButtonResumes()
	{
		// Escape swaps the panels at once, but timeScale stays 1 for three frames and reaches 0 by
		// the sixth.
		Run("key Escape");
		Assert.True(Active("PausedPanel"));
		Assert.True(Active("PauseMenu"));
		Assert.False(Active("Joystick"));
		Assert.False(Active("FireButton"));
		Run("wait 3");
		Assert.Equal(1f, Time.timeScale);
		Run("wait 3");
		Assert.Equal(0f, Time.timeScale);
		Run("click GameController TogglePause");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("PausedPanel"));
		Assert.True(Active("Joystick"));
		Assert.True(Active("FireButton"));
	}

	[Fact]
	public void RestartReloadsTheMissionAndMenuClickedTheMainMenu()
	{
		Run("aim Marine_Troop_rifle_Static_Head", "key LeftControl", "click GameController Restart", "wait 1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0, GameControllerNew.score);
		Assert.True(Active("Marine_Troop_rifle_Static"));
		Run("click GameController MenuClicked", "wait 1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Active("MainMenu"));
	}

	[Fact]
	public void HeroDeathBringsSlowMotionThenTheLosePanelWithTimeStopped()
	{
		// With health at 1, the hero dies within 100 frames and slow motion follows, during which
		// Escape is ignored. The lose panel appears within 300 frames, with time stopped and
		// GameOver saved.
		PlayerHealthGreen.myHealth = 1f;
		Run("wait 100");
		Assert.True(GameControllerNew.heroDied);
		Assert.InRange(Time.timeScale, 0.3f, 0.99f);
		Assert.False(Active("Joystick"));
		Assert.False(Active("LosePanel"));
		Run("key Escape");
		Assert.False(GameControllerNew.isPause);
		Run("wait 300");
		Assert.True(Active("LosePanel"));
		Assert.True(Active("GameOverMenu"));
		Assert.False(Active("PausedBtn"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
	}

	[Fact]
	public void NoEnemyLeftCompletesTheMissionAndNxtLevevlUnlocksTheNextLevel()
	{
		// The mission completes 160 to 190 frames after the pistol enemy's tenth hit, once it is
		// removed. Its menu appears 280 to 320 frames after that.
		Run("aim Marine_Troop_rifle_Static_Head", "key LeftControl", "aim Marine_Troop_rifle_Patrol_Head", "key LeftControl");
		Run("aim Pistol_Enemy", "hold LeftControl 10", "wait 160");
		Assert.False(GameControllerNew.missionCompleted);
		Run("wait 30");
		Assert.True(GameControllerNew.missionCompleted);
		Run("wait 280");
		Assert.False(Active("MissionCompletedMenu"));
		Run("wait 40");
		Assert.True(Active("MissionCompletedMenu"));
		Assert.Equal(0f, Time.timeScale);
		Run("click GameController NxtLevevl", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level2"));
		Assert.Equal(1, LevelLoad.selectedLevel);
		Assert.False(GameControllerNew.missionCompleted);
	}

	[Fact]
	public void NxtLevevlStopsAtTheSeventhLevel()
	{
		// Starting from 7, NxtLevevl leaves SelectLevel at 7 yet still saves Level8 as 1.
		PlayerPrefs.SetInt("SelectLevel", 7);
		Run("load 2", "click GameController NxtLevevl");
		Assert.Equal(7, PlayerPrefs.GetInt("SelectLevel"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level8"));
	}

	[Fact]
	public void CrouchButtonCrouchesAndStandsTheSoldierWhilePointerDownExists()
	{
		// Each tap at (1030, 250) toggles the crouch, which sets the capsule's height and centre.
		// Once PointerDown is inactive, the button is neither drawn nor acted on.
		var capsule = Soldier.GetComponent<CapsuleCollider>();
		Run("tap 1030 250", "wait 2");
		Assert.True(FireButton.crouchPressedGreen);
		Assert.True(Soldier.animation.IsPlaying("Crouch"));
		Assert.Equal((1.6f, 0.75f), (capsule.height, capsule.center.y));
		Run("tap 1030 250", "wait 2");
		Assert.True(Soldier.animation.IsPlaying("Idle"));
		Assert.Equal((1.93f, 1.07f), (capsule.height, capsule.center.y));
		GameObject.Find("PointerDown").SetActive(false);
		Run("tap 1030 250");
		Assert.False(Drawn("button crouchBtnTex"));
		Assert.False(FireButton.crouchPressedGreen);
	}
}

public class DeviceTests : SceneTest
{
	/// <summary>
	/// As Android, neither held LeftControl nor a tap at (600, 700) fires. Each tap at (1100, 700)
	/// fires once, so ten taps kill the rifle enemy.
	/// </summary>
	public DeviceTests() : base(2, "Android") { }

	[Fact]
	public void ATouchInsideTheFireButtonFiresAndLeftControlDoesNot()
	{
		Run("aim Barrel", "hold LeftControl 5", "tap 600 700");
		Assert.False(Active("Metal(Clone)"));
		Run("tap 1100 700");
		Assert.True(Active("Metal(Clone)"));
		Assert.True(Active("MuzzleFlash"));
		Run("aim Marine_Troop_rifle_Static");
		for (int i = 0; i < 9; i++) Run("tap 1100 700");
		Assert.True(Active("Marine_Troop_rifle_Static"));
		Run("tap 1100 700");
		Assert.False(Active("Marine_Troop_rifle_Static"));
	}
}
