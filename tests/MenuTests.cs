/*
 * Drives the main menu scene through scripted keys and clicks and checks active panels, drawn GUI
 * lines, saved settings and console text. xUnit builds a new instance per test, so each starts
 * with cleared settings.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	public MenuTests() : base(0) { }

	[Fact]
	public void EscapeSwapsMenuAndQuitDialogueExceptOverHelpWhichAnyOtherKeyCloses()
	{
		Run("key Escape");
		Assert.True(Active("QuitDialoguePanel"));
		Assert.False(Active("MainMenuPanel"));
		Run("key Escape");
		Assert.True(Active("MainMenuPanel"));
		Assert.False(Active("QuitDialoguePanel"));

		// Escape over the help screen keeps it drawn full screen with the menu panel active
		// instead of opening the quit dialogue; Space then closes it.
		Run("click MainMenu HelpClicked", "key Escape");
		Assert.True(Drawn("texture helpScreen (0, 0, 1280, 800)"));
		Assert.True(Active("MainMenuPanel"));
		Run("key Space");
		Assert.False(Find<MainMenu>("MainMenu").isHelp);
		Assert.False(Drawn("texture helpScreen"));
	}

	[Fact]
	public void SettingsAndExitButtonsAndStartSettingBothBackOn()
	{
		var console = Console();
		Run("click MainMenu SoundOff", "click MainMenu MusicOff");
		Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		Run("click MainMenu SoundOn");
		Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
		Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
		// MusicOff just before reloading scene 0 still ends with music on, because starting the
		// menu turns both settings back on.
		Run("click MainMenu MusicOff", "load 0");
		Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));

		Run("click MainMenu Quit", "click MainMenu MoreApps", "click MainMenu loadingStart", "click MainMenu LoadMyResources");
		Assert.Contains("quit asked", console.ToString());
		Assert.Contains("open https://", console.ToString());
		Assert.Contains("activity indicator on", console.ToString());
		var menu = Find<MainMenu>("MainMenu");
		Assert.Equal("Music_On_Btn", menu.musicOnText.name);
		// 64 is the width that Resources.Load reads from bytes 16 to 19 of the cancel texture's
		// PNG.
		Assert.Equal(64, menu.texCancel.width);
	}
}
