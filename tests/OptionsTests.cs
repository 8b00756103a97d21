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
		TestGame.Do("tap MusicVolumeSlider SlideTo 0.3", "tap OptionsMenu TurboModeToggleTapped", "tap OptionsMenu SaveChanges");
		Assert.Contains("[turbo_flame]", OpenOptions(false));
		Assert.True(PersistenceMgr.S.isTurboMode);
		Assert.Equal(0.3f, Object.FindObjectOfType<OptionsMenu>().MusicVolumeSlider.Value);
		TestGame.Do("tap OptionsMenu QuitButtonTapped", "tap OptionsMenu QuitConfirmTapped", "wait 1");
		Assert.Equal("Title", Application.loadedLevelName);
		Engine.LoadLevel("Battle");
		Assert.DoesNotContain("VICTORY NOW", TestGame.Do("wait 1"));
		Assert.Contains("VICTORY NOW", TestGame.Do("tap OptionsMenu Refresh"));
	}

	[Fact]
	public void SlidersSetTheirSourcesVolumesAndDialogsCancel() {
		OpenOptions();
		OptionsMenu options = Object.FindObjectOfType<OptionsMenu>();
		options.MusicVolumeSlider.SlideTo(0.4f);
		options.SoundFXVolumeSlider.SlideTo(0.5f);
		Assert.Equal(0.4f, SoundMgr.S.themeMainSource.volume);
		Assert.Equal(0.5f, SoundMgr.S.buttonSource.volume);

		Assert.Contains("EMPTY THE LIBRARY?", TestGame.Do("tap OptionsMenu NukeLibraryButtonTapped"));
		Assert.DoesNotContain("EMPTY THE LIBRARY?", TestGame.Do("tap OptionsMenu PopupCancelTapped"));
		TestGame.Do("tap OptionsMenu QuitButtonTapped", "tap OptionsMenu OverlayTapped", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(options.quitMenuGO.activeSelf);
	}

	[Fact]
	public void CreditsScrollAndCloseAndTheEndingRevealsItsText() {
		OpenOptions();
		Assert.Contains("A MATH WAR", TestGame.Do("tap OptionsMenu ViewCreditsButtonTapped", "wait 0.5"));
		string scrolled = TestGame.Do("wait 3");
		Assert.DoesNotContain("A MATH WAR", scrolled);
		Assert.Contains("THANK YOU FOR PLAYING", scrolled);
		Assert.DoesNotContain("THANK YOU", TestGame.Do("wait 10"));

		Ending.S.PlayEnding();
		string shown = TestGame.Do("wait 1");
		Assert.Contains("\"HATE", shown);
		Assert.DoesNotContain("FREE", shown);
		Assert.Contains("THANK YOU FOR PLAYING", TestGame.Do("wait 40"));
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
		Assert.True(sound.themeMainSource.isPaused);

		sound.musicEnabled = false;
		sound.RestartLoopedTheme(SoundMgr.SoundName.ThemeVictory);
		Assert.False(sound.themeVictorySource.isPlaying || sound.themeMainSource.isPlaying);
	}
}
