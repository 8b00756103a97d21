/*
 * Runs the deck editor screen. It loads one of three saved decks, lets the player move combat
 * cards and numerals one copy at a time between the owned library and the deck by tapping, and
 * saves the result back under the deck's tag. Counts are kept in dictionaries of item to quantity.
 * Every move goes through Move, after which the affected scroll lists are rebuilt from scratch.
 * Cards appear in one of four sort orders cycled by SortTapped. The choose, confirm and save
 * popups share one backdrop, and a step-by-step overview is advanced and remembered in
 * PersistenceMgr's prefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DeckEditor : MonoBehaviour {
    private static DeckEditor _thisInstance;
    public static DeckEditor S { get { return _thisInstance; } }

    public const string defaultLoadChosenDeckLabelText = "Load DECKNAME?\n\nUnsaved changes to the currently loaded deck will be lost.";

    public UIScrollList combatCardLibraryScrollList;
    public UIScrollList combatCardDeckScrollList;
    public UIScrollList numeralLibraryScrollList;
    public UIScrollList numeralDeckScrollList;
    public GameObject combatCardLibraryScrollThumb;
    public GameObject combatCardDeckScrollThumb;
    public SpriteText libraryLoadingLabel;
    public SpriteText deckLoadingLabel;

    public GameObject numeralListItemPrefab;
    public GameObject numeralCardPrefab;
    public GameObject combatCardListsContainerGO;

    public PackedSprite dashboardBottom1;
    public PackedSprite dashboardBottom2;
    public PackedSprite dashboardBottom3;
    public PackedSprite lockedNumerals;

    public GameObject deckEditorDashboardContainerGO;

    public SpriteText deckStatsPushCountLabel;
    public SpriteText deckStatsOffensiveCountLabel;
    public SpriteText deckStatsTacticCountLabel;
    public SpriteText deckStatsTotalCountLabel;

    public GameObject numberEditorContainer;
    public PackedSprite numberEditorOrangeBox;

    public PackedSprite popupContainer;
    public GameObject loadDeckPopupContainer;
    public GameObject loadChosenDeckPopupContainer;
    public SpriteText loadChosenDeckLabel;
    public GameObject saveDeckPopupContainer;
    private string _deckNameToLoad;

    private string _currentlyLoadedDeckName;

    private Dictionary<Card, int> _cardsInLibrary;  // list of CCs in the library and their qty
    private Dictionary<Card, int> _cardsInDeck;     // list of CCs in the deck and their qty
    /// <summary>
    /// Numeral value to count. Both numeral collections are sorted, so their lists show numerals in
    /// ascending order.
    /// </summary>
    private SortedDictionary<int, int> _numeralsInLibrary;
    private SortedList<int, int> _numeralsInDeck;

    private CardSortOrder _currentSortOrder = CardSortOrder.Role;

    public GameObject sortIndicatorDutyGO;
    public GameObject sortIndicatorTypeGO;
    public GameObject sortIndicatorAlphaGO;
    public GameObject sortIndicatorCostGO;

    private int _overviewStep;
    public PackedSprite[] overviewSprites;

    /// <summary>
    /// Save-file paths of the library and of the three decks; currentDataTag is the deck in use.
    /// </summary>
    public string libraryDeckEditorTag = "library";
    public string libraryDeckEditorNumeralTag = "libraryNumerals";
    public string library1DeckEditorTag = "deck1";
    public string library2DeckEditorTag = "deck2";
    public string library3DeckEditorTag = "deck3";

    /// <summary>
    /// The deck in use, kept in the player prefs for the calculator's numeral deck.
    /// </summary>
    public string currentDataTag { get { return _currentDataTag; } set { _currentDataTag = value; SaveLoad.SaveString(SaveKeys.playerprCurrentDeckName, value); } }

    /// <summary>
    /// Starts on the same tag as library1DeckEditorTag.
    /// </summary>
    private string _currentDataTag = "deck1";

    public void SaveState(ES2Writer writer) {
        writer.Write(_currentDataTag, "deckEditor._currentDataTag");
    }

    public void RestoreState(ES2Reader reader) {
        // Only the field is restored; the prefs copy is written only through the currentDataTag
        // setter.
        _currentDataTag = reader.Read<string>("deckEditor._currentDataTag");
    }

    public void OnEnable() {
        CombatCard.CombatCardDeckEditorTapEvent += CombatCardDeckEditorTapEventHandler;
    }
    public void OnDisable() {
        CombatCard.CombatCardDeckEditorTapEvent -= CombatCardDeckEditorTapEventHandler;
    }
    public void Awake() {
        _thisInstance = this;
        // The library is loaded only on the first visit; later visits reuse the list already held
        // by deckMgr.
        if(The.S.deckMgr.libraryList == null) The.S.deckMgr.LoadLibrary();
        combatCardDeckScrollList.AddInputDelegate(DeckScrollListInputDelegate);
    }

  public void Reset() {
        ClearLibrary();
        ClearDeck();
    }
  public void HideOverview() {
        foreach(PackedSprite sprite in overviewSprites) sprite.Hide(true);
    }
    public void UpdateSortIndicator() {
        sortIndicatorDutyGO.SetActive(_currentSortOrder == CardSortOrder.Role);
        sortIndicatorTypeGO.SetActive(_currentSortOrder == CardSortOrder.Type);
        sortIndicatorAlphaGO.SetActive(_currentSortOrder == CardSortOrder.Alpha);
        sortIndicatorCostGO.SetActive(_currentSortOrder == CardSortOrder.Cost);
    }
    private void SortCardDict( ref Dictionary<Card,int> cardDict, CardSortOrder sortOrder = CardSortOrder.Role ) {
        // Alpha, and any other value, maps every card to 0, so only the ordinal name order from
        // ThenBy decides the result.
        Func<Card, int> key = sortOrder switch { CardSortOrder.Role => c => (int)c.role, CardSortOrder.Type => c => (int)c.troopType, CardSortOrder.Cost => c => c.cost, _ => c => 0 };
        // The sorted pairs are copied into a new dictionary, which the ref parameter hands back to
        // the caller's field for the lists to enumerate.
        cardDict = cardDict.OrderBy(pair => key(pair.Key)).ThenBy(pair => pair.Key.cardName, StringComparer.Ordinal).ToDictionary(pair => pair.Key, pair => pair.Value);
    }
    // The deck as saved (or its table rows); the library holds the owned copies not in it.
    private void LoadDeck( string deckName ) {
        LogMgr.S.Debugg("DeckEditor - LoadDeck: " + deckName);
        _currentlyLoadedDeckName = deckName;
        // The library starts as a copy of every owned card, so moving cards into the deck leaves
        // deckMgr's own dictionary unchanged.
        _cardsInLibrary = new Dictionary<Card, int>(The.S.deckMgr.libraryCardDict);
        _cardsInDeck = new Dictionary<Card, int>();
        // An unknown card name throws KeyNotFoundException. Move adds to the deck even when the
        // library has no copy left, so a deck with 3 copies of a card the library holds twice
        // still shows 3.
        foreach(string cardName in The.S.deckMgr.LoadDeck(deckName)) Move(_cardsInLibrary, _cardsInDeck, CsvMgr.S.cardLookup[cardName]);
        _numeralsInLibrary = new SortedDictionary<int, int>();
        _numeralsInDeck = new SortedList<int, int>();
        // Move from the empty deck only adds to the library, so this counts the owned copies of
        // each numeral.
        foreach(string numeral in The.S.deckMgr.libraryNumeralList) Move(_numeralsInDeck, _numeralsInLibrary, int.Parse(numeral));
        // The deck's saved numerals are used, or the starting numerals if none are saved, each
        // moved one copy from the library into the deck.
        foreach(string numeral in ES2.Exists(deckName + "Numerals") ? The.S.deckMgr.LoadDeck(deckName + "Numerals") : The.S.deckMgr.StartingNumerals()) Move(_numeralsInLibrary, _numeralsInDeck, int.Parse(numeral));
        RebuildCardLists();
        RebuildNumeralLists();
    }
    // One copy from one count dictionary to the other; a count gone to 0 is removed.
    private static void Move<T>( IDictionary<T, int> from, IDictionary<T, int> to, T key ) {
        // The decrement happens only when the key exists, so moving a missing key still adds it to
        // the target. Moving 7 from {7:1} to {7:1} leaves the source empty and the target {7:2}.
        if(from.ContainsKey(key) && --from[key] == 0) from.Remove(key);
        to[key] = to.ContainsKey(key) ? to[key] + 1 : 1;
    }
    // Sorted rows with their quantities, and the deck's stats.
    private void RebuildCardLists() {
        SortCardDict(ref _cardsInLibrary, _currentSortOrder);
        SortCardDict(ref _cardsInDeck, _currentSortOrder);
        foreach(UIScrollList list in new[] { combatCardLibraryScrollList, combatCardDeckScrollList }) {
            list.ClearList(true);
            foreach(KeyValuePair<Card, int> pair in list == combatCardDeckScrollList ? _cardsInDeck : _cardsInLibrary) {
                UIListItemContainer row = list.CreateItem((GameObject)ResourceCache.ResourceWith("CombatCardListItem"));
                CombatCardListItem item = row.GetComponent<CombatCardListItem>();
                row.name = item.cardName = pair.Key.cardName;
                // The row label shows the quantity, as in "x3".
                row.Text = "x" + pair.Value;
                item.HowMany(pair.Value);
                item.Show();
            }
        }
        int push = _cardsInDeck.Where(pair => pair.Key.role == CardRole.PUSH_MOVE).Sum(pair => pair.Value);
        int tactic = _cardsInDeck.Where(pair => pair.Key.role == CardRole.TACTIC).Sum(pair => pair.Value);
        deckStatsPushCountLabel.Text = push.ToString();
        deckStatsTacticCountLabel.Text = tactic.ToString();
        deckStatsTotalCountLabel.Text = _cardsInDeck.Values.Sum().ToString();
        // Offensive counts whatever is neither push nor tactic: 20 cards with 4 push and 3 tactic
        // show 13.
        deckStatsOffensiveCountLabel.Text = (_cardsInDeck.Values.Sum() - push - tactic).ToString();
    }
    public void RebuildNumeralLists() {
        foreach(UIScrollList list in new[] { numeralLibraryScrollList, numeralDeckScrollList }) {
            list.ClearList(true);
            // The cast gives both branches of the conditional a common type, since SortedList and
            // SortedDictionary share only the interface.
            foreach(KeyValuePair<int, int> pair in list == numeralDeckScrollList ? (IDictionary<int, int>)_numeralsInDeck : _numeralsInLibrary) {
                UIListItemContainer row = list.CreateItem(numeralListItemPrefab);
                row.name = pair.Key.ToString();
                row.Text = "x" + pair.Value;
                row.GetComponent<NumeralCardListItem>().qty = pair.Value;
                PackedSprite card = ((GameObject)Instantiate(numeralCardPrefab)).GetComponent<PackedSprite>();
                card.name = "Card";
                card.transform.parent = row.transform;
                // The sprite is named after the numeral value, so numeral 7 uses "numeral_7".
                card.SetSprite("numeral_" + pair.Key);
                // The tap handler finds the row through this card's parent, which is why the card
                // is parented to the row above.
                card.AddInputDelegate(NumeralCardButtonDelegate);
            }
        }
    }
    public void Show() {
        LogMgr.S.Debugg("DeckEditor - Show");
        ShowPopup(null);
        BackToDeckEditorButtonTapped();
        UpdateSortIndicator();
        LoadDeck(currentDataTag);
        // One below the saved step, because OverviewNext increments before showing. For a saved
        // step of 2 this sets 1, and OverviewNext then shows sprite 2 and saves 2 again.
        _overviewStep = PersistenceMgr.S.deckEditorOverviewStep - 1;
        OverviewNext(); // shows the saved step again
    }
    public void Hide() {
        HideOverview();
        Reset();
    }
    // The popup backdrop with the one popup given; null hides them all.
    private void ShowPopup( GameObject popup ) {
        // Hide(true) hides the backdrop, so it shows only when a popup is given.
        popupContainer.Hide(popup == null);
        saveDeckPopupContainer.SetActive(popup == saveDeckPopupContainer);
        loadDeckPopupContainer.SetActive(popup == loadDeckPopupContainer);
        loadChosenDeckPopupContainer.SetActive(popup == loadChosenDeckPopupContainer);
    }
    private void ChooseDeck( string deckTag, string deckName ) {
        // Only the tag is kept; nothing loads until LoadChosenDeckOKTapped.
        _deckNameToLoad = deckTag;
        // For example, "DECK 2" gives a label that begins "Load DECK 2?".
        loadChosenDeckLabel.Text = defaultLoadChosenDeckLabelText.Replace("DECKNAME", deckName);
        ShowPopup(loadChosenDeckPopupContainer);
    }
    #region Button Handlers
    public void SaveDeckButtonTapped() {
        ShowPopup(saveDeckPopupContainer);
    }
    public void LoadDeckButtonTapped() {
        ShowPopup(loadDeckPopupContainer);
    }
    public void ExitButtonTapped() {
        Hide();
        // The coroutine runs on TransitionManager's object, so it does not depend on this editor
        // staying active.
        TransitionManager.S.StartCoroutine(TransitionManager.S.AnimateToMainMenu());
    }
    public void SortTapped() {
        // Steps to the next of the first four CardSortOrder values, wrapping from 3 back to 0.
        _currentSortOrder = (CardSortOrder)(((int)_currentSortOrder + 1) % 4);
        UpdateSortIndicator();
        RebuildCardLists();
    }
    private void ClearLibrary() {
        combatCardLibraryScrollList.ClearList(true);
        numeralLibraryScrollList.ClearList(true);
    }
    private void ClearDeck() {
        combatCardDeckScrollList.ClearList(true);
        numeralDeckScrollList.ClearList(true);
    }
    public void NumberEditorButtonTapped() {
        combatCardListsContainerGO.SetActive(false);
        numberEditorContainer.SetActive(true);
    }
    public void BackToDeckEditorButtonTapped() {
        numberEditorContainer.SetActive(false);
        combatCardListsContainerGO.SetActive(true);
    }
    public void LoadDeck1ButtonTapped() {
        ChooseDeck(library1DeckEditorTag, "DECK 1");
    }
    public void LoadDeck2ButtonTapped() {
        ChooseDeck(library2DeckEditorTag, "DECK 2");
    }
    public void LoadDeck3ButtonTapped() {
        ChooseDeck(library3DeckEditorTag, "DECK 3");
    }
    public void LoadChosenDeckOKTapped() {
        // The property setter also writes the choice to the player prefs before the deck is
        // loaded.
        currentDataTag = _deckNameToLoad;
        LoadDeck(_deckNameToLoad);
        ShowPopup(null);
    }
    public void LoadChosenDeckCancelTapped() {
        // Cancel goes back to the deck list rather than closing every popup.
        ShowPopup(loadDeckPopupContainer);
    }
    public void PopupCancelTapped() {
        ShowPopup(null);
    }
    // Cards and numerals, one name per copy, under the loaded deck's tag.
    public void SaveDeckOKTapped() {
        LogMgr.S.Debugg("DeckEditor - SaveDeckOKTapped: " + _currentlyLoadedDeckName);
        // Each card name is repeated by its count, so {A:2, B:1} is saved as A, A, B.
        The.S.deckMgr.SaveDeck(_cardsInDeck.SelectMany(pair => Enumerable.Repeat(pair.Key.cardName, pair.Value)).ToList(), _currentlyLoadedDeckName);
        // The "Numerals" suffix is the key that LoadDeck checks with ES2.Exists.
        The.S.deckMgr.SaveDeck(_numeralsInDeck.SelectMany(pair => Enumerable.Repeat(pair.Key.ToString(), pair.Value)).ToList(), _currentlyLoadedDeckName + "Numerals");
        // The |= keeps a flag once it is set: saving deck 2 sets editedDeck2, and saving deck 1
        // changes neither flag.
        PersistenceMgr.S.editedDeck2 |= _currentlyLoadedDeckName == library2DeckEditorTag;
        PersistenceMgr.S.editedDeck3 |= _currentlyLoadedDeckName == library3DeckEditorTag;
        PersistenceMgr.S.SavePrefs();
        ShowPopup(null);
    }
    #endregion

    // After a drag, rows back in view get their card shells again.
    public void DeckScrollListInputDelegate( ref POINTER_INFO ptr ) {
        // The event type is part of the loop condition, so any event other than a drag ends the
        // loop at once.
        for(int i = 0; ptr.evt == POINTER_INFO.INPUT_EVENT.DRAG && i < combatCardDeckScrollList.Count; i ++) combatCardDeckScrollList.GetItem(i).GetComponent<CombatCardListItem>().Show();
    }
    #region Delegates
    public void CombatCardDeckEditorTapEventHandler( CombatCard combatCard ) {
        CardTransferLoop(combatCard);
    }
    public void CardTransferLoop( CombatCard combatCard ) {
        LogMgr.S.Debugg("DeckEditor - CardTransferLoop: " + combatCard.card.cardName);
        // A card whose grandparent is the deck list's transform is in the deck, so a tap moves one
        // copy back to the library; a tap anywhere else moves one copy into the deck.
        if(combatCard.transform.parent.parent == combatCardDeckScrollList.transform) Move(_cardsInDeck, _cardsInLibrary, combatCard.card);
        else Move(_cardsInLibrary, _cardsInDeck, combatCard.card);
        RebuildCardLists();
    }
    public void NumeralCardButtonDelegate( ref POINTER_INFO ptr ) {
        if(ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
        // The tapped sprite is a child of its row, and the row's name is the numeral value set in
        // RebuildNumeralLists.
        Transform row = ptr.targetObj.gameObject.transform.parent;
        if(row.parent == numeralDeckScrollList.transform) Move(_numeralsInDeck, _numeralsInLibrary, int.Parse(row.name));
        else Move(_numeralsInLibrary, _numeralsInDeck, int.Parse(row.name));
        RebuildNumeralLists();
    }
    #endregion

    // The overview's next step, kept in the prefs; past the last sprite the overview is done.
    public void OverviewNext() {
        // The pre-increment means the new step is what gets saved.
        PersistenceMgr.S.deckEditorOverviewStep = ++_overviewStep;
        PersistenceMgr.S.SavePrefs();
        HideOverview();
        // Past the last sprite, all sprites stay hidden, though the saved step keeps counting up
        // on later calls.
        if(_overviewStep < overviewSprites.Length) overviewSprites[_overviewStep].Hide(false);
    }
}
