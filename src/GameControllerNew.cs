/*
 * Runs the rules and on-screen display for one gameplay scene. Start resets the static flags that
 * other scripts read and write (score, pause, game over, hero death, mission complete), because
 * statics keep their values across scene reloads. Each frame, Update copies those flags into
 * PlayerPrefs and watches PlayerHealthGreen.myHealth and the count of tagged enemies. From these
 * it drives the death slow motion, the lose panel and the mission menu, often through delayed
 * Invoke calls to GameOver and StopTime. OnGUI draws the score, timer, health bar, crosshair and
 * zoom button. The pause, restart, menu and next-level methods set Time.timeScale back to 1, since
 * the time scale is global and outlives the scene.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class GameControllerNew : MonoBehaviour
{
	/// <summary>
	/// Static so other scripts can add to it; OnGUI draws it and Start sets it back to zero.
	/// </summary>
	public static int score;

	/// <summary>
	/// Set true by the PlayerHealth scripts when an enemy is near or firing, and cleared only in
	/// Start; while it holds, OnGUI keeps scheduling BlinkHandler.
	/// </summary>
	public static bool blinkSwitchPlayer;

	public static bool isPause;

	public static bool isGameOver;

	public static bool heroDied;

	public Texture crossHair;

	public GameObject zoomTexGO;

	public GameObject greenControl;

	public GameObject parentOfGreenSoldier;

	public GameObject fader;

	/// <summary>
	/// Flipped by BlinkHandler; blinkHandlerbool is the gate that blocks further flips until
	/// blinkHandlerboolTrue reopens it a second later.
	/// </summary>
	public bool startBlink = true;

	public bool blinkHandlerbool = true;

	public GameObject greenSoldier;

	public GameObject pauseButton;

	public GameObject pauseMenu;

	public GameObject Joystick;

	public GameObject JoystickBG;

	public GameObject TouchPad;

	public GameObject gameOverMenu;

	public static bool missionCompleted;

	public GameObject missionCompletedMenu;

	private int btnHealthX;

	private int btnHealthY;

	private int btnHealthWidth;

	private int btnHealthHeight;

	public Texture clockBGGreen;

	public Texture clockFGGreen;

	public Texture clockFGBrown;

	/// <summary>
	/// Health value the bar is drawn from; OnGUI keeps the old value while
	/// PlayerHealthGreen.myHealth reads 999.
	/// </summary>
	public float currentHealthGreen;

	public GUISkin mySkin;

	public Texture scoreTex;

	public Texture zoomBtnTex;

	public GameObject fireButtonGrGO;

	public bool isGamePauseAdsShow = true;

	public bool isGameOverAds;

	public GameObject PausedPanel;

	public GameObject losePanel;

	public GameObject PausedBtn;

	public virtual void Start()
	{
		LevelLoad.selectedLevel = PlayerPrefs.GetInt("SelectLevel");
		isGameOverAds = true;
		heroDied = false;
		missionCompleted = false;
		Time.timeScale = 1f;
		isGameOver = false;
		isPause = false;
		score = 0;
		blinkSwitchPlayer = false;
		// All bar sizes come from Screen.height so they scale with the screen: at 1080 pixels high
		// the bar is 378 by 43, at x 216 and y 43.
		btnHealthWidth = (int)(Screen.height * 0.35f);
		btnHealthHeight = (int)(Screen.height * 0.04f);
		btnHealthX = (int)(Screen.height * 0.2f);
		btnHealthY = (int)(Screen.height * 0.04f);
		mySkin.customStyles[1].fontSize = Screen.width / 30;
	}

	public virtual void ShowMissionCompleteDialogue()
	{
		missionCompletedMenu.SetActive(true);
		// The freeze waits fifteen frames of scaled time, about a quarter second at 60 fps, so the
		// menu appears before time stops.
		Invoke("StopTime", Time.deltaTime * 15f);
	}

	public virtual void Update()
	{
		GameHandler();
		// The hero dies when health runs out; the game is over after a second of the slow motion,
		// which is about two and a half seconds.
		if (PlayerHealthGreen.myHealth <= 0 && !heroDied) {
			heroDied = true;
			Invoke("GameOver", 1f);
		}
		// The mission is complete once no rifle or pistol enemy is left.
		if (GameObject.FindGameObjectsWithTag("RifleEnemy").Length + GameObject.FindGameObjectsWithTag("PistolEnemy").Length == 0) {
			missionCompleted = true;
		}
		if (missionCompleted) {
			Invoke("ShowMissionCompleteDialogue", 5f);
		}
		if (heroDied) {
			zoomTexGO.SetActive(false);
			this.Joystick.SetActive(!heroDied);
			this.TouchPad.SetActive(!heroDied);
			this.JoystickBG.SetActive(!heroDied);
			pauseButton.SetActive(!heroDied);
			fireButtonGrGO.SetActive(!heroDied);
			// Eases the time scale toward 0.3, closing about 6.7% of the gap per frame at 60 fps;
			// once StopTime sets it to zero, deltaTime is zero as well, so this lerp leaves time
			// frozen.
			Time.timeScale = Mathf.Lerp(Time.timeScale, 0.3f, Time.deltaTime * 4f);
		}
		if (isGameOver) {
			// isGameOverAds is a one-shot latch, so the lose panel is switched on and time is frozen
			// once per scene.
			if (isGameOverAds) {
				isGameOverAds = false;
				losePanel.SetActive(true);
				PausedBtn.SetActive(false);
				// StopTime fires after one frame, and the scale is set back to 1 so that this last
				// frame runs at normal speed before the freeze.
				Invoke("StopTime", Time.deltaTime);
				Time.timeScale = 1f;
			}
			gameOverMenu.SetActive(true);
		}
		if (Input.GetKeyUp(KeyCode.Escape) && !heroDied && !missionCompleted) {
			TogglePause();
		}
	}

	public virtual void NxtLevevl()
	{
		// Clamps at 7, then unlocks the level after the new one: from level 3 the selection
		// becomes 4 and "Level5" is set to 1; at 7 it stays 7 and "Level8" is set.
		if (LevelLoad.selectedLevel < 7) {
			LevelLoad.selectedLevel++;
		} else {
			LevelLoad.selectedLevel = 7;
		}
		if (LevelLoad.selectedLevel == 1) {
			PlayerPrefs.SetInt("Level2", 1);
		} else if (LevelLoad.selectedLevel == 2) {
			PlayerPrefs.SetInt("Level3", 1);
		} else if (LevelLoad.selectedLevel == 3) {
			PlayerPrefs.SetInt("Level4", 1);
		} else if (LevelLoad.selectedLevel == 4) {
			PlayerPrefs.SetInt("Level5", 1);
		} else if (LevelLoad.selectedLevel == 5) {
			PlayerPrefs.SetInt("Level6", 1);
		} else if (LevelLoad.selectedLevel == 6) {
			PlayerPrefs.SetInt("Level7", 1);
		} else if (LevelLoad.selectedLevel == 7) {
			PlayerPrefs.SetInt("Level8", 1);
		}
		// The choice is saved and the same scene reloaded, where Start reads SelectLevel back into
		// LevelLoad.selectedLevel.
		PlayerPrefs.SetInt("SelectLevel", LevelLoad.selectedLevel);
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void OnGUI()
	{
		if (!isPause && !heroDied && !missionCompleted) {
			GUI.DrawTexture(new Rect(Screen.width * 0.45f, Screen.height * 0.075f, Screen.height * 0.125f * 2.86f, Screen.height * 0.125f), scoreTex);
			GUI.Label(new Rect(Screen.width * 0.59f, Screen.height * 0.076f, Screen.width * 0.3f, Screen.height * 0.3f), "" + score, mySkin.customStyles[1]);
			if (!isGameOver && !missionCompleted && !isPause) {
				GUI.Label(new Rect(Screen.width * 0.56f, Screen.height * 0.13f, Screen.height * 0.125f * 2.86f, Screen.height * 0.125f), StopWatch.labeltext, mySkin.customStyles[1]);
			}
			float healthWidth;
			// A reading of 999 leaves the bar at its last width. Width is health / 1000 of
			// btnHealthWidth / 1.23, so at 1080 pixels high and health 500 the bar is about 154
			// pixels wide.
			if (PlayerHealthGreen.myHealth == 999) {
				healthWidth = currentHealthGreen / 1000 * (btnHealthWidth / 1.23f);
			} else {
				currentHealthGreen = PlayerHealthGreen.myHealth;
				healthWidth = currentHealthGreen / 1000 * (btnHealthWidth / 1.23f);
			}
			GUI.DrawTexture(new Rect(Screen.width * 0.025f, Screen.height * 0.035f, Screen.height * 0.115f * 3.73f, Screen.height * 0.115f), clockBGGreen);
			GUI.DrawTexture(new Rect(Screen.height * 0.167f, btnHealthY + btnHealthY * 2.2f, healthWidth, btnHealthHeight - btnHealthHeight * 1.4f), clockFGGreen);
		}
		// Because && stops at the first false, the scene search for the green player runs only on
		// the frame the zoom button is clicked.
		if (!isPause && !heroDied && !missionCompleted && GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.5f, Screen.height * 0.17f, Screen.height * 0.17f), zoomBtnTex, mySkin.customStyles[0]) && GameObject.Find("Third Person Control (Green)")) {
			FireButton.isZoomGreen = !FireButton.isZoomGreen;
		}
		if (GameObject.Find("Third Person Control (Green)") && !isPause && !heroDied && !missionCompleted) {
			if (!FireButton.isZoomGreen) {
				zoomTexGO.SetActive(false);
				GUI.DrawTexture(new Rect(Screen.width * 0.475f, Screen.height * 0.455f, Screen.height * 0.1f, Screen.height * 0.1f), crossHair);
			} else if (FireButton.isZoomGreen) {
				// OnGUI runs once for each event, so the field of view eases on the repaint alone.
				if (Event.current.type == EventType.Repaint) {
					Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, 20f, Time.deltaTime * 2);
				}
				zoomTexGO.SetActive(true);
				if (!isPause && !heroDied && !missionCompleted) {
					if (GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.5f, Screen.height * 0.17f, Screen.height * 0.17f), zoomBtnTex, mySkin.customStyles[0])) {
						FireButton.isZoomGreen = !FireButton.isZoomGreen;
					}
				}
			}
		}
		if (blinkSwitchPlayer) {
			if (!isPause && !heroDied && !missionCompleted) {
				// OnGUI runs several times a frame, so many calls queue up; BlinkHandler's gate
				// keeps them from flipping startBlink more than once a second.
				Invoke("BlinkHandler", 1.5f);
			}
		}
	}

	public virtual void ActiveZoomTex()
	{
		zoomTexGO.SetActive(true);
	}

	public virtual void BlinkHandler()
	{
		if (blinkHandlerbool) {
			startBlink = !startBlink;
			blinkHandlerbool = false;
			Invoke("blinkHandlerboolTrue", 1f);
		}
	}

	public virtual void blinkHandlerboolTrue()
	{
		blinkHandlerbool = true;
	}

	public virtual void GameOver()
	{
		isGameOver = true;
	}

	public virtual void StopTime()
	{
		Time.timeScale = 0f;
	}

	public virtual void TogglePause()
	{
		// Pausing delays the freeze by five frames of scaled time so the panel can appear;
		// resuming restores the scale at once.
		isPause = !isPause;
		if (isPause) {
			PausedPanel.SetActive(true);
			PausedBtn.SetActive(false);
			Invoke("StopTime", Time.deltaTime * 5f);
			pauseMenu.SetActive(isPause);
			this.Joystick.SetActive(!isPause);
			this.JoystickBG.SetActive(!isPause);
			this.TouchPad.SetActive(!isPause);
			fireButtonGrGO.SetActive(!isPause);
			if (isGamePauseAdsShow) {
				isGamePauseAdsShow = false;
			}
		} else {
			Time.timeScale = 1f;
			PausedPanel.SetActive(false);
			PausedBtn.SetActive(true);
			pauseMenu.SetActive(isPause);
			this.Joystick.SetActive(!isPause);
			this.TouchPad.SetActive(!isPause);
			this.JoystickBG.SetActive(!isPause);
			fireButtonGrGO.SetActive(!isPause);
			isGamePauseAdsShow = true;
		}
		pauseButton.SetActive(!isPause);
	}

	public virtual void Restart()
	{
		isGameOver = false;
		Time.timeScale = 1f;
		// Load shows the device's activity indicator before the scene reload starts.
		StartCoroutine(Load());
		Application.LoadLevel(Application.loadedLevel);
	}

	public virtual void MenuClicked()
	{
		Time.timeScale = 1f;
		StartCoroutine(Load());
		Application.LoadLevel(0);
	}

	public virtual IEnumerator Load()
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0f);
	}

	public virtual void GameHandler()
	{
		// Writes the three state flags into PlayerPrefs as 0 or 1 under fixed keys, every frame.
		if (missionCompleted) {
			PlayerPrefs.SetInt("missionComplete", 1);
		} else {
			PlayerPrefs.SetInt("missionComplete", 0);
		}
		if (isGameOver) {
			PlayerPrefs.SetInt("GameOver", 1);
		} else {
			PlayerPrefs.SetInt("GameOver", 0);
		}
		if (isPause) {
			PlayerPrefs.SetInt("Pause", 1);
		} else {
			PlayerPrefs.SetInt("Pause", 0);
		}
	}
}
