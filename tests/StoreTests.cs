/*
 * Drives the store screen from the title: a preview with a refused buy, a tapped purchase that
 * owns nothing until the test-only store binding completes it, and a restore of purchases.
 * OpenStore boots an empty save, walks to the store and returns its Store component, so tests can
 * check its sprites.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class StoreTests {
	static Store OpenStore() {
		TestGame.Boot();
		Assert.Contains("LONGBOW PACK", TestGame.Do("tap Title TitleScreenTapped", "wait 1", "tap MainMenu TitleScreenTapped", "wait 2", "tap MainMenu StoreTapped", "wait 1"));
		return Object.FindObjectOfType<Store>();
	}

	[Fact]
	public void StorePreviewsRefusesABuyAndReturnsToTheMenu() {
		OpenStore();
		Assert.Contains("Traxx Ram", TestGame.Do("tap Store TraxxPreviewTapped"));
		// With no purchase completed, the preview's buy shows the failure popup and closes the
		// preview.
		string screen = TestGame.Do("tap Store PreviewBuyButtonTapped", "wait 0.1");
		Assert.Contains("Purchase failed", screen);
		Assert.DoesNotContain("Traxx Ram", screen);
		screen = TestGame.Do("tap Store PopupOkButtonTapped", "tap Store MainMenuButtonTapped", "wait 1");
		Assert.Contains("Fancybot", screen);
		Assert.DoesNotContain("STORE", screen);
	}

	[Fact]
	public void OnlyAPaidPurchaseIsOwnedAndItIsSavedOnce() {
		Store store = OpenStore();
		// A tap on buy by itself owns nothing: there is no sku, no user_owns key, and the owned
		// sprite stays hidden.
		TestGame.Do("tap Store BlobBuyTapped", "wait 0.1");
		Assert.Empty(PersistenceMgr.S.ownedSkus);
		Assert.False(ES2.Exists("user_owns"));
		Assert.True(store.ownedBlobSprite.IsHidden());

		// The expected library is the current one plus the two Blob cards that the purchase should
		// add.
		List<string> library = new List<string>(The.S.deckMgr.libraryList) { "Blob Spawn", "Blob Tide" };
		// Completing the same sku twice must still leave one user_owns entry and add the cards
		// only once.
		StoreKitBinding.TestOnlyCompletePurchase("other_blob");
		StoreKitBinding.TestOnlyCompletePurchase("other_blob");
		Assert.Equal(new[] { "other_blob" }, ES2.LoadList<string>("user_owns"));
		Assert.Equal("test-receipt-other_blob", ES2.Load<string>("blob_receipt"));
		Assert.False(store.ownedBlobSprite.IsHidden());
		Assert.Equal(library, The.S.deckMgr.libraryList);
		// Reloading the library from the save must give the same list.
		The.S.deckMgr.LoadLibrary();
		Assert.Equal(library, The.S.deckMgr.libraryList);
		// A card added by command from a pack that was not bought stays out of the library.
		TestGame.Do("tap The AddCardToLibrary \"Traxx Rider\"");
		Assert.DoesNotContain("Traxx Rider", The.S.deckMgr.libraryList);
	}

	[Fact]
	public void RestoreShowsItsPopupsAndOwnsNothing() {
		OpenStore();
		// The restore popup appears at once and is gone after three seconds.
		Assert.Contains("Restoring complete.", TestGame.Do("tap Store RestorePurchasesButtonTapped"));
		Assert.DoesNotContain("Restoring", TestGame.Do("wait 3"));
		Assert.Empty(PersistenceMgr.S.ownedSkus);
	}
}
