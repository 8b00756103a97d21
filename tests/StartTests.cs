/*
 * Checks that a boot loads the CSV tables and prefs, writes the persistence file and shows the
 * title, that the hub object The stays single across scene changes, and that prefs saved in one
 * boot are read by the next boot on the same save folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests {
	[Fact]
	public void StartLoadsTablesPrefsAndShowsTheTitle() {
		// The screen is set to 1200x600 before booting, and the assertion expects the boot to
		// leave the width at 900, so the width is read before the test puts back 1024x768.
		Screen.width = 1200;
		Screen.height = 600;
		TestGame.Boot();
		int width = Screen.width;
		Screen.width = 1024;
		Screen.height = 768;
		Assert.Equal(900, width);
		string screen = TestGame.Do("wait 1");
		Assert.Contains("A MATH WAR", screen);
		Assert.Equal(7, CsvMgr.S.commanderDict.Count);
		Assert.True(CsvMgr.S.cardLookup.ContainsKey("Grunt"));
		Assert.Empty(PersistenceMgr.S.ownedSkus);
		Assert.Equal(7, MedalMgr.S.medalsWon.Count);
		Assert.True(File.Exists(Path.Combine(TestGame.saveDir, "persistenceMgr")));

		// The hub is kept so it can be checked to be the same one after the scene change, and a
		// second The added later must still leave only one.
		The hub = The.S;
		TestGame.Do("tap Title TitleScreenTapped", "wait 1");
		Assert.Single(Object.FindObjectsOfType<The>());
		Assert.Same(hub, The.S);
		new GameObject("The").AddComponent<The>();
		Assert.Single(Object.FindObjectsOfType<The>());
		Assert.NotNull(Object.FindObjectOfType<MainMenuManager>());
	}

	[Fact]
	public void SecondStartReadsWhatTheFirstSaved() {
		TestGame.Boot();
		PersistenceMgr.S.xp = 42;
		PersistenceMgr.S.SavePrefs();
		// Passing false keeps saveDir, so this boot reads the folder the first one wrote.
		TestGame.Boot(false);
		Assert.Equal(42, PersistenceMgr.S.xp);
	}
}
