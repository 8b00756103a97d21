/*
 * Walks the tutorial from the main menu with scripted taps and touches, checking its speech lines
 * and the troops it leaves on the field. It also checks that the tutorial ends at the main menu
 * and saves no game. Start fixes the seed, sets turbo mode and gives each numeral button the card
 * value n for Card n, so the calculator results are predictable. ToStep18 carries the first test
 * up to step 18.
 */
using UnityEngine;
using Xunit;

public class TutorialTests {
	const string Continue = "tap Tutorial Continue", Add = "tap Calculator AddTapped", Clear = "tap Calculator ClearTapped";

	static string N(int card) {
		return "tap Calculator NumeralTapped \"Card " + card + "\"";
	}

	// Steps 0 to 17, then 18's three clears
	static readonly string[] ToStep18 = { Continue, Continue, N(1), Add, N(2), Clear, N(1), "tap Calculator MultiplyTapped", N(2), Clear,
		N(3), "tap Calculator SubtractTapped", N(1), Clear, "touch BottomRight", Continue, "tap LaneButtonTube Tapped", Continue };

	// The tutorial from the main menu; numeral Card n is n
	static string Start(bool turbo) {
		TestGame.Boot();
		TestGame.Do("tap Title TitleScreenTapped", "wait 1");
		PersistenceMgr.S.isTurboMode = turbo;
		UnityEngine.Random.seed = 3;
		TestGame.Do("tap MainMenu TutorialTapped", "wait 5");
		// The numerals are set only after the tutorial scene has loaded, since the buttons are
		// found by name there.
		for(int i = 1; i <= 9; i++) Program.Find("Card " + i).GetComponent<NumeralButton>().card = i;
		return TestGame.Do("wait 1");
	}

	[Fact]
	public void TheTutorialLeadsThroughATurnAndEndsAtTheMainMenu() {
		Assert.Contains("YellowSpeech: \"Welcome to boot camp recruit! Tap to continue.\"", Start(false));
		TestGame.Do(ToStep18);
		// After the three clears, 9 × 8 = 72 answers the step that asks for a number of 8 or more.
		TestGame.Do(Clear, Clear, Clear, N(9), "tap Calculator MultiplyTapped", N(8), "wait 1", "touch BottomRight", "tap LaneButtonTube Tapped",
			Continue, Add, N(1), Add, N(2), Continue, "touch TopLeft", "tap LaneButtonHallway Tapped");
		// Four more hallway Grunts from the other hand slots make five together with the TopLeft
		// one.
		foreach(string slot in new[] { "TopCenter", "TopRight", "BottomLeft", "BottomCenter" }) TestGame.Do("touch " + slot, "tap LaneButtonHallway Tapped");
		string screen = TestGame.Do("wait 1");
		Assert.Contains("Gung-Ho 3/2 Tube Zero", screen);
		Assert.Equal(5, System.Text.RegularExpressions.Regex.Matches(screen, "Grunt 1/2 Hallway").Count);
		Assert.Contains("\"Well done! Tap FIGHT to end your turn.\"", screen);
		screen = TestGame.Do("tap Dashboard FightTapped", "wait 3", Continue, "wait 5");
		Assert.Contains("\"Boot camp is over recruit! Tap to continue.\"", screen);
		Assert.Contains("troopBucketGO/Enemy ", screen);
		screen = TestGame.Do(Continue, "wait 1");
		Assert.Contains("Menus/MainMenu/CommanderMenu/Fancybot", screen);
		Assert.False(TutorialManager.ACTIVE);
		Assert.True(PersistenceMgr.S.tutorialPointsGot);
		// The tutorial battle leaves no Game save behind.
		Assert.False(ES2.Exists("Game"));
	}

	[Fact]
	public void AWrongActionLeavesTheStepStep18CountsClearsTurboSkipsTheWaits() {
		Start(true);
		// A numeral, a Clear and a touch out of turn do not advance the step, and Continue still
		// brings its next line.
		string screen = TestGame.Do(N(1), Clear, "touch TopLeft", Continue);
		Assert.Contains("\"Fancybot is your foe today: bring its hit points to zero. Tap to continue.\"", screen);
		// Multiply, given in place of Add, leaves the tutorial on its Add instruction.
		screen = TestGame.Do(Continue, N(1), "tap Calculator MultiplyTapped", Continue);
		Assert.Contains("\"Tap Add.\"", screen);
		screen = TestGame.Do(Add, N(2), Clear, N(1), "tap Calculator MultiplyTapped", N(2), Clear, N(3), "tap Calculator SubtractTapped", N(1), Clear, "touch TopLeft");
		Assert.Contains("\"Your hand holds your troops. Tap the Gung-Ho card.\"", screen);
		// A touch on the wrong card opens no expanded card.
		Assert.DoesNotContain("ExpandedCard", screen);
		screen = TestGame.Do("touch BottomRight", Continue, "tap LaneButtonTube Tapped", Continue, Continue, Clear, Clear);
		// Two clears leave step 18 on its practise line, and the third clear moves it on.
		Assert.Contains("\"Practise: make three numbers of your own and tap Clear after each.\"", screen);
		Assert.Contains("\"Now make a number of 8 or more. Tap a numeral.\"", TestGame.Do(Clear));
	}
}
