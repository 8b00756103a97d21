/*
 * Each test opens the deck editor from the title and drives it by touches and taps. Card counts
 * are read from the screen's "xN" and stat labels or from deckMgr. Touching a card moves one copy
 * between library and deck, and saving then loading, with or without a restart, must give back
 * what was saved.
 */
using System.Linq;
using Xunit;

public class DeckEditorTests {
	static string Open() {
		return TestGame.Do("tap Title TitleScreenTapped", "wait 1", "tap MainMenu TitleScreenTapped", "wait 2", "tap MainMenu DeckEditorTapped", "wait 1");
	}

	[Fact]
	public void TouchedCardIsSavedAndLoadedAfterARestart() {
		TestGame.Boot();
		string screen = Open();
		Assert.Contains("Library/Grunt: \"x4\"", screen);
		Assert.Contains("Deck/Grunt: \"x4\"", screen);
		Assert.Contains("deckStatsTotalCountLabel: \"20\"", screen);
		// Touching a library card moves one copy into the deck. After saving and a restart that
		// keeps the save, deck 1 loads with 5 Grunts and the library shows 3.
		TestGame.Do("touch Library/Grunt/Card", "tap DeckEditor SaveDeckButtonTapped", "tap DeckEditor SaveDeckOKTapped", "wait 2");
		TestGame.Boot(false);
		Open();
		screen = TestGame.Do("tap DeckEditor LoadDeckButtonTapped", "tap DeckEditor LoadDeck1ButtonTapped", "tap DeckEditor LoadChosenDeckOKTapped");
		Assert.Contains("Library/Grunt: \"x3\"", screen);
		Assert.Contains("Deck/Grunt: \"x5\"", screen);
		int cards = The.S.deckMgr.libraryList.Count;
		// Reassigning the library list to itself must leave its length unchanged after three
		// seconds of play.
		The.S.deckMgr.libraryList = The.S.deckMgr.libraryList;
		TestGame.Do("wait 3");
		Assert.Equal(cards, The.S.deckMgr.libraryList.Count);
	}

	[Fact]
	public void TransferMovesOneCopyAndCountsTheDeck() {
		TestGame.Boot();
		Open();
		string screen = TestGame.Do("touch \"Deck/Medic Dispatch/Card\"", "touch \"Library/Blitz Push/Card\"", "touch \"Library/Blitz Push/Card\"");
		// Once its last deck copy moves out, Medic Dispatch's deck row disappears; two touches do
		// the same to Blitz Push in the library.
		Assert.DoesNotContain("Deck/Medic Dispatch:", screen);
		Assert.Contains("Library/Medic Dispatch: \"x3\"", screen);
		Assert.DoesNotContain("Library/Blitz Push:", screen);
		Assert.Contains("Deck/Blitz Push: \"x2\"", screen);
		Assert.Contains("deckStatsPushCountLabel: \"4\"", screen);
		Assert.Contains("deckStatsTacticCountLabel: \"1\"", screen);
		screen = TestGame.Do("tap DeckEditor NumberEditorButtonTapped", "touch NumeralDeck/5/Card");
		// Touching numeral 5 in the numeral deck leaves one copy on each side.
		Assert.Contains("NumeralDeck/5: \"x1\"", screen);
		Assert.Contains("NumeralLibrary/5: \"x1\"", screen);
	}

	[Fact]
	public void SortStepsThroughRoleTypeAlphaCost() {
		TestGame.Boot();
		Open();
		UIScrollList deck = Program.Find("Deck").GetComponent<UIScrollList>();
		foreach(string first in new[] { "Grunt,Gung-Ho,Scout Buggy", "Grunt,Gung-Ho,Reserve Squad", "Forward March,Grunt,Guerrilla Strike", "Grunt,Forward March,Gung-Ho" }) {
			// Each expected prefix of deck names is checked before the tap that switches to the
			// next sort.
			Assert.StartsWith(first, string.Join(",", Enumerable.Range(0, deck.Count).Select(i => deck.GetItem(i).name)));
			TestGame.Do("tap DeckEditor SortTapped");
		}
		Assert.Contains("SORT: DUTY", Program.Screen());
	}

	[Fact]
	public void SavedShorterDeckLoadsAsSavedAfterACancel() {
		TestGame.Boot();
		Open();
		TestGame.Do("tap DeckEditor LoadDeckButtonTapped", "tap DeckEditor LoadDeck2ButtonTapped", "tap DeckEditor LoadChosenDeckOKTapped", "touch Deck/Grunt/Card", "touch Deck/Grunt/Card");
		TestGame.Do("tap DeckEditor SaveDeckButtonTapped", "tap DeckEditor SaveDeckOKTapped", "wait 2");
		Assert.True(PersistenceMgr.S.editedDeck2);
		// Cancelling the chosen deck returns to the deck choice instead of loading deck 1.
		string screen = TestGame.Do("tap DeckEditor LoadDeckButtonTapped", "tap DeckEditor LoadDeck1ButtonTapped", "tap DeckEditor LoadChosenDeckCancelTapped");
		Assert.Contains("LOAD DECK 1, 2 OR 3?", screen);
		screen = TestGame.Do("tap DeckEditor PopupCancelTapped", "tap DeckEditor LoadDeckButtonTapped", "tap DeckEditor LoadDeck2ButtonTapped", "tap DeckEditor LoadChosenDeckOKTapped");
		// Both the reloaded screen and the stored deck 2 lack the two Grunts removed before
		// saving.
		Assert.DoesNotContain("Deck/Grunt:", screen);
		Assert.Equal(18, The.S.deckMgr.LoadDeck("deck2").Count);
	}
}
