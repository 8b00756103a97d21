/*
 * Holds the battle-wide state other managers read: the opposing commander and its AI playbook, the
 * victory flag, the lane surcharge and the scene objects written into a saved battle. The
 * commander death event, attached while enabled, decides the victory and calls EndCombat.
 * EndCombat deletes the saved battle at once and then, in a coroutine, awards medals and XP, saves
 * prefs and any victory, unloads the battle and loads the Debrief or Ending scene. SaveState and
 * RestoreState write and read this state under gameMgr tags.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GameMgr : MonoBehaviour {
  public static GameMgr S { get { return _thisInstance; } }

  public void Awake() {
    _thisInstance = this;
  }

  public void OnEnable() {
    Commander.CommanderDeathEvent += CommanderDeathEventHandler;
  }

  public void OnDisable() {
    Commander.CommanderDeathEvent -= CommanderDeathEventHandler;
  }

  /// <summary>
  /// A fallen commander ends the battle: a victory when it is the enemy's.
  /// </summary>
  public void CommanderDeathEventHandler(Commander commander) {
    // The player's own commander falling is a defeat.
    _isPlayerVictory = commander.team == Team.Enemy;
    EndCombat();
  }

  public PackedSprite victorySprite { get { return _victorySprite; } set { _victorySprite = value; } }
  public EnemyCommander opposingCommander { get { return _opposingCommander; } set { _opposingCommander = value; } }
  public List<TroopSprite> allTroopSprites { get { return _allTroopSprites; } set { _allTroopSprites = value; } }
  public List<CombatCard> allCombatCards { get { return _allCombatCards; } set { _allCombatCards = value; } }
  public List<CombatCardYellow> allYellowCombatCards { get { return _allYellowCombatCards; } set { _allYellowCombatCards = value; } }
  public bool tutorialIsOffTheRails { get { return _tutorialIsOffTheRails; } set { _tutorialIsOffTheRails = value; } }

  private static GameMgr _thisInstance;
  private static GameObject _thisGameObject;
  private int _overkillPoints;
  private EnemyCommander _opposingCommander;
  private List<TroopSprite> _allTroopSprites;
  private List<CombatCard> _allCombatCards;
  private List<CombatCardYellow> _allYellowCombatCards; 
  private bool _tutorialIsOffTheRails;
  private PackedSprite _victorySprite;
  private bool _isPlayerVictory;
  private int _laneSurcharge;
  /// <summary>
  /// Uses the easy commands until a commander is picked on the main menu.
  /// </summary>
  private List<AI.HandPriority> _enemyCommands = EnemyCommandLibrary.easyCommanderCommands;

  /// <summary>
  /// The playbook chosen with the opposing commander, for the enemy AI.
  /// </summary>
  public List<AI.HandPriority> enemyCommands { get { return _enemyCommands; } set { _enemyCommands = value; } }

  /// <summary>
  /// Set when the battle ends with the enemy commander fallen.
  /// </summary>
  public bool isPlayerVictory { get { return _isPlayerVictory; } set { _isPlayerVictory = value; } }
  /// <summary>
  /// Points added to a card's cost when it is deployed.
  /// </summary>
  public int laneSurcharge { get { return _laneSurcharge; } set { _laneSurcharge = value; } }
  /// <summary>
  /// Every value of the enum, in ascending order of value; MedalMgr builds one list per commander
  /// from it.
  /// </summary>
  public EnemyCommander[] allEnemyCommanders { get { return (EnemyCommander[])Enum.GetValues(typeof(EnemyCommander)); } }

  public void SaveState(ES2Writer writer) {
    writer.Write(_overkillPoints, typeof(int), "gameMgr._overkillPoints");
    writer.Write(_opposingCommander, "gameMgr._opposingCommander");

    _allTroopSprites = new List<TroopSprite>();
    // Gathered from the live scene at save time, so the field holds what was just saved.
    _allTroopSprites.AddRange(GameObject.FindSceneObjectsOfType(typeof(TroopSprite)) as TroopSprite[]);
    writer.Write(_allTroopSprites, typeof(TroopSprite[]), "gameMgr._allTroopSprites"); 

    // A local list, so the field is not replaced here as the other two are.
    List<CombatCard> allCombatCards = new List<CombatCard>();
    allCombatCards.AddRange(GameObject.FindSceneObjectsOfType(typeof(CombatCard)) as CombatCard[]);
    writer.Write(allCombatCards, typeof(CombatCard[]), "gameMgr._allCombatCards");

    _allYellowCombatCards = new List<CombatCardYellow>();
    _allYellowCombatCards.AddRange(GameObject.FindSceneObjectsOfType(typeof(CombatCardYellow)) as CombatCardYellow[]);
    writer.Write(_allYellowCombatCards, typeof(CombatCardYellow[]), "gameMgr._allYellowCombatCards");
    writer.Write(_tutorialIsOffTheRails, typeof(bool), "gameMgr._tutorialIsOffTheRails");
    writer.Write(_enemyCommands, typeof(AI.HandPriority[]), "gameMgr._enemyCommands");
  }

  public void RestoreState(ES2Reader reader) {
    _overkillPoints = reader.Read<int>("gameMgr._overkillPoints");
    // Without the tag, the commander already set is kept.
    if(reader.TagExists("gameMgr._opposingCommander")) _opposingCommander = reader.Read<EnemyCommander>("gameMgr._opposingCommander");

    _allTroopSprites = new List<TroopSprite>();
    _allTroopSprites.AddRange(reader.ReadArray<TroopSprite>("gameMgr._allTroopSprites"));

    _allCombatCards = new List<CombatCard>();
    _allCombatCards.AddRange(reader.ReadArray<CombatCard>("gameMgr._allCombatCards"));

    _allYellowCombatCards = new List<CombatCardYellow>();
    _allYellowCombatCards.AddRange(reader.ReadArray<CombatCardYellow>("gameMgr._allYellowCombatCards"));

    _tutorialIsOffTheRails = reader.Read<bool>("gameMgr._tutorialIsOffTheRails");
    _enemyCommands = new List<AI.HandPriority>(reader.ReadArray<AI.HandPriority>("gameMgr._enemyCommands"));
  }

  /// <summary>
  /// Applies the stored overkill points to the yellow commander through AddHp, refreshes its text,
  /// empties the field's owned troops and zeroes the points so they are applied once.
  /// </summary>
  public void Overkill() {
    LogMgr.S.Debugg("GameMgr - Overkill: " + _overkillPoints);
    BattleMgr.S.CommanderYellow.AddHp(_overkillPoints);
    BattleMgr.S.CommanderYellow.UpdateHpText();
    Battlefield.S.ownedTroops = new List<TroopSprite>();
    _overkillPoints = 0;
  }

  public void EndCombat() {
    LogMgr.S.Debugg("GameMgr - EndCombat");
    // Raised before the one-second wait so SaveGameInProgress cannot write the Game entry back in
    // the meantime; SubEndCombat lowers it again.
    PersistenceMgr.S.erasingState = true;
    ES2.Delete("Game");
    StartCoroutine(SubEndCombat());
  }

  /// <summary>
  /// Stops the battle, awards and saves medals and XP, then shows the debrief, or the ending after
  /// the last commander falls.
  /// </summary>
  private System.Collections.IEnumerator SubEndCombat() {
    yield return new WaitForSeconds(1.0f);
    // Stops every coroutine the turn manager is running before the battle is wound up.
    BattleMgr.S.turnMgr.StopAllCoroutines();
    BattleMgr.S.cardPileMgr.EndCombat();
    // A fresh list, so the debrief shows only this battle's medals.
    MedalMgr.S.medalsAwardedThisBattle = new List<String>();
    MedalMgr.S.AwardMedals();
    MedalMgr.S.SaveMedalsWon();
    // On a victory, 300 combat points and 200 victory points with a multiplier of 1.5 give 750 XP;
    // the cast truncates, so 333 points at 1.5 give 499. A defeat adds 0.
    XPManager.S.AddXP(_isPlayerVictory ? (int)((ScoreManager.S.currentScore + ScoreManager.S.victoryPoints) * XPManager.S.levelInfo.multiplier[_opposingCommander]) : 0);
    PersistenceMgr.S.SavePrefs();
    // DebriefMgr deletes this Victory entry once it has handed out the loot.
    if(_isPlayerVictory) PersistenceMgr.S.SaveVictoryInProgress();
    The.S.UnloadBattle();
    PersistenceMgr.S.erasingState = false;
    // Beating HateBit is the only case that loads the Ending scene.
    bool isEnding = _isPlayerVictory && _opposingCommander == EnemyCommander.HateBit;
    Application.LoadLevel(isEnding ? "Ending" : "Debrief");
    // A one-frame wait lets the loaded scene's objects wake, so Ending.S is set before it is used.
    yield return null;
    if(isEnding) Ending.S.PlayEnding();
  }
}
