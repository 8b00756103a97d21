/*
 * Boots the game, walks the menus into a battle against Cpl. Krak with deck 2, and reads the
 * opening screen. The player's six hand cards must all come from deck 2's rows. The screen must
 * also show four yellow card backs, both commanders' hit points and a zero score. It then checks
 * that dealing an already placed enemy card again keeps its position and scale, and that resetting
 * the hand sends six cards to the human discard pile.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BattleStartTests {
	[Fact]
	public void Deck2StartsTheBattleWithBothHandsAndHitPoints() {
		TestGame.Boot();
		string screen = TestGame.Do("tap Title TitleScreenTapped", "wait 1", "tap MainMenu TitleScreenTapped", "wait 2",
			"tap MainMenu CplKrakTapped", "wait 2", "tap MainMenu BattleConfirmDeck2Tapped", "wait 5");
		string[] deck2 = CsvMgr.S.decks.Cast<CsvDeck>().Where(row => row.deck_name == "deck2").Select(row => row.card).ToArray();
		// Each match captures the quoted name of one card under CardHand.
		MatchCollection names = Regex.Matches(screen, @"CardHand/\w+/cardNameText: ""([^""]+)""");
		Assert.Equal(6, names.Count);
		Assert.All(names, name => Assert.Contains(name.Groups[1].Value, deck2));
		Assert.Equal(6, Regex.Matches(screen, @"CardHand/\w+/costText\w+: ""\d+""").Count);
		Assert.Equal(4, Regex.Matches(screen, @"CardHandYellow/\w+/cardBackSprite: \[Card_BG\]").Count);
		Assert.Contains("CommanderBlue/hpText: \"20\"", screen);
		Assert.Contains("CommanderYellow/hpText: \"25\"", screen);
		Assert.Contains("SCORE: 0", screen);
		Assert.Equal(7, Object.FindObjectsOfType<Zone>().Length);

		GameObject enemyCard = Program.Find("CardHandYellow/TopLeft");
		enemyCard.transform.localPosition = new Vector3(-100, 0, 0);
		BattleMgr.S.cardHandYellow.DealCard(enemyCard, CardHandYellow.CardSlot.TopLeft);
		TestGame.Do("wait 1");
		Assert.Equal(new Vector3(-100, 0, 0), enemyCard.transform.localPosition);
		Assert.Equal(Vector3.one, enemyCard.transform.localScale);

		BattleMgr.S.cardHand.Reset();
		Assert.Equal(6, BattleMgr.S.cardPileMgr.discardPiles[Team.Human].Count);
	}
}
