using System.Linq;
using UnityEngine;
using Xunit;

public class SaveTests {
	static string StartBattle(bool emptySave, string commander = "CplKrak") {
		TestGame.Boot(emptySave);
		UnityEngine.Random.seed = 8;
		return TestGame.Do("tap Title TitleScreenTapped", "wait 1", "tap MainMenu TitleScreenTapped", "wait 2",
			"tap MainMenu " + commander + "Tapped", "wait 2", "tap MainMenu BattleConfirmDeck2Tapped", "wait 5");
	}

	// Quits, starts again from the same save, and answers the reload prompt.
	static string Restart(string answer, float seconds) {
		TestGame.Do("quit");
		TestGame.Boot(false);
		Assert.Contains("Bootstrap/Reload", TestGame.Do());
		return TestGame.Do("tap Bootstrap " + answer, "wait " + seconds);
	}

	// The screen's lines but the commander's speech: it greets again on resuming.
	static string[] Shown(string screen) {
		return screen.Split('\n').Where(line => !line.Contains("YellowSpeech")).OrderBy(line => line).ToArray();
	}

	[Fact]
	public void AQuitBattleResumesAsItWas() {
		StartBattle(true);
		Engine.throwExceptions = true;
		Battlefield.S.DeployTroop(CsvMgr.S.cardLookup["Grunt"], LaneID.Hallway);
		Battlefield.S.DeployTroop(CsvMgr.S.cardLookup["Grunt"], LaneID.Tube);
		Battlefield.S.ownedTroops[0].TakeDamage(1);
		ScoreManager.S.AddPoints(30);
		string before = TestGame.Do("tap Dashboard FightTapped", "wait 10");
		int[] piles = { BattleMgr.S.cardPileMgr.discardPiles[Team.Human].Count, BattleMgr.S.turnMgr.currentTurnCounts[(int)Team.Enemy] };
		string after = Restart("ReloadContinue", 1);
		Engine.throwExceptions = false;
		Assert.Contains("CommanderYellow/hpText: \"24\"", before);
		Assert.Contains("Human Grunt/label: \"Grunt 1/1 Hallway One\"", before);
		// 30 and the tube Grunt's turn-1 hit on the commander
		Assert.Contains("SCORE: 35", before);
		Assert.Equal(EnemyCommandLibrary.mediumCommanderCommands, GameMgr.S.enemyCommands);
		Assert.Equal(Shown(before), Shown(after));
		Assert.Equal(piles, new[] { BattleMgr.S.cardPileMgr.discardPiles[Team.Human].Count, BattleMgr.S.turnMgr.currentTurnCounts[(int)Team.Enemy] });
		// A missing optional tag is skipped: the commander stays as it is.
		ES2.Delete("Game?tag=gameMgr._opposingCommander");
		GameMgr.S.opposingCommander = EnemyCommander.HateBit;
		GameMgr.S.RestoreState(ES2Reader.Create("Game"));
		Assert.Equal(EnemyCommander.HateBit, GameMgr.S.opposingCommander);
	}

	[Fact]
	public void ThePromptGoesOnToTheDebriefOrQuitsToTheTitle() {
		TestGame.Boot();
		Assert.DoesNotContain("Bootstrap/Reload", TestGame.Do());
		// Cut off after the last victory, in the ending before its debrief: VICTORY only.
		StartBattle(false, "HateBit");
		Config.debugModeUnlocked = true;
		TestGame.Do("tap OptionsMenu VictoryNowButtonTapped", "wait 2");
		TestGame.Do("quit");
		TestGame.Boot(false);
		string prompt = TestGame.Do("tap Bootstrap ReloadContinue", "wait 1");
		Assert.Contains("Bootstrap/Reload/Victory", prompt);
		Assert.DoesNotContain("Bootstrap/Reload/Continue", prompt);
		Assert.Contains("[VICTORY]", TestGame.Do("tap Bootstrap ReloadContinueVictory", "wait 3"));
		// A battle in progress: CONTINUE only, and VICTORY never wins it.
		StartBattle(false);
		TestGame.Do("quit");
		TestGame.Boot(false);
		prompt = TestGame.Do("tap Bootstrap ReloadContinueVictory", "wait 1");
		Assert.Contains("Bootstrap/Reload/Continue", prompt);
		Assert.DoesNotContain("Bootstrap/Reload/Victory", prompt);
		Assert.Equal("Title", Application.loadedLevelName);
		StartBattle(false);
		string title = Restart("ReloadQuit", 1);
		Assert.Contains("Menus/Title/Logo: [logo]", title);
		Assert.DoesNotContain("Bootstrap/Reload", title);
	}
}
