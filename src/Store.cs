/*
 * Runs the in-app store screen. It slides in, shows which packs the player owns, previews a pack's
 * cards, and starts purchases or restores through StoreKitBinding. Results arrive as
 * StoreKitManager events, which are hooked only while the object is enabled, and all of them are
 * shown in one shared popup. A successful purchase adds the SKU to the ES2-saved "user_owns" list
 * and saves its receipt. It then re-reads that list to show the owned badges and adds the pack's
 * cards to the library. The product list is fetched once and cached, and its descriptions become
 * the purchase success messages.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Store : MonoBehaviour
{
	public List<GameObject> previewCardPlaceholderGOs;
	public GameObject previewPanelGO;
	public PackedSprite ownedTraxxSprite, ownedAndoroidSprite, ownedBlobSprite;
	public PackedSprite ownedCaptSprite, ownedPanzerSprite, ownedFunClubSprite, popupOwnedSprite;
	public GameObject popupPanelGO;
	public SpriteText popupLabel;
	public Spinner spinner;

	private string _currentSku;
	/// <summary>
	/// Maps each known SKU to its product description from the store. productListReceivedEvent
	/// fills it and purchaseSuccessful uses it as the success popup text, so it stays null until
	/// the product list arrives.
	/// </summary>
	private Dictionary<string, string> _dlc;
	/// <summary>
	/// Cached product list. While it is null, Show requests product data again on every open.
	/// </summary>
	private List<StoreKitProduct> _storeKitProducts;
	private bool _canMakePayments;
	/// <summary>
	/// purchaseSuccessful sets this true when it shows its message. delayedHidePopupMessage checks
	/// it and clears it, and Buy resets it to false before each purchase.
	/// </summary>
	private bool _displayingPurchaseSuccessMessage;
	private List<string> _ownedProducts;


	/// <summary>
	/// Write-only. Each SKU found in the assigned list shows its owned badge; badges are only shown
	/// here, never hidden.
	/// </summary>
	public List<string> owners
	{
		set
		{
			if( value.Contains( "traxx_pack" ) )
				ownedTraxxSprite.Show();

			if( value.Contains( "emoticard_pack" ) )
				ownedAndoroidSprite.Show();

			if( value.Contains( "other_blob" ) )
				ownedBlobSprite.Show();

			if( value.Contains( "capt_pack" ) )
				ownedCaptSprite.Show();

			if( value.Contains( "panzer_pack" ) )
				ownedPanzerSprite.Show();

			if( value.Contains( "fun_club" ) )
				ownedFunClubSprite.Show();
		}
	}


	public void OnEnable()
	{
		// These handlers exist only while the object is enabled, because OnDisable removes the
		// same set. StoreKit results that arrive while the store is disabled are not handled by
		// this class.
		StoreKitManager.productListReceivedEvent += productListReceivedEvent;
		StoreKitManager.productListRequestFailedEvent += productListRequestFailed;
		StoreKitManager.purchaseFailedEvent += purchaseFailed;
		StoreKitManager.purchaseSuccessfulEvent += purchaseSuccessful;
		StoreKitManager.purchaseCancelledEvent += purchaseCancelled;
		StoreKitManager.productPurchaseAwaitingConfirmationEvent += productPurchaseAwaitingConfirmationEvent;
		StoreKitManager.restoreTransactionsFailedEvent += restoreTransactionsFailed;
		StoreKitManager.restoreTransactionsFinishedEvent += restoreTransactionsFinished;
	}


	public void OnDisable()
	{
		StoreKitManager.productListReceivedEvent -= productListReceivedEvent;
		StoreKitManager.productListRequestFailedEvent -= productListRequestFailed;
		StoreKitManager.purchaseFailedEvent -= purchaseFailed;
		StoreKitManager.purchaseSuccessfulEvent -= purchaseSuccessful;
		StoreKitManager.purchaseCancelledEvent -= purchaseCancelled;
		StoreKitManager.productPurchaseAwaitingConfirmationEvent -= productPurchaseAwaitingConfirmationEvent;
		StoreKitManager.restoreTransactionsFailedEvent -= restoreTransactionsFailed;
		StoreKitManager.restoreTransactionsFinishedEvent -= restoreTransactionsFinished;
	}


	public void Awake()
	{
		// Preview card slots start hidden. DeckToRenderTexture.Show receives them when a preview
		// opens.
		for( int i=0; i<previewCardPlaceholderGOs.Count; i++ )
			previewCardPlaceholderGOs[i].SetActive( false );
	}


	public void Show()
	{
		Hide();

		SoundMgr.S.RestartLoopedTheme(SoundMgr.SoundName.ThemeMain);
		TouchableSprite.SetTouchAndSpriteText( true, this.gameObject );

		// Slides the store 14 units along z over half a second. MainMenuButtonTapped and
		// FunClubButtonTapped move it back by -14, so the two amounts must stay in step. When the
		// slide ends, EnableAllTouch is invoked on the background object.
		iTween.MoveAdd( gameObject, iTween.Hash( "amount", new Vector3( 0, 0, 14 ), "time", 0.5f, "easeType", Easing.Cubic.Out, "oncomplete", "EnableAllTouch", "oncompletetarget", BGManager.Instance.InGameObject ) );
		BGManager.Instance.InGameObject.animation.CrossFade( "store" );

		// make sure our owners are listed properly
		RefreshPurchaseStatuses();

		// request our list of products an a few other things only if we haven't already loaded them.
		// we do this to speed up the display of the store the second time its opened
		if( _storeKitProducts == null )
		{
			// Checked only on the first open, together with the product request; later opens reuse
			// the stored value.
			_canMakePayments = StoreKitBinding.canMakePayments();

			// The request is answered later through productListReceivedEvent or
			// productListRequestFailed. These SKU strings must match the ones compared in
			// productListReceivedEvent and purchaseSuccessful.
			StoreKitBinding.requestProductData( new string[] { "capt_pack", "other_blob", "emoticard_pack", "panzer_pack", "traxx_pack", "fun_club" } );
		}

		if( Config.debugModeUnlocked )
		{
			Debug.Log( "can make payments: " + _canMakePayments );

			if( _storeKitProducts != null )
				foreach( var prod in _storeKitProducts )
					Debug.Log( prod.title + ", " + prod.description + ", " + prod.formattedPrice );
		}
	}


	public void Hide()
	{
		BGManager.Instance.Hide();
	}


	public void RefreshPurchaseStatuses()
	{
		// Loads the saved owned list from ES2 under "user_owns". If the load gives null, an empty
		// list is used and no badge is shown.
		owners = ES2.LoadList<string>( "user_owns" ) ?? new List<string>();
	}


	#region UI Events

	public void RestorePurchasesButtonTapped()
	{
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
		Debug.Log( "Restoring purchases..." );
		// The result arrives through restoreTransactionsFinished or restoreTransactionsFailed,
		// each of which replaces the "restoring" popup text.
		StoreKitBinding.restoreCompletedTransactions();
        ShowPopupMessage("restoring");
	}


	public void MainMenuButtonTapped()
	{
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
		ClosePreview();
		// Set here and in Buy. Within this class it is cleared by PopupOkButtonTapped and
		// delayedHidePopupMessage.
		Globals.isClosing = true;

		iTween.MoveAdd( gameObject, iTween.Hash( "amount", new Vector3( 0, 0, -14 ), "time", 0.5f, "easeType", Easing.Cubic.Out, "oncomplete", "MenuStartSequence", "oncompletetarget", Camera.main.gameObject ) );
		BGManager.Instance.InGameObject.animation.CrossFade( "store_in" );
	}


	public void FunClubButtonTapped()
	{
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
		Globals.isClosing = true;

		iTween.MoveAdd( gameObject, iTween.Hash( "amount", new Vector3( 0, 0, -14 ), "time", 0.5f, "easeType", Easing.Cubic.Out, "oncomplete", "FunClubStartSequence", "oncompletetarget", Camera.main.gameObject ) );
		BGManager.Instance.InGameObject.animation.CrossFade( "store_in" );
	}


	public void PreviewBuyButtonTapped()
	{
		// _currentSku is the SKU last passed to OpenPreview.
		Buy( _currentSku );
	}


	public void PreviewCloseButtonTapped()
	{
		ClosePreview();
	}
	#endregion


	#region Preview

	public void ClosePreview()
	{
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
		// Tears down the preview render scene first. Then only the panel's children on layer 11
		// are destroyed; its other children stay.
		DeckToRenderTexture.CleanupScene();

		// clear out all the preview cards
		foreach( Transform child in previewPanelGO.transform )
			if( child.gameObject.layer == 11 )
				Destroy( child.gameObject );

		previewPanelGO.SetActive( false );
	}


	public void OpenPreview( string sku )
	{
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
		// Remembered so that the preview's buy button purchases this SKU.
		_currentSku = sku;
		previewPanelGO.SetActive( true );

		// capt_pack previews its own card set; every other pack uses the same three indices.
		if( sku == "capt_pack" )
			DeckToRenderTexture.Show( sku, new int[] { 1, 18, 15 }, previewCardPlaceholderGOs );
		else
			DeckToRenderTexture.Show( sku, new int[] { 1, 2, 3 }, previewCardPlaceholderGOs );
	}


	public void Buy( string sku )
	{
		Globals.isClosing = true;
		// ClosePreview already plays the button sound, so Buy plays none of its own.
		ClosePreview();

		Debug.Log( "Buying sku: " + sku );
		// This spinner popup stays up until a StoreKit purchase event replaces or hides it.
		ShowPopupMessage( "waiting_for_receipt", true );

		// Cleared before the request, so that only a success message from this purchase sets it
		// again.
		_displayingPurchaseSuccessMessage = false;
		StoreKitBinding.purchaseProduct( sku, 1 );
	}
	#endregion


	#region Messaging

	public void ShowPopupMessage( string message, bool showSpinner = false, bool showOkButton = false, bool playSound = false )
	{
		if( playSound )
			SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);

		// message is normally a localization key. After a purchase it is the product description
		// from _dlc, and that also passes through Localize.text.
		popupLabel.Text = Localize.text( message );
		spinner.gameObject.SetActive( showSpinner );
		popupPanelGO.SetActive( true );
	}


	public void HidePopupMessage()
	{
		popupPanelGO.SetActive( false );
	}


	public void PopupOkButtonTapped()
	{
		HidePopupMessage();
		Globals.isClosing = false;
		TouchableSprite.SetTouchAndSpriteText( true, gameObject );
	}


	public void PopupCancelButtonTapped()
	{
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
		HidePopupMessage();
		// Unlike PopupOkButtonTapped, this leaves Globals.isClosing unchanged.
		gameObject.GetComponent<TouchableSprite>().UnlockSpriteText();
	}
	#endregion


	#region Button Taps

	public void TraxxPreviewTapped()
	{
		OpenPreview( "traxx_pack" );
	}


	public void TraxxBuyTapped()
	{
		Buy( "traxx_pack" );
	}


	public void AndoroidPreviewTapped()
	{
		OpenPreview( "emoticard_pack" );
	}


	public void AndoroidBuyTapped()
	{
		Buy( "emoticard_pack" );
	}


	public void BlobPreviewTapped()
	{
		OpenPreview( "other_blob" );
	}


	public void BlobBuyTapped()
	{
		Buy( "other_blob" );
	}

	
	/// <summary>
	/// The Defensor buttons use the panzer_pack SKU.
	/// </summary>
	public void DefensorPreviewTapped()
	{
		OpenPreview( "panzer_pack" );
	}


	public void DefensorBuyTapped()
	{
		Buy( "panzer_pack" );
	}


	/// <summary>
	/// The Longbow buttons use the capt_pack SKU, which has its own preview card set.
	/// </summary>
	public void LongbowPreviewTapped()
	{
		OpenPreview( "capt_pack" );
	}


	public void LongbowBuyTapped()
	{
		Buy( "capt_pack" );
	}
	#endregion


	#region StoreKit Events

	void purchaseFailed( string error )
	{
		ShowPopupMessage( "purchase_failed" );
	}


	void purchaseCancelled( string error )
	{
		ShowPopupMessage( "purchase_cancelled", true );

		// hide the cancelled message after a 3 seconds
		StartCoroutine( delayedHidePopupMessage( 3 ) );
	}


	void restoreTransactionsFailed( string error )
	{
		// No delayed hide is started here, so this popup stays until a button hides it.
		ShowPopupMessage( "restoring_failed", false, true );
	}


	void restoreTransactionsFinished()
	{
		ShowPopupMessage( "restoring_complete" );

		// hide the restoring message after a 3 seconds
		StartCoroutine( delayedHidePopupMessage( 3 ) );
	}


	void productListRequestFailed( string error )
	{
		Debug.Log( "productListRequestFailed: " + error );
	}


	private void productListReceivedEvent( List<StoreKitProduct> productList )
	{
		Debug.Log( "productListReceivedEvent. total products received: " + productList.Count );

		// Caching the list stops Show from requesting it again.
		_storeKitProducts = productList;

		// populate our product dictionary
		_dlc = new Dictionary<string, string>();

		foreach( var prod in productList )
		{
			// Only the six store SKUs are kept. The dictionary is rebuilt empty each time, so only
			// a repeated identifier within one list would make Add throw.
			if( prod.productIdentifier == "traxx_pack" || prod.productIdentifier == "emoticard_pack" || prod.productIdentifier == "other_blob" || prod.productIdentifier == "panzer_pack" || prod.productIdentifier == "capt_pack" || prod.productIdentifier == "fun_club" )
				_dlc.Add( prod.productIdentifier, prod.description );
		}
	}


	void productPurchaseAwaitingConfirmationEvent( StoreKitTransaction transaction )
	{
		Debug.Log( "productPurchaseAwaitingConfirmationEvent: " + transaction );
	}

	
	void purchaseSuccessful( StoreKitTransaction transaction )
	{
		Debug.Log( "completeTransaction: " + transaction );

		// take care of persisting purchase states
		List<string> owners;
		// Checked before any branch adds the SKU, so it tells whether this transaction is the
		// first to grant it. Restoring an already-owned pack leaves it false, and no cards are
		// added.
		bool newlyOwned = !PersistenceMgr.S.ownedSkus.Contains( transaction.productIdentifier );
		// Matching uses StartsWith, so an identifier that extends a SKU lands in that SKU's
		// branch. Each branch adds its SKU to the shared owned list and saves the list under
		// "user_owns". It also saves the receipt under the branch's own key, and does nothing if
		// the SKU is already owned.
		if( transaction.productIdentifier.StartsWith( "traxx_pack" ) )
		{
			owners = PersistenceMgr.S.ownedSkus;

			if( !owners.Contains( "traxx_pack" ) )
			{
				owners.Add( "traxx_pack" );
				ES2.Save( owners, "user_owns" );
				ES2.Save( transaction.transactionReceipt, "traxx_receipt" );
			}
		}
		else if( transaction.productIdentifier.StartsWith( "emoticard_pack" ) )
		{
			// add product and receipt
			owners = PersistenceMgr.S.ownedSkus;
			if( !owners.Contains( "emoticard_pack" ) )
			{
				owners.Add( "emoticard_pack" );
				ES2.Save( owners, "user_owns" );
				ES2.Save( transaction.transactionReceipt, "android_receipt" );
			}
		}
		else if( transaction.productIdentifier.StartsWith( "other_blob" ) )
		{
			owners = PersistenceMgr.S.ownedSkus;
			if( !owners.Contains( "other_blob" ) )
			{
				owners.Add( "other_blob" );
				ES2.Save( owners, "user_owns" );
				ES2.Save( transaction.transactionReceipt, "blob_receipt" );
			}
		}
		else if( transaction.productIdentifier.StartsWith( "panzer_pack" ) )
		{
			owners = PersistenceMgr.S.ownedSkus;
			if( !owners.Contains( "panzer_pack" ) )
			{
				owners.Add( "panzer_pack" );
				ES2.Save( owners, "user_owns" );
				ES2.Save( transaction.transactionReceipt, "defensor_receipt" );
			}
		}
		else if( transaction.productIdentifier.StartsWith( "capt_pack" ) )
		{
			owners = PersistenceMgr.S.ownedSkus;
			if( !owners.Contains( "capt_pack" ) )
			{
				owners.Add( "capt_pack" );
				ES2.Save( owners, "user_owns" );
				ES2.Save( transaction.transactionReceipt, "longbow_receipt" );
			}
		}
		else if( transaction.productIdentifier.StartsWith( "fun_club" ) )
		{
			owners = PersistenceMgr.S.ownedSkus;
			if( !owners.Contains( "fun_club" ) )
			{
				owners.Add( "fun_club" );
				ES2.Save( owners, "user_owns" );
				ES2.Save( transaction.transactionReceipt, "fun_club_receipt" );
			}
		}

		// show the purchase success message for just a second
		ShowPopupMessage( _dlc[transaction.productIdentifier], false, false, true );
		// Tells delayedHidePopupMessage that a purchase message is showing.
		_displayingPurchaseSuccessMessage = true;

		// Re-reads "user_owns", which the branch above just saved, so the new badge appears.
		RefreshPurchaseStatuses();
		StartCoroutine( delayedHidePopupMessage( 2 ) );

		// the pack's cards (their owner in the card table is the SKU) join the player's library
		if( newlyOwned )
			foreach( Card card in CsvMgr.S.cardLookup.Values )
				if( card.owner == transaction.productIdentifier )
					The.S.deckMgr.AddCardToLibrary( card.cardName );
	}


	void paymentQueueUpdatedDownloadsEvent( List<StoreKitDownload> downloads )
	{
		Debug.Log( "paymentQueueUpdatedDownloadsEvent" );
	}
	#endregion
	
	IEnumerator delayedHidePopupMessage( float delayInSeconds )
	{
		// After the delay, resets the popup, the touch lock, the closing flag and the success
		// flag, whichever event started the timer.
		yield return new WaitForSeconds( delayInSeconds );
		if( !_displayingPurchaseSuccessMessage ) 
			ShowPopupMessage( "dowloading_purchase" );

		HidePopupMessage();
		Globals.isClosing = false;
		gameObject.GetComponent<TouchableSprite>().UnlockSpriteText();
		_displayingPurchaseSuccessMessage = false;

		// _currentSku is the last previewed SKU, not the transaction's; when it is fun_club, the
		// menu splash is reconfigured.
		if( _currentSku == "fun_club" )
		{
			MenuScreen.Instance.ConfigureSplashObject();
		}
	}
}
