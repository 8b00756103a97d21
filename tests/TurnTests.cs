/*
 * Plays battles against Corporal Krak from an empty save, with the random seed fixed at 8, and
 * steers them through the singletons BattleMgr, Battlefield and CsvMgr. Deploy sets the current
 * team before each deployment, which is how the tests place enemy troops, and it returns the
 * newest troop. The tests cover a full human and enemy turn, the card piles across reshuffles,
 * movement, pushing and combat, the enemy's playbook choices, and the commander's opening line.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TurnTests {
	static string StartBattle() {
		TestGame.Boot();
		// Seed 8 fixes the random draws, so the labels and counts asserted below repeat from run
		// to run.
		UnityEngine.Random.seed = 8;
		return TestGame.Do("tap Title TitleScreenTapped", "wait 1", "tap MainMenu TitleScreenTapped", "wait 2",
			"tap MainMenu CplKrakTapped", "wait 2", "tap MainMenu BattleConfirmDeck2Tapped", "wait 5");
	}

	static TroopSprite Deploy(string cardName, LaneID laneID, Team team) {
		BattleMgr.S.turnMgr.currentTeam = team;
		Battlefield.S.DeployTroop(CsvMgr.S.cardLookup[cardName], laneID);
		// The last troop in ownedTroops is taken as the one just deployed, and the result is only
		// used for troop cards.
		return Battlefield.S.ownedTroops.Last();
	}

	[Fact]
	public void FightPlaysTheTurnThenTheEnemysAndDealsTheNext() {
		StartBattle();
		Deploy("Grunt", LaneID.Hallway, Team.Human);
		Deploy("Grunt", LaneID.Tube, Team.Human);
		// FIGHT typed twice: the dashboard's buttons are untouchable after the first, so one turn each
		string screen = TestGame.Do("tap Dashboard FightTapped", "tap Dashboard FightTapped", "wait 10");
		// Each team has exactly one turn counted, and control is back with the human.
		Assert.Equal(1, BattleMgr.S.turnMgr.currentTurnCounts[(int)Team.Human]);
		Assert.Equal(1, BattleMgr.S.turnMgr.currentTurnCounts[(int)Team.Enemy]);
		Assert.Contains("Human Grunt/label: \"Grunt 1/2 Hallway One\"", screen);
		Assert.Contains("CommanderYellow/hpText: \"24\"", screen);
		Assert.Matches("Enemy [^/]+/label: \"[^\"]+ Hallway (Four|Three)\"", screen);
		Assert.Equal(Team.Human, BattleMgr.S.turnMgr.currentTeam);
		// Six cards are discarded and six are shown in the hand: the played hand went to the
		// discard pile and a new hand was dealt.
		Assert.Equal(6, BattleMgr.S.cardPileMgr.discardPiles[Team.Human].Count);
		Assert.Equal(6, System.Text.RegularExpressions.Regex.Matches(screen, "CardHand/\\w+/cardNameText").Count);
		Assert.Matches("YellowBubble/YellowSpeech: \"[^\"]+\"", screen);
	}

	[Fact]
	public void TurnAfterTurnEachCardOfTheDeckIsDrawnDiscardedOrInTheHandOnce() {
		StartBattle();
		for(int turn = 0; turn < 5; turn++) {
			TestGame.Do("tap Calculator NumeralTapped \"Card 1\"");
			for(int i = 2; i <= 9; i++) TestGame.Do("tap Calculator AddTapped", "tap Calculator NumeralTapped \"Card " + i + "\"");
			// a card played late in the hand, so the deal after it reshuffles before reaching its slot
			TestGame.Do("touch BottomRight", "tap LaneButtonHallway Tapped", "tap Dashboard FightTapped", "wait 12");
			// The draw pile is read from the save under its tag rather than from memory, so this
			// also checks the saved piles after each turn.
			int draw = ES2.Load<List<string>>("Game?tag=cardPileMgr._drawPiles-Human").Count;
			// The deck holds 20 cards, so the draw pile, the discard pile and the 6-card hand must
			// always add up to 20, for example 8 + 6 + 6.
			Assert.Equal(20, draw + BattleMgr.S.cardPileMgr.discardPiles[Team.Human].Count + 6);
		}
	}

	[Fact]
	public void TroopsAdvancePushFightAndHitTheCommanders() {
		StartBattle();
		// With the AI off, the enemy takes no actions of its own, and only the pushes that the
		// test starts move troops.
		BattleMgr.S.AI.enabled = false;
		Engine.throwExceptions = true;
		TurnManager turns = BattleMgr.S.turnMgr;
		// Sealing the tube for the human team traps the Grunt deployed there.
		Battlefield.S.SealLane(LaneID.Tube, Team.Human);
		TroopSprite grunt = Deploy("Grunt", LaneID.Hallway, Team.Human);
		Deploy("Forward March", LaneID.Hallway, Team.Human);
		TroopSprite trapped = Deploy("Grunt", LaneID.Tube, Team.Human);
		turns.currentTeam = Team.Human;
		TestGame.Do("tap Dashboard FightTapped", "wait 3");
		// One zone on, one more pushed; the trapped tube holds its troop back from the commander.
		Assert.Equal(ZoneID.Two, grunt.zoneID);
		Assert.DoesNotContain(Battlefield.S.ownedTroops, t => t.card.cardName == "Forward March");
		Assert.Equal(LaneID.Tube, trapped.laneID);
		// Yellow's hp of 25 shows that no hit reached the enemy commander this turn.
		Assert.Equal(25, BattleMgr.S.CommanderYellow.currentHp);

		List<TroopSprite> killed = new List<TroopSprite>();
		System.Action<TroopSprite> onKill = killed.Add;
		TroopSprite.TroopKilledEvent += onKill;
		TroopSprite gungHo = Deploy("Gung-Ho", LaneID.Tube, Team.Enemy);
		// BeginPushingPhase is called directly, so it runs a push for the current team without a
		// FIGHT tap.
		turns.BeginPushingPhase();
		TestGame.Do("wait 3");
		TroopSprite.TroopKilledEvent -= onKill;
		// Engaged in the tube, the Gung-Ho stays and fights: 3 kills the Grunt, which strikes 1 back.
		Assert.Equal(new[] { trapped }, killed);
		Assert.Equal("Gung-Ho 3/1 Tube Zero", gungHo.label.Text);
		Assert.Equal(Team.Human, turns.currentTeam);

		turns.currentTeam = Team.Enemy;
		turns.BeginPushingPhase();
		TestGame.Do("wait 3");
		// Unity's overloaded == reports a destroyed component as null, so this shows the Gung-Ho
		// was removed in the enemy's push.
		Assert.True(gungHo == null);
		Assert.Equal(17, BattleMgr.S.CommanderBlue.currentHp);

		List<Commander> fallen = new List<Commander>();
		System.Action<Commander> onDeath = fallen.Add;
		Commander.CommanderDeathEvent += onDeath;
		// The second hit lands on a commander already past zero, and the death event must not fire
		// for it again.
		BattleMgr.S.CommanderYellow.TakeDamage(30);
		BattleMgr.S.CommanderYellow.TakeDamage(3);
		Commander.CommanderDeathEvent -= onDeath;
		Engine.throwExceptions = false;
		Assert.Equal(new[] { BattleMgr.S.CommanderYellow }, fallen);
		// An overkill hit is no perfectionist's
		Assert.False(MedalMgr.S.isPerfectionist);
		Assert.Contains("CommanderYellow/hpText: \"-5\"", TestGame.Do("wait 1"));
		// The yellow speech text afterwards is the retreat line.
		Assert.Equal("Retreat! Regroup! Report\nto no one!", BattleMgr.S.yellowSpriteText.Text);
	}

	[Fact]
	public void TheEnemyPlaysItsHandByPlaybookLaneAndMetaPoints() {
		StartBattle();
		List<string> played = new List<string>();
		System.Action<TroopSprite> onDeploy = t => played.Add(t.name + " " + t.laneID);
		TroopSprite.FinishedDeployingTroopSpriteEvent += onDeploy;
		List<string> tactics = new List<string>();
		System.Action<Card> onTactic = card => tactics.Add(card.cardName);
		Tactics.CardSuccessfullyUsedEvent += onTactic;
		// Both playbooks get the same four-card hand, so any difference in what is played comes
		// from the playbook alone.
		foreach(List<AI.HandPriority> playbook in new[] { EnemyCommandLibrary.mediumCommanderCommands, EnemyCommandLibrary.easyCommanderCommands }) {
			string[] hand = { "Grunt", "Guerrilla Strike", "Sharpshooter", "Reserve Squad" };
			for(int i = 0; i < hand.Length; i++) BattleMgr.S.cardHandYellow.transform.GetChild(i).GetComponent<CombatCardYellow>().Configure(hand[i]);
			GameMgr.S.enemyCommands = playbook;
			// Ending the combat phase passes the turn on, and the enemy's plays from the
			// configured hand come during the wait.
			BattleMgr.S.turnMgr.EndCombatPhase();
			TestGame.Do("wait 10");
		}
		TroopSprite.FinishedDeployingTroopSpriteEvent -= onDeploy;
		Tactics.CardSuccessfullyUsedEvent -= onTactic;
		// Meta 3 a turn: medium plays its MEDIUM cards first (a tactic too), easy only its LOW ones.
		Assert.Equal(new[] { "Enemy Grunt Hallway", "Enemy Grunt Hallway", "Enemy Reserve Squad Hallway" }, played);
		Assert.Equal(new[] { "Guerrilla Strike" }, tactics);
	}

	[Fact]
	public void TheEnemyCommanderSpeaksALineOfTheTableOnce() {
		string screen = StartBattle();
		Assert.Contains("YellowBubble/YellowSpeech: \"Corporal Krak reporting. You will not pass.\"", screen);
		Assert.Equal("Corporal Krak reporting.\nYou will not pass.", BattleMgr.S.yellowSpriteText.Text);
		// Once spoken, the line's row is gone from the dialog pool, so it cannot be picked again.
		Assert.DoesNotContain(CsvMgr.S.dialogPool, row => ((CsvDialog)row).quote.StartsWith("Corporal Krak"));
		Assert.DoesNotContain("YellowBubble", TestGame.Do("tap Dashboard FightTapped"));
		// A second battle_start request shows no bubble.
		The.S.speechMgr.Speak("battle_start", false);
		Assert.DoesNotContain("YellowBubble", TestGame.Do("wait 0.1"));
	}
}
