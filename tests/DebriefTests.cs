/*
 * Each test boots into a battle against Cpl. Krak with deck 2. It then drives scoring, medals and
 * XP by raising event handlers and by deploying or killing Grunts directly, and reads the results
 * from the managers or the debrief screen. Troop and Kill replace card play and combat, so each
 * medal condition can be reached exactly.
 */
using UnityEngine;
using Xunit;

public class DebriefTests {
	static string ToBattle() {
		TestGame.Boot();
		return TestGame.Do("tap Title TitleScreenTapped", "wait 1", "tap MainMenu TitleScreenTapped", "wait 2",
			"tap MainMenu CplKrakTapped", "wait 2", "tap MainMenu BattleConfirmDeck2Tapped", "wait 5");
	}

	// A Grunt the team deploys: the player's at zone Zero, the enemy's at Five (tube: Zero)
	static TroopSprite Troop(Team team, LaneID lane) {
		// The current team is switched only for the call, so the Grunt belongs to that side, and
		// is then set back to Human.
		BattleMgr.S.turnMgr.currentTeam = team;
		Battlefield.S.DeployTroop(CsvMgr.S.cardLookup["Grunt"], lane);
		BattleMgr.S.turnMgr.currentTeam = Team.Human;
		// The newly deployed troop is read as the last entry of ownedTroops.
		return Battlefield.S.ownedTroops[Battlefield.S.ownedTroops.Count - 1];
	}

	static void Kill(TroopSprite troop) {
		// Damage equal to the remaining hit points brings a troop to zero.
		troop.TakeDamage(troop.healthPoints);
	}

	[Fact]
	public void EnemyDeathShowsDebriefWithMedalsScoreAndXpThenLevelSelectKeepsTheMedalBox() {
		ToBattle();
		int library = The.S.deckMgr.libraryList.Count;
		BattleMgr.S.CommanderYellow.currentHp = 0;
		GameMgr.S.CommanderDeathEventHandler(BattleMgr.S.CommanderYellow);
		string debrief = TestGame.Do("wait 1.2");
		Assert.Contains("[VICTORY]", debrief);
		Assert.Contains("PURPLE HEART", debrief);
		Assert.Contains("FINAL SCORE: 100", debrief);
		// A victory from a fresh save awards 120 XP, which is then the whole total.
		Assert.Contains("XP +120  TOTAL XP: 120", debrief);
		Assert.Contains("LOOT: ", debrief);
		Assert.True(SoundMgr.S.themeVictorySource.isPlaying);
		// Left at once: the loot is in the library all the same.
		string menu = TestGame.Do("tap Debrief LevelSelectTapped", "wait 4");
		Assert.True(SoundMgr.S.themeMainSource.isPlaying);
		Assert.Contains("XP: 120", menu);
		Assert.Equal(1, MainMenuManager.S.medalsGO.transform.childCount);
		Assert.DoesNotContain("PURPLE HEART", menu);
		Assert.Equal(library + 1, The.S.deckMgr.libraryList.Count);

		// Boot(false) keeps the save, so the XP, the medal and the loot card must all survive the
		// restart.
		TestGame.Boot(false);
		Assert.DoesNotContain("Bootstrap/Reload", TestGame.Do());
		menu = TestGame.Do("tap Title TitleScreenTapped", "wait 1", "tap MainMenu TitleScreenTapped", "wait 2");
		Assert.Contains("XP: 120", menu);
		Assert.Equal(new[] { "purple_heart" }, MedalMgr.S.medalsWon[EnemyCommander.CplKrak]);
		Assert.Equal(1, MainMenuManager.S.medalsGO.transform.childCount);
		Assert.Equal(library + 1, The.S.deckMgr.libraryList.Count);
	}

	[Fact]
	public void EachMedalIsSetByItsCheck() {
		ToBattle();
		MedalMgr medals = MedalMgr.S;
		Kill(Troop(Team.Human, LaneID.Tube));
		// A player troop killed in the tube sets neither medal.
		Assert.False(medals.isHoplite || medals.isBorderGuard);
		for(int i = 0; i < 4; i++) Kill(Troop(Team.Enemy, LaneID.Hallway));
		// Four enemy kills in the hallway are not yet enough; the fifth, in the tube, sets Master
		// Killer, Hoplite and Border Guard together.
		Assert.False(medals.isMasterKiller || medals.isHoplite || medals.isBorderGuard || medals.isInvader);
		Kill(Troop(Team.Enemy, LaneID.Tube));
		Assert.True(medals.isMasterKiller && medals.isHoplite && medals.isBorderGuard);
		for(int i = 0; i < 4; i++) Troop(Team.Human, LaneID.Tube);
		medals.CheckInvader();
		// Four player troops in the tube do not make Invader; one more in the hallway does.
		Assert.False(medals.isInvader);
		Troop(Team.Human, LaneID.Hallway);
		medals.CheckInvader();
		Assert.True(medals.isInvader);

		// The turn's re-deal of the enemy hand clears nothing
		BattleMgr.S.cardPileMgr.FinishLoadingYellowDeck();
		Assert.Equal(0, medals.squashedUnitsYellowTotal);
		for(int i = 0; i < 5; i++) medals.ClearedUnitEventHandler();
		// Five cleared units give Collector, and ten give Epic Collector.
		Assert.True(medals.isCollector && !medals.isEpicCollector);
		for(int i = 0; i < 5; i++) medals.ClearedUnitEventHandler();
		Assert.True(medals.isEpicCollector);

		BattleMgr.S.calculator.numeralsUsedThisOperation = 8;
		ScoreManager.S.CardSuccessfullyUsedEventHandler(CsvMgr.S.cardLookup["Grunt"]);
		// True Calculord needs nine numerals in the operation behind the used card; eight are not
		// enough.
		Assert.False(medals.isTrueCalculord);
		BattleMgr.S.calculator.numeralsUsedThisOperation = 9;
		ScoreManager.S.CardSuccessfullyUsedEventHandler(CsvMgr.S.cardLookup["Grunt"]);
		Assert.True(medals.isTrueCalculord);
		ScoreManager.S.TurnStartedEventHandler();
		BattleMgr.S.CommanderYellow.currentHp -= 10;
		ScoreManager.S.TurnStartedEventHandler();
		// A 10-point drop in the yellow commander's hit points between two turn starts sets Shock
		// and Awe.
		Assert.True(medals.isShockAndAwe);

		BattleMgr.S.CommanderYellow.currentHp = 0;
		medals.CommanderDeathEventHandler(BattleMgr.S.CommanderYellow);
		Assert.True(medals.isIndestructible && medals.isPerfectionist && medals.isBarbarian);
		Assert.False(medals.isPurpleHeart || medals.isEpicStarNerd);
		// The second death check re-evaluates the flags. After a used tactic, with the blue
		// commander at 3, yellow at -2 and a score of 1000, the first three flags turn off and the
		// other three turn on.
		medals.CardSuccessfullyUsedEventHandler(CsvMgr.S.cardLookup["Guerrilla Strike"]);
		BattleMgr.S.CommanderBlue.currentHp = 3;
		BattleMgr.S.CommanderYellow.currentHp = -2;
		ScoreManager.S.currentScore = 1000;
		medals.CommanderDeathEventHandler(BattleMgr.S.CommanderYellow);
		Assert.True(medals.isTactician && medals.isPurpleHeart && medals.isEpicStarNerd);
		Assert.False(medals.isIndestructible || medals.isPerfectionist || medals.isBarbarian);
	}

	[Fact]
	public void OverkillFromTheThirdKillAndPerfectionistScore() {
		ToBattle();
		ScoreManager score = ScoreManager.S;
		for(int i = 0; i < 2; i++) Kill(Troop(Team.Enemy, LaneID.Hallway));
		// Each of the first two kills scores 10; the third adds 12 and shows the overkill sprite.
		Assert.Equal(20, score.currentScore);
		Assert.True(score.overkillSprite.IsHidden());
		Kill(Troop(Team.Enemy, LaneID.Hallway));
		Assert.Equal(32, score.currentScore);
		Assert.False(score.overkillSprite.IsHidden());
		SpriteUtil.SpriteTapped(score.overkillSprite.gameObject);
		Assert.True(score.overkillSprite.IsHidden());
		BattleMgr.S.CommanderYellow.currentHp = 0;
		score.CommanderDeathEventHandler(BattleMgr.S.CommanderYellow);
		// The commander's death adds 50, taking the score from 32 to 82.
		Assert.Equal(82, score.currentScore);
		Assert.False(score.perfectionistSprite.IsHidden());
	}

	[Fact]
	public void XpLevelsUpAndDefeatAwardsNothing() {
		ToBattle();
		XPManager.S.AddXP(99);
		Assert.False(XPManager.S.isLevelUp);
		XPManager.S.AddXP(1);
		Assert.True(XPManager.S.isLevelUp);
		// The 100th XP point makes level 2; 99 points do not level up.
		Assert.Equal(2, XPManager.S.levelInfo.level);

		MedalMgr.S.isHoplite = true;
		GameMgr.S.CommanderDeathEventHandler(BattleMgr.S.CommanderBlue);
		string debrief = TestGame.Do("wait 5");
		Assert.Contains("[DEFEAT]", debrief);
		// A defeat adds no XP, so the total stays at the 100 given above, and the Hoplite flag set
		// by hand awards no medal.
		Assert.Contains("XP +0  TOTAL XP: 100", debrief);
		Assert.DoesNotContain("LOOT", debrief);
		Assert.Empty(MedalMgr.S.medalsAwardedThisBattle);
		Assert.Empty(MedalMgr.S.medalsWon[EnemyCommander.CplKrak]);
	}
}
