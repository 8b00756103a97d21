using UnityEngine;
using Xunit;

public class OptionsTests {
	static string OpenOptions() {
		TestGame.Boot();
		return TestGame.Do("tap Title TitleScreenTapped", "wait 2", "tap MainMenu OptionsTapped", "wait 1");
	}

	[Fact]
	public void OptionsKeepVolumeAndTurboAcrossARestartAndQuitToTitle() {
		Assert.Contains("CREDITS", OpenOptions());
		TestGame.Do("tap MusicVolumeSlider SlideTo 0.3", "tap OptionsMenu TurboModeToggleTapped", "tap OptionsMenu SaveChanges");
		TestGame.Boot(false);
		string screen = TestGame.Do("tap Title TitleScreenTapped", "wait 2", "tap MainMenu OptionsTapped", "wait 1");
		Assert.Equal(0.3f, SoundMgr.S.musicVolume);
		Assert.True(PersistenceMgr.S.isTurboMode);
		Assert.Contains("[turbo_flame]", screen);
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
		SoundMgr sound = SoundMgr.S;
		options.MusicVolumeSlider.SlideTo(0.4f);
		options.SoundFXVolumeSlider.SlideTo(0.5f);
		Assert.Equal(0.4f, sound.themeMainSource.volume);
		Assert.Equal(0.5f, sound.buttonSource.volume);
		Assert.Equal(0.4f, ES2.Load<float>("persistenceMgr?tag=musicVolume"));

		string dialog = TestGame.Do("tap OptionsMenu NukeLibraryButtonTapped");
		Assert.Contains("EMPTY THE LIBRARY?", dialog);
		Assert.DoesNotContain("EMPTY THE LIBRARY?", TestGame.Do("tap OptionsMenu PopupCancelTapped"));
		TestGame.Do("tap OptionsMenu QuitButtonTapped", "tap OptionsMenu OverlayTapped", "wait 1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(options.quitMenuGO.activeSelf);
	}

	[Fact]
	public void CreditsScrollAndCloseAndTheEndingRevealsItsText() {
		OpenOptions();
		string credits = TestGame.Do("tap OptionsMenu ViewCreditsButtonTapped", "wait 0.5");
		Assert.Contains("A MATH WAR", credits);
		string scrolled = TestGame.Do("wait 3");
		Assert.DoesNotContain("A MATH WAR", scrolled);
		Assert.Contains("THANK YOU FOR PLAYING", scrolled);
		Assert.DoesNotContain("THANK YOU", TestGame.Do("wait 20"));

		Ending.S.PlayEnding();
		string revealing = TestGame.Do("wait 1.2");
		Assert.Contains("\"HATE", revealing);
		Assert.DoesNotContain("SILENT", revealing);
		Assert.Contains("THANK YOU FOR PLAYING", TestGame.Do("wait 60"));
		Assert.False(Ending.S.hateBitSprite.IsHidden());
	}

	[Fact]
	public void SoundsPlayStopFadeAndRespectTheSwitches() {
		TestGame.Boot();
		SoundMgr sound = SoundMgr.S;
		sound.RestartLoopedTheme(SoundMgr.SoundName.ThemeBattle);
		sound.RestartLoopedTheme(SoundMgr.SoundName.ThemeMain);
		Assert.False(sound.themeBattleSource.isPlaying);
		Assert.True(sound.themeMainSource.isPlaying && sound.themeMainSource.loop);

		sound.FadeOutTheme(SoundMgr.SoundName.ThemeMain);
		TestGame.Do("wait 1.2");
		Assert.True(sound.themeMainSource.isPaused);
		sound.FadeInTheme(SoundMgr.SoundName.ThemeMain);
		TestGame.Do("wait 1.2");
		Assert.True(sound.themeMainSource.isPlaying);
		Assert.Equal(1f, sound.themeMainSource.volume);

		sound.musicEnabled = false;
		sound.RestartLoopedTheme(SoundMgr.SoundName.ThemeVictory);
		Assert.False(sound.themeVictorySource.isPlaying);
		sound.Stop(SoundMgr.SoundName.Shoot3);
		sound.StopAll();
		Assert.False(sound.themeMainSource.isPlaying);
	}
}
