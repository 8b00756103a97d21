/*
 * Each test boots, opens the options from the main menu and drives sliders, toggles and dialogs.
 * It checks the saved settings, the sound sources and the loaded scene. OpenOptions passes its
 * flag to Boot, so false restarts with the earlier save intact.
 */
using UnityEngine;
using Xunit;

public class OptionsTests {
	static string OpenOptions(bool emptySave = true) {
		TestGame.Boot(emptySave);
		return TestGame.Do("tap Title TitleScreenTapped", "wait 2", "tap MainMenu OptionsTapped", "wait 1");
	}

	[Fact]
	public void OptionsKeepVolumeAndTurboAcrossARestartAndQuitToTitle() {
		Assert.Contains("CREDITS", OpenOptions());
		TestGame.Do("tap OptionsMenu TurboModeToggleTapped");
		// With debug mode locked, the turbo toggle leaves turbo off.
		Assert.False(PersistenceMgr.S.isTurboMode);
		// Turbo is a debug tool.
		Config.debugModeUnlocked = true;
		TestGame.Do("tap MusicVolumeSlider SlideTo 0.3", "tap OptionsMenu TurboModeToggleTapped", "tap OptionsMenu SaveChanges");
		OpenOptions(false);
		// The flag is set again after the restart, before Refresh redraws the menu with the turbo
		// icon.
		Config.debugModeUnlocked = true;
		Assert.Contains("[turbo_flame]", TestGame.Do("tap OptionsMenu Refresh"));
		Assert.True(PersistenceMgr.S.isTurboMode);
		Assert.Equal(0.3f, Object.FindObjectOfType<OptionsMenu>().MusicVolumeSlider.Value);
		TestGame.Do("tap OptionsMenu QuitButtonTapped", "tap OptionsMenu QuitConfirmTapped", "wait 1");
		Assert.Equal("Title", Application.loadedLevelName);
		Config.debugModeUnlocked = false;
		Engine.LoadLevel("Battle");
		// In the Battle scene the RESTART entry appears only once Refresh redraws the menu. With
		// debug mode locked, neither the debug victory button nor the turbo icon shows.
		Assert.DoesNotContain("RESTART", TestGame.Do("wait 1"));
		string battleOptions = TestGame.Do("tap OptionsMenu Refresh");
		Assert.Contains("RESTART", battleOptions);
		Assert.DoesNotContain("VICTORY NOW", battleOptions);
		Assert.DoesNotContain("[turbo_flame]", battleOptions);
	}

	[Fact]
	public void SlidersSetTheirSourcesVolumesAndDialogsCancel() {
		OpenOptions();
		OptionsMenu options = Object.FindObjectOfType<OptionsMenu>();
		options.MusicVolumeSlider.SlideTo(0.4f);
		options.SoundFXVolumeSlider.SlideTo(0.5f);
		// Music volume goes to the main theme's source, and effects volume to the button source.
		Assert.Equal(0.4f, SoundMgr.S.themeMainSource.volume);
		Assert.Equal(0.5f, SoundMgr.S.buttonSource.volume);

		Config.debugModeUnlocked = true;
		Assert.Contains("EMPTY THE LIBRARY?", TestGame.Do("tap OptionsMenu NukeLibraryButtonTapped"));
		Assert.DoesNotContain("EMPTY THE LIBRARY?", TestGame.Do("tap OptionsMenu PopupCancelTapped"));
		// Tapping the overlay behind the quit prompt closes it without leaving the main menu.
		TestGame.Do("tap OptionsMenu QuitButtonTapped", "tap OptionsMenu OverlayTapped", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(options.quitMenuGO.activeSelf);
	}

	[Fact]
	public void CreditsScrollAndCloseAndTheEndingRevealsItsText() {
		OpenOptions();
		Assert.Contains("A MATH WAR", TestGame.Do("tap OptionsMenu ViewCreditsButtonTapped", "wait 0.5"));
		string scrolled = TestGame.Do("wait 3");
		// After three seconds of scrolling, the title line has gone and the closing line is in
		// view; ten seconds on, no trace of it is left.
		Assert.DoesNotContain("A MATH WAR", scrolled);
		Assert.Contains("THANK YOU FOR PLAYING", scrolled);
		Assert.DoesNotContain("THANK YOU", TestGame.Do("wait 10"));

		// The last victory: the ending, then its debrief; nothing is left to resume.
		TestGame.Do("tap MainMenu TitleScreenTapped", "wait 2", "tap MainMenu HateBitTapped", "wait 2", "tap MainMenu BattleConfirmDeck1Tapped", "wait 5");
		Config.debugModeUnlocked = true;
		// The debug victory button, reached through the dashboard's options, wins the HateBit
		// battle at once. Two seconds in, the ending shows text with HATE but not yet FREE.
		string shown = TestGame.Do("tap Dashboard OptionTapped", "tap OptionsMenu VictoryNowButtonTapped", "wait 2");
		Assert.Contains("\"HATE", shown);
		Assert.DoesNotContain("FREE", shown);
		Assert.Contains("THANK YOU FOR PLAYING", TestGame.Do("wait 15"));
		string debrief = TestGame.Do("wait 5");
		Assert.Contains("[VICTORY]", debrief);
		Assert.Contains("LEVEL 2", debrief);
		TestGame.Boot(false);
		Assert.DoesNotContain("Bootstrap/Reload", TestGame.Do());
	}

	[Fact]
	public void ThemesSwitchFadeAndRespectTheMusicSwitch() {
		TestGame.Boot();
		SoundMgr sound = SoundMgr.S;
		sound.RestartLoopedTheme(SoundMgr.SoundName.ThemeBattle);
		sound.RestartLoopedTheme(SoundMgr.SoundName.ThemeMain);
		Assert.False(sound.themeBattleSource.isPlaying);
		sound.FadeOutTheme(SoundMgr.SoundName.ThemeMain);
		TestGame.Do("wait 1.2");
		// Fading out pauses the main theme rather than stopping it.
		Assert.True(sound.themeMainSource.isPaused);

		sound.musicEnabled = false;
		sound.RestartLoopedTheme(SoundMgr.SoundName.ThemeVictory);
		Assert.False(sound.themeVictorySource.isPlaying || sound.themeMainSource.isPlaying);
	}
}
