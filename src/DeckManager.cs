using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds the card library and numeral library in memory and persists them and decks through Easy
/// Save: the Save methods write one entry per frame, an added card or numeral is written at once.
/// </summary>
public class DeckManager : MonoBehaviour {
  public List<string> libraryList {
    get {
      return _libraryList;
    }
    // Assigning does not replace the list; it starts a coroutine that rebuilds the cached list and
    // dictionaries over several frames.
    set {
      StartCoroutine(SubSaveLibrary(value));
    }
  }

  public List<string> libraryNumeralList {
    get {
      return _libraryNumeralList;
    }
    set {
      StartCoroutine(SubSaveLibraryNumerals(value));
    }
  }

  public Dictionary<string, int> libraryDict {
    get {
      return _libraryDict;
    }
    set {
      _libraryDict = value;
    }
  }

  public Dictionary<Card, int> libraryCardDict {
    get {
      return _libraryCardDict;
    }
    set {
      _libraryCardDict = value;
    }
  }

  public Dictionary<string, int> libraryNumeralDict {
    get {
      return _libraryNumeralDict;
    }
    set {
      _libraryNumeralDict = value;
    }
  }

  public SortedDictionary<int, int> libraryNumeralIntDict {
    get {
      return _libraryNumeralIntDict;
    }
    set {
      _libraryNumeralIntDict = value;
    }
  }

  private List<string> _libraryList;
  private List<string> _libraryNumeralList;
  private Dictionary<string, int> _libraryDict;
  private Dictionary<Card, int> _libraryCardDict;
  private Dictionary<string, int> _libraryNumeralDict;
  private SortedDictionary<int, int> _libraryNumeralIntDict;

  /// <summary>
  /// Fills the lists and dictionaries from the saved library, or on a fresh save from the deck
  /// table's rows of the three decks (not the decks as saved) and the player's numerals.
  /// </summary>
  public void LoadLibrary() {
    string tag = DeckEditor.S.libraryDeckEditorTag, numeralTag = DeckEditor.S.libraryDeckEditorNumeralTag;
    string[] startingDecks = { DeckEditor.S.library1DeckEditorTag, DeckEditor.S.library2DeckEditorTag, DeckEditor.S.library3DeckEditorTag };
    _libraryList = ES2.Exists(tag + "?tag=_count") ? new List<string>() : CsvMgr.S.decks.Cast<CsvDeck>().Where(row => startingDecks.Contains(row.deck_name)).SelectMany(row => Enumerable.Repeat(row.card, int.Parse(row.qty))).ToList();
    _libraryNumeralList = ES2.Exists(numeralTag + "?tag=_count") ? new List<string>() : StartingNumerals();
    for(int i = 0; ES2.Exists(tag + "?tag=_count") && i < ES2.Load<int>(tag + "?tag=_count"); i ++) _libraryList.Add(ES2.Load<string>(tag + "?tag=card-" + i));
    for(int i = 0; ES2.Exists(numeralTag + "?tag=_count") && i < ES2.Load<int>(numeralTag + "?tag=_count"); i ++) _libraryNumeralList.Add(ES2.Load<string>(numeralTag + "?tag=numeral-" + i));
    _libraryCardDict = _libraryList.GroupBy(name => CsvMgr.S.cardLookup[name]).ToDictionary(group => group.Key, group => group.Count());
    _libraryDict = _libraryList.Distinct().ToDictionary(name => name, name => _libraryCardDict[CsvMgr.S.cardLookup[name]]);
    _libraryNumeralDict = _libraryNumeralList.Distinct().ToDictionary(numeral => numeral, numeral => 1);
    _libraryNumeralIntDict = new SortedDictionary<int, int>(_libraryNumeralDict.ToDictionary(pair => Convert.ToInt32(pair.Key), pair => 1));
  }

  /// <summary>
  /// The player's numerals in the number table: a fresh library's, and a deck's until it is saved.
  /// </summary>
  public List<string> StartingNumerals() {
    return CsvMgr.S.numbers.Cast<CsvNumber>().Where(row => row.commander == "Player").Select(row => row.number).ToList();
  }

  public void SaveLibrary(List<string> cardNames) {
    StartCoroutine(SubSaveLibrary(cardNames));
  }

  public void SaveLibraryNumerals(List<string> numerals) {
    StartCoroutine(SubSaveLibraryNumerals(numerals));
  }

  public void SaveDeck(List<string> cardNames, string deckName) {
    StartCoroutine(SubSaveDeck(cardNames, deckName));
  }

  /// <summary>
  /// The card names of a deck: as saved under its name, or else the deck table's rows for it.
  /// </summary>
  public List<string> LoadDeck(string deckName) {
    List<string> cardNames = new List<string>();
    if(ES2.Exists(deckName)) {
      for(int i = 0; ES2.Exists(deckName + "?tag=card-" + i); i ++) cardNames.Add(ES2.Load<string>(deckName + "?tag=card-" + i));
      return cardNames;
    }
    foreach(CsvDeck row in CsvMgr.S.decks) {
      if(row.deck_name != deckName) continue;
      for(int i = 0; i < int.Parse(row.qty); i ++) cardNames.Add(row.card);
    }
    return cardNames;
  }

  /// <summary>
  /// Adds the card to the list and its copy counts, and writes the whole list with its count, so a
  /// library not saved before is kept too.
  /// </summary>
  public void AddCardToLibrary(string cardName) {
    _libraryList.Add(cardName);
    Card card = CsvMgr.S.cardLookup[cardName];
    _libraryCardDict[card] = _libraryCardDict.ContainsKey(card) ? _libraryCardDict[card] + 1 : 1;
    _libraryDict[cardName] = _libraryCardDict[card];
    for(int i = 0; i < _libraryList.Count; i ++) ES2.Save(_libraryList[i], DeckEditor.S.libraryDeckEditorTag + "?tag=card-" + i);
    ES2.Save<int>(_libraryList.Count, DeckEditor.S.libraryDeckEditorTag + "?tag=_count");
  }

  public void AddCardToNumeralLibrary(string numeral) {
    _libraryNumeralList.Add(numeral);
    _libraryNumeralDict[numeral] = 1;
    _libraryNumeralIntDict[Convert.ToInt32(numeral)] = 1;
    for(int i = 0; i < _libraryNumeralList.Count; i ++) ES2.Save(_libraryNumeralList[i], DeckEditor.S.libraryDeckEditorNumeralTag + "?tag=numeral-" + i);
    ES2.Save<int>(_libraryNumeralList.Count, DeckEditor.S.libraryDeckEditorNumeralTag + "?tag=_count");
  }

  /// <summary>
  /// Clears every cache before refilling, so a reader during the coroutine sees a partial library.
  /// </summary>
  private IEnumerator SubSaveLibrary(List<string> cardNames) {
    // A copy, so the cached list handed back in is not cleared before it is read.
    cardNames = new List<string>(cardNames);
    _libraryList.Clear();
    _libraryDict.Clear();
    _libraryCardDict.Clear();
    // The stored count grows with each card saved, so a load reads only the cards saved so far.
    ES2.Save<int>(0, DeckEditor.S.libraryDeckEditorTag + "?tag=_count");
    for(int i = 0; i < cardNames.Count; i ++) {
      _libraryList.Add(cardNames[i]);
      // Counts copies per Card; a name missing from cardLookup throws KeyNotFoundException.
      if(_libraryCardDict.ContainsKey(CsvMgr.S.cardLookup[cardNames[i]])) {
        _libraryCardDict[CsvMgr.S.cardLookup[cardNames[i]]] = _libraryCardDict[CsvMgr.S.cardLookup[cardNames[i]]] + 1;
      } else {
        _libraryCardDict[CsvMgr.S.cardLookup[cardNames[i]]] = 1;
      }
      // Each name maps to the running copy count of its Card, so after the loop it holds that
      // Card's total.
      _libraryDict[cardNames[i]] = _libraryCardDict[CsvMgr.S.cardLookup[cardNames[i]]];
      ES2.Save(cardNames[i], DeckEditor.S.libraryDeckEditorTag + "?tag=card-" + i);
      ES2.Save<int>(i + 1, DeckEditor.S.libraryDeckEditorTag + "?tag=_count");
      // Yielding after each save spreads the disk writes over frames.
      yield return null;
    }
  }

  private IEnumerator SubSaveLibraryNumerals(List<string> numerals) {
    numerals = new List<string>(numerals);
    _libraryNumeralList.Clear();
    _libraryNumeralDict.Clear();
    _libraryNumeralIntDict.Clear();
    ES2.Save<int>(0, DeckEditor.S.libraryDeckEditorNumeralTag + "?tag=_count");
    for(int i = 0; i < numerals.Count; i ++) {
      _libraryNumeralList.Add(numerals[i]);
      if(!_libraryNumeralDict.ContainsKey(numerals[i])) _libraryNumeralDict[numerals[i]] = 1;
      // Each numeral string must parse as an int or Convert.ToInt32 throws; duplicates are
      // recorded only once.
      if(!_libraryNumeralIntDict.ContainsKey(Convert.ToInt32(numerals[i]))) _libraryNumeralIntDict[Convert.ToInt32(numerals[i])] = 1;
      ES2.Save(numerals[i], DeckEditor.S.libraryDeckEditorNumeralTag + "?tag=numeral-" + i);
      ES2.Save<int>(i + 1, DeckEditor.S.libraryDeckEditorNumeralTag + "?tag=_count");
      yield return null;
    }
  }

  /// <summary>
  /// Writes indexed entries, then drops the entries beyond the new length left by a longer earlier deck.
  /// </summary>
  private IEnumerator SubSaveDeck(List<string> cardNames, string deckName) {
    for(int i = 0; i < cardNames.Count; i ++) {
      ES2.Save(cardNames[i], deckName + "?tag=card-" + i);
      yield return null;
    }
    for(int i = cardNames.Count; ES2.Exists(deckName + "?tag=card-" + i); i ++) ES2.Delete(deckName + "?tag=card-" + i);
  }
}
