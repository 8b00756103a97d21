/*
 * Each test boots into a battle against Fancybot with deck 1 and overwrites the first numerals'
 * values. It then drives the calculator by screen taps or direct calls and checks the running
 * value, allocatedPoints, numeral states and score. Numeral finds a button by its 1-based "Card N"
 * name, and Tap passes slots straight to TapNumeralButton.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Slot = Calculator.CardSlot;

public class CalculatorTests {
	// A battle against Fancybot with deck 1, started from the menu; the first slots' numerals get
	// the values given
	static Calculator Battle(params int[] numerals) {
		TestGame.Boot();
		TestGame.Do("tap Title TitleScreenTapped", "wait 1", "tap MainMenu TitleScreenTapped", "wait 2",
			"tap MainMenu FancybotTapped", "wait 2", "tap MainMenu BattleConfirmDeck1Tapped", "wait 5");
		Calculator calculator = BattleMgr.S.calculator;
		// Numeral objects are numbered from 1, so index 0 sets "Card 1".
		for(int i = 0; i < numerals.Length; i++) Numeral(i + 1).card = numerals[i];
		return calculator;
	}

	static NumeralButton Numeral(int slot) {
		return Program.Find("Card " + slot).GetComponent<NumeralButton>();
	}

	static void Tap(Calculator calculator, params Slot[] slots) {
		foreach(Slot slot in slots) calculator.TapNumeralButton(slot);
	}

	[Fact]
	public void NumeralsWithAddAndMultiplyMakeTheRunningValueAndClearBringsThemBack() {
		Battle(4, 5, 3);
		Assert.Equal(9, Object.FindObjectsOfType<NumeralButton>().Length);
		string screen = TestGame.Do("tap Calculator NumeralTapped \"Card 1\"", "tap Calculator AddTapped");
		Assert.Contains("Operand 1: \"4\"", screen);
		Assert.Contains("Add sign: \"+\"", screen);
		Assert.Contains("Card 1: [numeral_used]", screen);
		screen = TestGame.Do("tap Calculator NumeralTapped \"Card 2\"", "tap Calculator MultiplyTapped", "tap Calculator TapNumeralButton TopRight");
		// (4 + 5) × 3 = 27: the third numeral is tapped through the TopRight slot.
		Assert.Contains("Operand 1: \"27\"", screen);
		screen = TestGame.Do("tap Calculator ClearTapped");
		Assert.DoesNotContain("Operand 1", screen);
		Assert.Contains("Card 1: [numeral]", screen);
	}

	[Fact]
	public void OperationsNeedARunningValueAndPastTheDisplayItOverloads() {
		Calculator calculator = Battle(9, 2, 9, 9, 5);
		calculator.AddTapped();
		Tap(calculator, Slot.TopLeft, Slot.TopCenter);
		calculator.SubtractTapped();
		Tap(calculator, Slot.TopLeft, Slot.TopCenter);
		// The expected 7 is the first numeral's 9 less the second numeral's 2.
		Assert.Equal(7, calculator.allocatedPoints);
		calculator.MultiplyTapped();
		Tap(calculator, Slot.TopRight);
		calculator.MultiplyTapped();
		Tap(calculator, Slot.MiddleLeft);
		// 7 × 9 = 63, then 63 × 9 = 567; the test expects that product to overload the fourth
		// numeral and drop the points to 0.
		Assert.Equal(0, calculator.allocatedPoints);
		Assert.False(Numeral(4).overloadSprite.IsHidden());
		calculator.AddTapped();
		Tap(calculator, Slot.MiddleCenter);
		// While the display is overloaded, tapping the fifth numeral leaves it enabled; after
		// Clear the same tap gives its value, 5.
		Assert.Equal(NumeralButton.State.Enabled, Numeral(5).state);
		calculator.ClearTapped();
		Assert.True(Numeral(4).overloadSprite.IsHidden());
		Tap(calculator, Slot.MiddleCenter);
		Assert.Equal(5, calculator.allocatedPoints);
	}

	[Fact]
	public void SpentNumeralsArePurgedAndDealtAgainAndSpendingAllIsACalculord() {
		Calculator calculator = Battle(1, 1, 1, 1, 1, 1, 1, 1, 1);
		NumeralButton locked = Numeral(9);
		locked.locked = true;
		Tap(calculator, Slot.TopLeft);
		calculator.AddTapped();
		Tap(calculator, Slot.TopCenter);
		// as the deployment of a card costing 1 does
		calculator.CardSuccessfullyUsedEventHandler(null);
		calculator.SpendPoints(1);
		// Two ones added make 2, and spending 1 leaves 1; the first numeral, once spent, is gone
		// from the calculator.
		Assert.Equal(1, calculator.allocatedPoints);
		Assert.Null(Numeral(1));
		// The loop taps slots 2 through 8, with an Add before each, so every remaining numeral
		// joins the operation.
		for(int slot = 2; slot < 9; slot++) { calculator.AddTapped(); Tap(calculator, (Slot)slot); }
		calculator.CardSuccessfullyUsedEventHandler(null);
		Assert.Equal(25, ScoreManager.S.currentScore);
		Assert.Contains("CALCULORD +25", TestGame.Do("screen"));
		// A second card from the points left spends no numerals: no second bonus
		calculator.CardSuccessfullyUsedEventHandler(null);
		Assert.Equal(25, ScoreManager.S.currentScore);
		// The locked numeral stays hidden until the next turn's deal, which brings back nine
		// buttons with it in slot 9 and enabled.
		Assert.False(locked.gameObject.activeSelf);
		calculator.TurnStartedEventHandler();
		Assert.Equal(9, Object.FindObjectsOfType<NumeralButton>().Length);
		Assert.Same(locked, Numeral(9));
		Assert.Equal(NumeralButton.State.Enabled, locked.state);
	}

	[Fact]
	public void TurnAfterTurnTheFoesLockedNumeralsAreOnTheCalculatorOnceAtMost() {
		Calculator calculator = Battle();
		for(int turn = 0; turn < 12; turn++) {
			// every numeral spent on a card, then the next turn's deal
			for(int slot = 0; slot < 9; slot++) { calculator.AddTapped(); Tap(calculator, (Slot)slot); }
			calculator.CardSuccessfullyUsedEventHandler(null);
			calculator.TurnStartedEventHandler();
			// After any turn's deal, at most two locked numerals may be on the calculator.
			Assert.InRange(System.Array.FindAll(Object.FindObjectsOfType<NumeralButton>(), n => n.locked).Length, 0, 2);
		}
	}

	[Fact]
	public void TheDeckIsTheChosenDecksSavedNumeralsOrTheDefaultOnesAndTheFoesLockedOnes() {
		Calculator calculator = Battle();
		Assert.Equal(20, calculator.deck.Count);
		The.S.deckMgr.SaveDeck(new List<string> { "7", "8" }, "deck2Numerals");
		SaveLoad.SaveString(SaveKeys.playerprCurrentDeckName, "deck2");
		TestGame.Do("wait 1");
		calculator.Reset();
		// Reset rebuilds the deck from deck 2's saved "7" and "8", followed by "1" and "2", which
		// the test name counts as the foe's locked numerals.
		Assert.Equal(new[] { "7", "8", "1", "2" }, calculator.deck);
	}
}
