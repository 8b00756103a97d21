/*
 * Each test boots into a battle against Cpl. Krak with deck 2, puts a chosen card into a hand slot
 * and sets values on the first numerals. It then plays cards by touches and lane taps, or calls
 * Tactics.Play directly. It checks troop labels, remaining points, discard piles, absent lane
 * buttons and what each tactic does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayCardTests {
	// A battle from the start; the hand slot holds the card and the first numerals have the values
	static void Battle(string slot, string cardName, params int[] numerals) {
		TestGame.Boot();
		TestGame.Do("tap Title TitleScreenTapped", "wait 1", "tap MainMenu TitleScreenTapped", "wait 2",
			"tap MainMenu CplKrakTapped", "wait 2", "tap MainMenu BattleConfirmDeck2Tapped", "wait 5");
		CombatCard card = Program.Find("CardHand/" + slot).GetComponent<CombatCard>();
		// The looked-up card replaces the dealt one, and Redraw brings the slot's shown text in
		// line with it.
		card.card = CsvMgr.S.cardLookup[cardName];
		card.Redraw();
		for(int i = 0; i < numerals.Length; i++) Program.Find("Card " + (i + 1)).GetComponent<NumeralButton>().card = numerals[i];
	}

	static TroopSprite Troop(Team team, string cardName, LaneID lane) {
		// The current team is switched only for the DeployTroop call; the new troop is read as the
		// last in ownedTroops.
		BattleMgr.S.turnMgr.currentTeam = team;
		Battlefield.S.DeployTroop(CsvMgr.S.cardLookup[cardName], lane);
		BattleMgr.S.turnMgr.currentTeam = Team.Human;
		return Battlefield.S.ownedTroops[Battlefield.S.ownedTroops.Count - 1];
	}

	[Fact]
	public void ATouchedUnitCardIsEnlargedThenDeployedInTheTappedLanePaidAndDiscarded() {
		Battle("TopLeft", "Grunt", 4, 5);
		string screen = TestGame.Do("tap Calculator NumeralTapped \"Card 1\"", "tap Calculator AddTapped",
			"tap Calculator NumeralTapped \"Card 2\"", "touch TopLeft");
		Assert.Contains("ExpandedCard/Card/cardNameText: \"Grunt\"", screen);
		Assert.True(DeploymentManager.S.didSelect);
		screen = TestGame.Do("tap LaneButtonHallway Tapped", "wait 1");
		Assert.Contains("Human Grunt/label: \"Grunt 1/2 Hallway Zero\"", screen);
		// 4 + 5 = 9 points, and 7 remain after deploying the Grunt, so it costs 2.
		Assert.Contains("Operand 1: \"7\"", screen);
		Assert.Contains("SCORE:", screen);
		Assert.DoesNotContain("CardHand/TopLeft", screen);
		Assert.DoesNotContain("ExpandedCard", screen);
		Assert.Contains(BattleMgr.S.cardPileMgr.discardPiles[Team.Human], go => go.name == "TopLeft");
	}

	[Fact]
	public void TooDearDeploysNothingTheTubeCostsTwoMoreCancelPutsItBackDisabledCardsTakeNoTap() {
		Battle("TopLeft", "Grunt", 3, 1);
		TestGame.Do("tap Calculator NumeralTapped \"Card 1\"", "touch TopLeft", "tap LaneButtonTube Tapped");
		Assert.Empty(Battlefield.S.ownedTroops);
		// Only the first numeral, 3, is allocated, and the tube needs two more than the Grunt's 2,
		// so nothing is deployed and no points are taken.
		Assert.Equal(3, Calculator.S.allocatedPoints);
		// The test reads an ArgumentException from Program.Find as the lane button being absent.
		Assert.Throws<ArgumentException>(() => Program.Find("LaneButtonTube"));
		TestGame.Do("touch TopLeft");
		DeploymentManager.S.CancelDeployment();
		Assert.Null(DeploymentManager.S.nextCardToDeploy);
		Assert.False(DeploymentManager.S.expandedCard.isVisible);
		Assert.Throws<ArgumentException>(() => Program.Find("LaneButtonTube"));
		BattleMgr.S.cardHand.DisableAllCards();
		TestGame.Do("touch TopLeft");
		// A disabled card ignores the touch, so nothing is selected.
		Assert.False(DeploymentManager.S.didSelect);
		BattleMgr.S.cardHand.EnableAllCards();
		string screen = TestGame.Do("tap Calculator AddTapped", "tap Calculator NumeralTapped \"Card 2\"", "touch TopLeft", "tap LaneButtonTube Tapped");
		Assert.Contains("\"Grunt 1/2 Tube Zero\"", screen);
		// Adding the second numeral makes 3 + 1 = 4, exactly the Grunt's 2 plus the tube's 2.
		Assert.Equal(0, Calculator.S.allocatedPoints);
		// FIGHT ends the deployment: the picked card is put back
		TestGame.Do("touch TopCenter", "tap Dashboard FightTapped");
		Assert.Null(DeploymentManager.S.nextCardToDeploy);
		Assert.Throws<ArgumentException>(() => Program.Find("LaneButtonHallway"));
	}

	[Fact]
	public void ATacticCardPlaysItsEffectInTheTappedLane() {
		Battle("TopLeft", "Guerrilla Strike", 9);
		Troop(Team.Enemy, "Shield Bearer", LaneID.Hallway);
		Troop(Team.Human, "Grunt", LaneID.Hallway);
		string screen = TestGame.Do("tap Calculator NumeralTapped \"Card 1\"", "touch TopLeft", "tap LaneButtonHallway Tapped", "wait 0.5");
		Assert.Contains("Tactics/guerrillaStrike/Sprite: [guerrillaStrike]", screen);
		screen = TestGame.Do("wait 2");
		Assert.Contains("\"Shield Bearer 1/1 Hallway Five\"", screen);
		Assert.Contains("\"Grunt 1/2 Hallway Zero\"", screen);
		Assert.DoesNotContain("CardHand/TopLeft", screen);
		// The strike costs 7 of the 9 points, while the player's own Grunt in the lane keeps its
		// label.
		Assert.Equal(2, Calculator.S.allocatedPoints);
	}

	[Fact]
	public void EachTacticHitsHealsSealsOrDiscardsWhatItsNameSays() {
		Battle("TopLeft", "Grunt");
		List<string> used = new List<string>();
		// The listener records each tactic reported as used, so the six plays can be counted.
		Action<Card> listener = card => used.Add(card.cardName);
		Tactics.CardSuccessfullyUsedEvent += listener;
		// Unit cards in the enemy hand are counted before any tactic, to compare with the squashed
		// total afterwards.
		int units = Array.FindAll(BattleMgr.S.cardHandYellow.GetComponentsInChildren<CombatCardYellow>(), c => c.card != null && c.card.role == CardRole.UNIT).Length;
		TroopSprite enemyHall = Troop(Team.Enemy, "Shield Bearer", LaneID.Hallway), enemyTube = Troop(Team.Enemy, "Shield Bearer", LaneID.Tube);
		TroopSprite ownHall = Troop(Team.Human, "Shield Bearer", LaneID.Hallway), ownTube = Troop(Team.Human, "Grunt", LaneID.Tube);
		foreach(string tactic in new[] { "Strafing Run", "Medic Dispatch", "Orbital Phaser", "Tube Seal", "Psychic Assault", "Unstable Phaser" }) {
			// Three damage to the player's hallway Shield Bearer gives Medic Dispatch something to
			// heal.
			if(tactic == "Medic Dispatch") ownHall.TakeDamage(3);
			BattleMgr.S.tactics.Play(CsvMgr.S.cardLookup[tactic], tactic == "Orbital Phaser" ? LaneID.Tube : LaneID.Hallway, Team.Human);
			TestGame.Do("wait 3");
			if(tactic == "Strafing Run") Assert.Equal(new[] { 2, 2, 4, 2 }, new[] { enemyHall.healthPoints, enemyTube.healthPoints, ownHall.healthPoints, ownTube.healthPoints });
			// Medic Dispatch brings the player's Shield Bearer from 1 back to 4 and leaves the
			// enemy's at 2.
			if(tactic == "Medic Dispatch") Assert.Equal(new[] { 2, 4 }, new[] { enemyHall.healthPoints, ownHall.healthPoints });
		}
		Tactics.CardSuccessfullyUsedEvent -= listener;
		// Destroyed Unity objects compare equal to null, so both tube troops must be gone, while
		// the hallway pair share one fate.
		Assert.True(enemyTube == null && ownTube == null);
		Assert.True((enemyHall == null) == (ownHall == null));
		Assert.Single(Battlefield.S.tubeSeals[Team.Enemy]);
		Assert.Equal(-184.67f, Battlefield.S.tubeSeals[Team.Enemy][0].transform.localPosition.y, 2);
		Assert.Empty(Battlefield.S.tubeSeals[Team.Human]);
		Assert.True(BattleMgr.fuseBlown);
		Assert.DoesNotContain("CardHandYellow/", TestGame.Do("screen"));
		Assert.Equal(units, MedalMgr.S.squashedUnitsYellowTotal);
		Assert.Equal(6, used.Count);

		CombatCard[] hand = BattleMgr.S.cardHand.GetComponentsInChildren<CombatCard>();
		// Played by the enemy, Psychic Assault makes every card in the player's hand run its
		// discard and flashback animations.
		BattleMgr.S.tactics.Play(CsvMgr.S.cardLookup["Psychic Assault"], LaneID.Hallway, Team.Enemy);
		Assert.All(hand, c => Assert.Equal("anim_card_hand_discard", c.GetComponent<tk2dAnimatedSprite>().spriteAnimator.CurrentClip.name));
		Assert.All(hand, c => Assert.StartsWith("anim_card_hand_flashback_single_", c.flashbackAnimator.CurrentClip.name));
	}
}
