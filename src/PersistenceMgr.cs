/*
 * Keeps the player's prefs, XP and owned SKUs in Easy Save under persistenceMgr tags and loads
 * them at wake. A battle in progress is saved or restored by passing one Easy Save writer or
 * reader for the Game entry through each manager in turn. A won battle's debrief state goes to a
 * separate Victory entry. GameMgr raises erasingState while a battle ends, which stops the battle
 * from being saved. Most managers are reached through their static S without a check, so those
 * must exist; the main menu, debrief and deck editor are tested first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PersistenceMgr : MonoBehaviour {
  private static PersistenceMgr _thisInstance;
  /// <summary>
  /// Set by Awake; other scripts reach the prefs through it.
  /// </summary>
  public static PersistenceMgr S { get { return _thisInstance; } }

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
  /// Lists of IDs saved on the device by name; "medalsDict" holds every medal ever awarded.
  /// </summary>
  public SortedDictionary<string, List<string>> savedDeviceSortedDict { get { return _savedDeviceSortedDict; } set { _savedDeviceSortedDict = value; } }
  /// <summary>
  /// Set while the battle's state is being cleared, so nothing saves the battle meanwhile.
  /// </summary>
  public bool erasingState { get { return _erasingState; } set { _erasingState = value; } }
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
  /// <summary>
  /// Starts with an empty medalsDict list, so AwardMedals can add to it without a check.
  /// </summary>
  private SortedDictionary<string, List<string>> _savedDeviceSortedDict = new SortedDictionary<string, List<string>> { { "medalsDict", new List<string>() } };
  private bool _erasingState;

  public void Awake() {
    _thisInstance = this;
    LogMgr.S.Debugg("PersistenceMgr - Awake");
    // A fresh save has no prefs yet; saving the defaults first lets LoadPrefs read every tag.
    if(!ES2.Exists("persistenceMgr?tag=totalXP")) SavePrefs();
    // The log path is stored once, the first time, and read back as currentLogFile.
    if(!ES2.Exists("persistenceMgr?tag=currentLogFile")) ES2.Save(LogMgr.S.logPath, "persistenceMgr?tag=currentLogFile");
    LoadPrefs();
  }

  public void Start() {
    // Runs after every Awake, when LoadPrefs has already filled the list.
    LogMgr.S.Debugg("PersistenceMgr - IAP total owned skus. " + _ownedSkus.Count);
  }

  public void LoadPrefs() {
    _currentLogFile = ES2.Load<string>("persistenceMgr?tag=currentLogFile");
    _isTurboMode = ES2.Load<bool>("persistenceMgr?tag=isTurboMode");
    _unlockAllEnemies = ES2.Load<bool>("persistenceMgr?tag=unlockAllEnemies");
    _payAnyNumeral = ES2.Load<bool>("persistenceMgr?tag=payAnyNumeral");
    _pacifistCommanders = ES2.Load<bool>("persistenceMgr?tag=pacifistCommanders");
    _credits = ES2.Load<bool>("persistenceMgr?tag=medalsSkin1");
    _editedDeck2 = ES2.Load<bool>("persistenceMgr?tag=medalsSkin2");
    _editedDeck3 = ES2.Load<bool>("persistenceMgr?tag=medalsSkin3");
    _tutorialPointsGot = ES2.Load<bool>("persistenceMgr?tag=activeDeckType");
    _deckEditorOverviewStep = ES2.Load<int>("persistenceMgr?tag=activeDeckKey");
    _xp = ES2.Load<int>("persistenceMgr?tag=totalXP");
    // The ?? gives an empty list when LoadList returns null.
    _ownedSkus = ES2.LoadList<string>("user_owns") ?? new List<string>();
  }

  /// <summary>
  /// currentLogFile and the owned SKUs are not among the prefs written here.
  /// </summary>
  public void SavePrefs() {
    LogMgr.S.Debugg("PersistenceMgr - SavePrefs");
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

  /// <summary>
  /// The engine's message when the application goes to the background: a battle on is saved.
  /// </summary>
  public void OnApplicationPause(bool isPaused) {
    // BattleMgr.S tests false when no battle manager exists, as a Unity object does when null or
    // destroyed, so only a battle in progress is saved.
    if(isPaused && BattleMgr.S) SaveGameInProgress();
  }

  /// <summary>
  /// Saved at each turn start and on pause; managers of other scenes than the battle are absent.
  /// </summary>
  public void SaveGameInProgress() {
    // Raised by GameMgr while a battle ends, after it has deleted the Game entry.
    if(_erasingState) return;
    LogMgr.S.Debugg("PersistenceMgr - SaveGameInProgress()");

    // Every manager writes into this one writer under its own tags.
    ES2Writer writer = ES2Writer.Create("Game");
    BGManager.S.SaveState(writer);
    DeploymentManager.S.SaveState(writer);
    if(MainMenuManager.S) MainMenuManager.S.SaveState(writer);
    Ending.S.SaveState(writer);
    if(DebriefMgr.S) DebriefMgr.S.SaveState(writer);
    if(DeckEditor.S) DeckEditor.S.SaveState(writer);
    Calculator.S.SaveState(writer);
    GameMgr.S.SaveState(writer);
    // The yellow commander is saved before MedalMgr and the blue one after XPManager; entries are
    // read by tag, so RestoreState's different order still finds them.
    BattleMgr.S.CommanderYellow.SaveState(writer);
    MedalMgr.S.SaveState(writer);
    ScoreManager.S.SaveState(writer);
    Battlefield.S.SaveState(writer);
    TutorialManager.S.SaveState(writer);
    XPManager.S.SaveState(writer);
    BattleMgr battle = BattleMgr.S;
    battle.CommanderBlue.SaveState(writer);
    battle.cardPileMgr.SaveState(writer);
    battle.cardHand.SaveState(writer);
    battle.cardHandYellow.SaveState(writer);
    battle.bonusMgr.SaveState(writer);
    battle.calculordRatingMgr.SaveState(writer);
    battle.AI.SaveState(writer);
    battle.turnMgr.SaveState(writer);
    writer.Save(false);

  }

  /// <summary>
  /// Reads back in the battle scene what SaveGameInProgress wrote. The field comes before the
  /// medals, whose counts its troops' deployment would change.
  /// </summary>
  public void RestoreGameInProgress() {
    LogMgr.S.Debugg("PersistenceMgr - RestoreGameInProgress()");
    // Reads the Game entry; each manager reads back the tags it wrote.
    ES2Reader reader = ES2Reader.Create("Game");
    BattleMgr battle = BattleMgr.S;
    BGManager.S.RestoreState(reader);
    DeploymentManager.S.RestoreState(reader);
    if(MainMenuManager.S) MainMenuManager.S.RestoreState(reader);
    Ending.S.RestoreState(reader);
    if(DebriefMgr.S) DebriefMgr.S.RestoreState(reader);
    if(DeckEditor.S) DeckEditor.S.RestoreState(reader);
    Calculator.S.RestoreState(reader);
    GameMgr.S.RestoreState(reader);
    // Both commanders come back before the field.
    battle.CommanderYellow.RestoreState(reader);
    battle.CommanderBlue.RestoreState(reader);
    Battlefield.S.RestoreState(reader);
    MedalMgr.S.RestoreState(reader);
    ScoreManager.S.RestoreState(reader);
    TutorialManager.S.RestoreState(reader);
    XPManager.S.RestoreState(reader);
    // The card piles and hands come back after the managers above.
    battle.cardPileMgr.RestoreState(reader);
    battle.cardHand.RestoreState(reader);
    battle.cardHandYellow.RestoreState(reader);
    battle.bonusMgr.RestoreState(reader);
    battle.calculordRatingMgr.RestoreState(reader);
    battle.AI.RestoreState(reader);
    battle.turnMgr.RestoreState(reader);
  }

  /// <summary>
  /// Written only after a victory, with what the debrief needs; DebriefMgr deletes it once the loot
  /// is handed out.
  /// </summary>
  public void SaveVictoryInProgress() {
    LogMgr.S.Debugg("PersistenceMgr - SaveVictoryInProgress()");
    ES2Writer writer = ES2Writer.Create("Victory");
    // The deck editor's state is written only when the deck editor exists.
    if(DeckEditor.S) DeckEditor.S.SaveState(writer);
    GameMgr.S.SaveState(writer);
    XPManager.S.SaveState(writer);
    // What the debrief shows, for a victory continued after a restart
    ScoreManager.S.SaveState(writer);
    MedalMgr.S.SaveState(writer);
    writer.Save(false);
  }
}
