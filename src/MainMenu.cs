/*
 * Runs the main menu scene. Start restores normal time and writes "True" for both the music and
 * sound preferences each time the scene opens. The menu buttons call the sound and music methods,
 * which write "True" or "False" under their key, save PlayerPrefs at once and set the single music
 * field. Update swaps the main menu panel and the quit dialogue on Escape. OnGUI covers the screen
 * with the help image for as long as isHelp is set.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class MainMenu : MonoBehaviour
{
	private Texture playBtn;

	public Texture musicOnText;

	public Texture musicOffText;

	public Texture texShare;

	public Texture texApp;

	public Texture texSoundOn;

	public Texture texSoundOff;

	public Texture texTitle;

	public Texture texQuit;

	public Texture texTryMe;

	public Texture texDialogue;

	public Texture texCancel;

	public Texture texHelp;

	public Texture menu_bg;

	public Texture setting_bg;

	public Texture BG;

	public GUISkin mySkin;

	public GameObject soundOffBtn;

	public GameObject soundOnBtn;

	private bool isQuit;

	private bool istexTryMe = true;

	public bool music = true;

	public bool isSetting;

	public bool isHelp;

	public AudioClip buttonClick;

	public GameObject QuitDialogue;

	public GameObject MenuButtons;

	public Texture helpScreen;

	public GameObject QuitDialoguePanel;

	public GameObject mainMenuPanel;

	public GameObject optionsPanel;

	public virtual void Start()
	{
		// The time scale is global and survives scene loads, so a game left paused or frozen would
		// otherwise stay frozen here.
		Time.timeScale = 1f;
		PlayerPrefs.SetString("MusicOn", "True");
		PlayerPrefs.SetString("SoundOn", "True");
		Invoke("CallAds", 2f);
	}

	public virtual void CallAds()
	{
	}

	public virtual void Share()
	{
	}

	public virtual void loadingStart()
	{
		StartCoroutine(Load());
	}

	public virtual void SoundOn()
	{
		print("Inside Sound On");
		PlayerPrefs.SetString("SoundOn", "True");
		PlayerPrefs.Save();
		music = true;
	}

	public virtual void SoundOff()
	{
		PlayerPrefs.SetString("SoundOn", "False");
		PlayerPrefs.Save();
		print("Inside Sound Off");
		music = false;
	}

	public virtual void MusicOff()
	{
		print("Inside MusicOff");
		PlayerPrefs.SetString("MusicOn", "False");
		PlayerPrefs.Save();
		music = false;
	}

	public virtual void MusicOn()
	{
		print("Inside MusicOn");
		PlayerPrefs.SetString("MusicOn", "True");
		PlayerPrefs.Save();
		music = true;
	}

	public virtual void Quit()
	{
		Application.Quit();
	}

	public virtual void NotQuit()
	{
		isQuit = false;
	}

	public virtual void HelpClicked()
	{
		isHelp = true;
	}

	public virtual void ExitApp()
	{
		Application.Quit();
		print("Quitting app");
	}

	public virtual void MoreApps()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
	}

	public virtual void Update()
	{
		// Escape is ignored while help or options are showing. With the main panel visible it
		// opens the quit dialogue, and with the dialogue visible it returns to the main panel. If
		// neither is active, isQuit keeps its last value and decides which pair is shown.
		if (Input.GetKeyDown(KeyCode.Escape) && !isHelp && !optionsPanel.activeInHierarchy) {
			if (mainMenuPanel.activeInHierarchy) {
				isQuit = true;
			} else if (QuitDialoguePanel.activeInHierarchy) {
				isQuit = false;
			}
			if (isQuit) {
				mainMenuPanel.SetActive(false);
				QuitDialoguePanel.SetActive(true);
			}
			if (!isQuit) {
				QuitDialoguePanel.SetActive(false);
				mainMenuPanel.SetActive(true);
			}
		}
		if (!isQuit) {
			NotQuit();
		}
	}

	public virtual void OnGUI()
	{
		if (isHelp) {
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), helpScreen);
			// Any key or mouse press other than Escape closes the help image; Update already
			// ignores Escape while help is open, so Escape does nothing here.
			if (Input.anyKeyDown && !Input.GetKey(KeyCode.Escape)) {
				isHelp = false;
			}
		}
	}

	public virtual void LoadMyResources()
	{
		// Loads textures by name from a Resources folder, replacing whatever was assigned in the
		// inspector.
		playBtn = (Texture)Resources.Load("Play", typeof(Texture));
		musicOnText = (Texture)Resources.Load("Music_On_Btn", typeof(Texture));
		musicOffText = (Texture)Resources.Load("Music_Off_Btn", typeof(Texture));
		texShare = (Texture)Resources.Load("Share_Btn", typeof(Texture));
		texApp = (Texture)Resources.Load("more_apps_btn", typeof(Texture));
		texSoundOn = (Texture)Resources.Load("Sound_On_Btn", typeof(Texture));
		texSoundOff = (Texture)Resources.Load("Sound_Off_Btn", typeof(Texture));
		texTryMe = (Texture)Resources.Load("texTryMe", typeof(Texture));
		texDialogue = (Texture)Resources.Load("Dialogue", typeof(Texture));
		texCancel = (Texture)Resources.Load("cancel", typeof(Texture));
	}

	public virtual IEnumerator Load()
	{
		// Shows the large style of the handheld activity indicator; the zero-second wait just lets
		// the coroutine end on its next step.
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator();
		yield return new WaitForSeconds(0f);
	}
}
