/*
 * Checks the way from the title to the main menu and the choice of a commander. A medal won
 * against Cytosinor gives one medal box, and picking Cpl. Krak sets the medium command set and
 * shows a confirm that Cancel dismisses.
 */
using UnityEngine;
using Xunit;

public class MenuTests {
	const string ToMainMenu = "tap Title TitleScreenTapped";

	[Fact]
	public void TitleLeadsToMainMenuWithXpProtipAndMedalBoxes() {
		TestGame.Boot();
		TestGame.Do(ToMainMenu, "wait 1");
		// The medal is added before the main menu opens, so the menu must build its medal box from
		// it.
		MedalMgr.S.medalsWon[EnemyCommander.Cytosinor].Add(ECMedalType.PURPLE_HEART.medalID);
		string screen = TestGame.Do("tap MainMenu TitleScreenTapped", "wait 2");
		Assert.Contains("XP: 0", screen);
		Assert.Contains("Protip", screen);
		Assert.Contains("\"Fancybot\"", screen);
		Assert.Equal(1, MainMenuManager.S.medalsGO.transform.childCount);
	}

	[Fact]
	public void CommanderChoiceShowsConfirmAndCancelGoesBack() {
		TestGame.Boot();
		TestGame.Do(ToMainMenu, "wait 1", "tap MainMenu TitleScreenTapped", "wait 2");
		string confirm = TestGame.Do("tap MainMenu CplKrakTapped", "wait 2");
		Assert.Equal(EnemyCommander.CplKrak, GameMgr.S.opposingCommander);
		Assert.Same(EnemyCommandLibrary.mediumCommanderCommands, GameMgr.S.enemyCommands);
		Assert.Contains("[Cpl. Krak]", confirm);
		Assert.DoesNotContain("\"Fancybot\"", confirm);
		string back = TestGame.Do("tap MainMenu BattleConfirmCancelTapped", "wait 1");
		Assert.Contains("\"Fancybot\"", back);
		Assert.DoesNotContain("[Cpl. Krak]", back);
	}
}
