using UnityEngine;
using System.Collections.Generic;

public class PersistenceMgr : MonoBehaviour {
  public string currentLogFile { get { return _currentLogFile; } set { _currentLogFile = value; } }
  public bool isTurboMode { get { return _isTurboMode; } set { _isTurboMode = value; } }
  public bool unlockAllEnemies { get { return _unlockAllEnemies; } set { _unlockAllEnemies = value; } }
  public bool payAnyNumeral { get { return _payAnyNumeral; } set { _payAnyNumeral = value; } }
  public bool pacifistCommanders { get { return _pacifistCommanders; } set { _pacifistCommanders = value; } }

  public bool credits { get { return _credits; } set { _credits = value; } }
  public bool editedDeck2 { get { return _editedDeck2; } set { _editedDeck2 = value; } }
  public bool editedDeck3 { get { return _editedDeck3; } set { _editedDeck3 = value; } }
  public bool tutorialPointsGot { get { return _tutorialPointsGot; } set { _tutorialPointsGot = value; } }
  public int deckEditorOverviewStep { get { return _deckEditorOverviewStep; } set { _deckEditorOverviewStep = value; } }
  public List<string> ownedSkus { get { return _ownedSkus; } set { _ownedSkus = value; } }
  public int xp { get { return _xp; } set { _xp = value; } }
  /// <summary>
  /// Never read in the code shown.
  /// </summary>
  private const string _hexthingy = "YOUR_SECRET_HERE";

  private string _currentLogFile;
  private bool _isTurboMode;
  private bool _unlockAllEnemies;
  private bool _payAnyNumeral;
  private bool _pacifistCommanders;

  private bool _credits;
  private bool _editedDeck2;
  private bool _editedDeck3;
  private bool _tutorialPointsGot;
  private int _deckEditorOverviewStep;
  private List<string> _ownedSkus;
  private int _xp;

  public void Awake() {
    Logg.Debugg("PersistenceMgr - Awake");
  }

  public void Start() {
    Logg.Debugg("PersistenceMgr - IAP total owned skus. " + _ownedSkus.Count);
  }

  public void LoadPrefs() {
    _currentLogFile = ES2.Load<string>("persistenceMgr?tag=currentLogFile");
    _isTurboMode = ES2.Load<bool>("persistenceMgr?tag=isTurboMode");
    _unlockAllEnemies = ES2.Load<bool>("persistenceMgr?tag=unlockAllEnemies");
    _payAnyNumeral = ES2.Load<bool>("persistenceMgr?tag=payAnyNumeral");
    _pacifistCommanders = ES2.Load<bool>("persistenceMgr?tag=pacifistCommanders");
    // Tag names differ from the fields they fill; keep them unchanged, or saved prefs will not
    // load into the same fields.
    _credits = ES2.Load<bool>("persistenceMgr?tag=medalsSkin1");
    _editedDeck2 = ES2.Load<bool>("persistenceMgr?tag=medalsSkin2");
    _editedDeck3 = ES2.Load<bool>("persistenceMgr?tag=medalsSkin3");
    _tutorialPointsGot = ES2.Load<bool>("persistenceMgr?tag=activeDeckType");
    _deckEditorOverviewStep = ES2.Load<int>("persistenceMgr?tag=activeDeckKey");
    // Reading a tag not yet saved fails, so these keys must exist before LoadPrefs.
    _xp = ES2.Load<int>("persistenceMgr?tag=totalXP");
  }

  /// <summary>
  /// currentLogFile is loaded but never saved here.
  /// </summary>
  public void SavePrefs() {
    Logg.Debugg("PersistenceMgr - SavePrefs");
    ES2.Save(_isTurboMode, "persistenceMgr?tag=isTurboMode");
    ES2.Save(_unlockAllEnemies, "persistenceMgr?tag=unlockAllEnemies");
    ES2.Save(_payAnyNumeral, "persistenceMgr?tag=payAnyNumeral");
    ES2.Save(_pacifistCommanders, "persistenceMgr?tag=pacifistCommanders");
    ES2.Save(_credits, "persistenceMgr?tag=medalsSkin1");
    ES2.Save(_editedDeck2, "persistenceMgr?tag=medalsSkin2");
    ES2.Save(_editedDeck3, "persistenceMgr?tag=medalsSkin3");
    ES2.Save(_tutorialPointsGot, "persistenceMgr?tag=activeDeckType");
    ES2.Save(_deckEditorOverviewStep, "persistenceMgr?tag=activeDeckKey");
    ES2.Save(_xp, "persistenceMgr?tag=totalXP");
  }

  public void SaveGameInProgress() {
    Logg.Debugg("PersistenceMgr - SaveGameInProgress()");

    // One writer collects every manager's state under the "Game" file and commits once at the end.
    ES2Writer writer = ES2Writer.Create("Game");
    BackgroundMgr.S.SaveState(writer);
    CardDeal.S.SaveState(writer);
    ContentSelectMgr.S.SaveState(writer);
    CreditsMgr.S.SaveState(writer);
    DebriefMgr.S.SaveState(writer);
    DeckEditorMgr.S.SaveState(writer);
    EcoManager.S.SaveState(writer);
    EnemyCommander.S.SaveState(writer);
    EnemyEngine.S.SaveState(writer);
    GameMgr.S.SaveState(writer);
    HealthBarMgr.S.SaveState(writer);
    MedalMgr.S.SaveState(writer);
    ScoreManager.S.SaveState(writer);
    SummoningGate.S.SaveState(writer);
    TroopEngine.S.SaveState(writer);
    TutorialManager.S.SaveState(writer);
    VictoryMgr.S.SaveState(writer);
    XPMgr.S.SaveState(writer);
    // Nothing is stored until this call; a throw above leaves the previous save unchanged.
    writer.Save(false);

  }

  /// <summary>
  /// Saves only the deck, victory and XP state needed after a win.
  /// </summary>
  public void SaveVictoryInProgress() {
    Logg.Debugg("PersistenceMgr - SaveVictoryInProgress()");
    ES2Writer writer = ES2Writer.Create("Victory");
    DeckEditorMgr.S.SaveState(writer);
    VictoryMgr.S.SaveState(writer);
    XPMgr.S.SaveState(writer);
    writer.Save(false);
  }
}
