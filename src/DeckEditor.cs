using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Deck editor screen: moves combat cards and numerals between library and deck lists, sorts them,
/// and saves or loads named decks through popups.
/// </summary>
public class DeckEditor : MonoBehaviour {
    private static DeckEditor _thisInstance;
    public static DeckEditor S { get { return _thisInstance; } }

    /// <summary>
    /// DECKNAME is a placeholder token in this text, to be swapped for the chosen deck's name
    /// before display.
    /// </summary>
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
    /// <summary>
    /// Held between the load-deck choice and its confirmation, so the OK handler knows which deck
    /// to load.
    /// </summary>
    private string _deckNameToLoad;

    private string _currentlyLoadedDeckName;

    /// <summary>
    /// Library and deck hold cards by quantity, so one Card key stands for every copy of that card.
    /// </summary>
    private Dictionary<Card, int> _cardsInLibrary;  // list of CCs in the library and their qty
    private Dictionary<Card, int> _cardsInDeck;     // list of CCs in the deck and their qty
    /// <summary>
    /// Numerals are keyed by numeral value with a count, kept in key order so the lists come out
    /// ascending.
    /// </summary>
    private SortedDictionary<int, int> _numeralsInLibrary;
    private SortedList<int, int> _numeralsInDeck;

    /// <summary>
    /// Role is the starting sort, matching the default of SortCardDict.
    /// </summary>
    private CardSortOrder _currentSortOrder = CardSortOrder.Role;

    public GameObject sortIndicatorDutyGO;
    public GameObject sortIndicatorTypeGO;
    public GameObject sortIndicatorAlphaGO;
    public GameObject sortIndicatorCostGO;

    /// <summary>
    /// Index into overviewSprites for the current step of the overview.
    /// </summary>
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
    public string currentDataTag { get { return _currentDataTag; } set { _currentDataTag = value; SaveLoad.SaveString(SaveKeys.playeprCurrentDeckName, value); } }

    private string _currentDataTag = "deck1";

    public void SaveState(ES2Writer writer) {
        writer.Write(_currentDataTag, "deckEditor._currentDataTag");
    }

    public void RestoreState(ES2Reader reader) {
        _currentDataTag = reader.Read<string>("deckEditor._currentDataTag");
    }

    public void OnEnable() {
    }
    public void OnDisable() {
    }
    public void Awake() {
        _thisInstance = this;
    }

  public void Reset() {
    }
  public void HideOverview() {
    }
    public void UpdateSortIndicator() {
    }
    /// <summary>
    /// Takes the dictionary by ref, so the caller's reference can be replaced by a reordered
    /// dictionary.
    /// </summary>
    private void SortCardDict( ref Dictionary<Card,int> cardDict, CardSortOrder sortOrder = CardSortOrder.Role ) {
    }
    private void LoadDeck( string deckName ) {
    }
    public void RebuildNumeralLists() {
    }
    public void Show() {
    }
    public void Hide() {
    }
    #region Button Handlers
    public void SaveDeckButtonTapped() {
    }
    public void LoadDeckButtonTapped() {
    }
    public void ExitButtonTapped() {
    }
    public void SortTapped() {
    }
    private void ClearLibrary() {
    }
    private void ClearDeck() {
    }
    public void NumberEditorButtonTapped() {
    }
    public void BackToDeckEditorButtonTapped() {
    }
    public void LoadDeck1ButtonTapped() {
    }
    public void LoadDeck2ButtonTapped() {
    }
    public void LoadDeck3ButtonTapped() {
    }
    public void LoadChosenDeckOKTapped() {
    }
    public void LoadChosenDeckCancelTapped() {
    }
    public void PopupCancelTapped() {
    }
    public void SaveDeckOKTapped() {
    }
    #endregion

    public void DeckScrollListInputDelegate( ref POINTER_INFO ptr ) {
    }
    #region Delegates
    public void CombatCardDeckEditorTapEventHandler( CombatCard combatCard ) {
    }
    /// <summary>
    /// Public so it can be invoked repeatedly when a card is held down, not only on a single tap.
    /// </summary>
    public void CardTransferLoop( CombatCard combatCard ) {
    }
    public void NumeralCardButtonDelegate( ref POINTER_INFO ptr ) {
    }
    #endregion

    public void OverviewNext() {
    }
}
