/*
 * Tracks the medals earned in a battle and those won against each commander. Handlers attached
 * while enabled set the per-battle flags and counters from cards used, deployments, enemy kills,
 * cleared yellow units and the enemy commander's fall; ScoreManager also sets some of them through
 * the properties. When a battle ends, GameMgr empties medalsAwardedThisBattle and calls
 * AwardMedals, which on a victory turns each set flag into a medal ID. GameMgr then calls
 * SaveMedalsWon, which writes every commander's list to Easy Save under count and item tags that
 * LoadMedalsWon reads back at Start. SaveState and RestoreState carry all of it inside a saved
 * battle.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class MedalMgr : MonoBehaviour {
  private static MedalMgr _thisInstance;
  public static MedalMgr S { get { return _thisInstance; } }

  /// <summary>
  /// One list of medal IDs per commander; AwardMedals adds an ID only when it is absent.
  /// </summary>
  public Dictionary<EnemyCommander, List<String>> medalsWon { get { return _medalsWon; } set { _medalsWon = value; } }
  /// <summary>
  /// This battle's IDs in award order, which may repeat; the debrief shows each one once.
  /// </summary>
  public List<String> medalsAwardedThisBattle { get { return _medalsAwardedThisBattle; } set { _medalsAwardedThisBattle = value; } }

  public bool isBarbarian { get { return _isBarbarian; } set { _isBarbarian = value; } }
  public bool isBorderGuard { get { return _isBorderGuard; } set { _isBorderGuard = value; } }
  public bool isCollector { get { return _isCollector; } set { _isCollector = value; } }
  public bool isEpicCollector { get { return _isEpicCollector; } set { _isEpicCollector = value; } }
  public bool isEpicStarNerd { get { return _isEpicStarNerd; } set { _isEpicStarNerd = value; } }
  public bool isHoplite { get { return _isHoplite; } set { _isHoplite = value; } }
  public bool isIndestructible { get { return _isIndestructible; } set { _isIndestructible = value; } }
  public bool isInvader { get { return _isInvader; } set { _isInvader = value; } }
  public bool isMasterKiller { get { return _isMasterKiller; } set { _isMasterKiller = value; } }
  public bool isPerfectionist { get { return _isPerfectionist; } set { _isPerfectionist = value; } }
  public bool isPurpleHeart { get { return _isPurpleHeart; } set { _isPurpleHeart = value; } }
  public bool isShockAndAwe { get { return _isShockAndAwe; } set { _isShockAndAwe = value; } }
  public bool isTrueCalculord { get { return _isTrueCalculord; } set { _isTrueCalculord = value; } }
  public bool isTactician { get { return _isTactician; } set { _isTactician = value; } }

  /// <summary>
  /// Units cleared from the yellow hand in the battle; 5 makes a collector and 10 an epic
  /// collector.
  /// </summary>
  public int squashedUnitsYellowTotal { get { return _squashedUnitsYellowTotal; } set { _squashedUnitsYellowTotal = value; } }
  public int pointsHealedBlueTotal { get { return _pointsHealedBlueTotal; } set { _pointsHealedBlueTotal = value; } }
  /// <summary>
  /// Written by ScoreManager at each turn start as the damage dealt to the enemy commander since
  /// the previous one.
  /// </summary>
  public int damageDoneThisTurn { get { return _damageDoneThisTurn; } set { _damageDoneThisTurn = value; } }
  /// <summary>
  /// Counted up here for each card used; ScoreManager zeroes it at turn start and, when a card is
  /// used, sets it to the calculator's active points cost.
  /// </summary>
  public int cardsUsedThisTurn { get { return _cardsUsedThisTurn; } set { _cardsUsedThisTurn = value; } }

  private Dictionary<EnemyCommander, List<String>> _medalsWon;
  private List<String> _medalsAwardedThisBattle;

  private bool _isBarbarian;
  private bool _isBorderGuard;
  private bool _isCollector;
  private bool _isEpicCollector;
  private bool _isEpicStarNerd;
  private bool _isHoplite;
  private bool _isIndestructible;
  private bool _isInvader;
  private bool _isMasterKiller;
  private bool _isPerfectionist;
  private bool _isPurpleHeart;
  private bool _isShockAndAwe;
  private bool _isTrueCalculord;
  private bool _isTactician;
  
  private int _squashedUnitsYellowTotal;
  private int _pointsHealedBlueTotal;
  private int _damageDoneThisTurn;
  private int _cardsUsedThisTurn;

  public void OnEnable () {
    // The events are static; OnDisable detaches the same handlers so a disabled manager is not
    // called.
    DeploymentManager.CardSuccessfullyUsedEvent += CardSuccessfullyUsedEventHandler;
    TroopSprite.FinishedDeployingTroopSpriteEvent += FinishedDeployingTroopSpriteEventHandler;
    TroopSprite.TroopKilledEvent += TroopKilledEventHandler;
    CombatCardYellow.ClearedUnitEvent += ClearedUnitEventHandler;
    CombatCardYellow.TappedYellowCombatCardEvent += TappedYellowCombatCardEventHandler;
    Commander.CommanderDeathEvent += CommanderDeathEventHandler;
  }
  
  public void OnDisable () {
    DeploymentManager.CardSuccessfullyUsedEvent -= CardSuccessfullyUsedEventHandler;
    TroopSprite.FinishedDeployingTroopSpriteEvent -= FinishedDeployingTroopSpriteEventHandler;
    TroopSprite.TroopKilledEvent -= TroopKilledEventHandler;
    CombatCardYellow.ClearedUnitEvent -= ClearedUnitEventHandler;
    CombatCardYellow.TappedYellowCombatCardEvent -= TappedYellowCombatCardEventHandler;
    Commander.CommanderDeathEvent -= CommanderDeathEventHandler;
  }
  
  public void Awake() {
    _thisInstance = this;
    LogMgr.S.Debugg("MedalMgr - Awake");
  }

  public void Start() {
    // Loaded in Start rather than Awake because it reads GameMgr.S, which is set only when GameMgr
    // wakes.
    LoadMedalsWon();
  }

  /// <summary>
  /// Clears the battle's flags and counters but keeps the medals won and this battle's list.
  /// </summary>
  public void Reset () {
    _isBarbarian = false;
    _isBorderGuard = false;
    _isCollector = false;
    _isEpicCollector = false;
    _isEpicStarNerd = false;
    _isHoplite = false;
    _isIndestructible = false;
    _isInvader = false;
    _isMasterKiller = false;
    _isPerfectionist = false;
    _isPurpleHeart = false;
    _isShockAndAwe = false;
    _isTrueCalculord = false;
    _isTactician = false;
    _squashedUnitsYellowTotal = 0;
    _damageDoneThisTurn = 0;
    _cardsUsedThisTurn = 0;
  }

  public void SaveState(ES2Writer writer) {
    // The dictionary and the list are each written whole under one tag.
    writer.Write(_medalsWon, typeof(Dictionary<EnemyCommander, List<String>>), "medalMgr._medalsWon");
    writer.Write(_medalsAwardedThisBattle, typeof(List<String>), "medalMgr._medalsAwardedThisBattle");
    writer.Write(_isBarbarian, typeof(bool), "medalMgr._isBarbarian");
    writer.Write(_isBorderGuard, typeof(bool), "medalMgr._isBorderGuard");
    writer.Write(_isCollector, typeof(bool), "medalMgr._isCollector");
    writer.Write(_isEpicCollector, typeof(bool), "medalMgr._isEpicCollector");
    writer.Write(_isEpicStarNerd, typeof(bool), "medalMgr._isEpicStarNerd");
    writer.Write(_isHoplite, typeof(bool), "medalMgr._isHoplite");
    writer.Write(_isIndestructible, typeof(bool), "medalMgr._isIndestructible");
    writer.Write(_isInvader, typeof(bool), "medalMgr._isInvader");
    writer.Write(_isMasterKiller, typeof(bool), "medalMgr._isMasterKiller");
    writer.Write(_isPerfectionist, typeof(bool), "medalMgr._isPerfectionist");
    writer.Write(_isPurpleHeart, typeof(bool), "medalMgr._isPurpleHeart");
    writer.Write(_isShockAndAwe, typeof(bool), "medalMgr._isShockAndAwe");
    writer.Write(_isTrueCalculord, typeof(bool), "medalMgr._isTrueCalculord");
    writer.Write(_isTactician, typeof(bool), "medalMgr._isTactician");
    writer.Write(_squashedUnitsYellowTotal, typeof(int), "medalMgr._squashedUnitsYellowTotal");
    writer.Write(_pointsHealedBlueTotal, typeof(int), "medalMgr._pointsHealedBlueTotal");
    writer.Write(_damageDoneThisTurn, typeof(int), "medalMgr._damageDoneThisTurn");
    writer.Write(_cardsUsedThisTurn, typeof(int), "medalMgr._cardsUsedThisTurn");
  }

  public void RestoreState(ES2Reader reader) {
    // Replaces the medals won loaded at Start with those of the saved battle.
    _medalsWon = reader.Read<Dictionary<EnemyCommander, List<String>>>("medalMgr._medalsWon");
    _medalsAwardedThisBattle = reader.Read<List<String>>("medalMgr._medalsAwardedThisBattle");
    _isBarbarian = reader.Read<bool>("medalMgr._isBarbarian");
    _isBorderGuard = reader.Read<bool>("medalMgr._isBorderGuard");
    _isCollector = reader.Read<bool>("medalMgr._isCollector");
    _isEpicCollector = reader.Read<bool>("medalMgr._isEpicCollector");
    _isEpicStarNerd = reader.Read<bool>("medalMgr._isEpicStarNerd");
    _isHoplite = reader.Read<bool>("medalMgr._isHoplite");
    _isIndestructible = reader.Read<bool>("medalMgr._isIndestructible");
    _isInvader = reader.Read<bool>("medalMgr._isInvader");
    _isMasterKiller = reader.Read<bool>("medalMgr._isMasterKiller");
    _isPerfectionist = reader.Read<bool>("medalMgr._isPerfectionist");
    _isPurpleHeart = reader.Read<bool>("medalMgr._isPurpleHeart");
    _isShockAndAwe = reader.Read<bool>("medalMgr._isShockAndAwe");
    _isTrueCalculord = reader.Read<bool>("medalMgr._isTrueCalculord");
    _isTactician = reader.Read<bool>("medalMgr._isTactician");
    _squashedUnitsYellowTotal = reader.Read<int>("medalMgr._squashedUnitsYellowTotal");
    _pointsHealedBlueTotal = reader.Read<int>("medalMgr._pointsHealedBlueTotal");
    _damageDoneThisTurn = reader.Read<int>("medalMgr._damageDoneThisTurn");
    _cardsUsedThisTurn = reader.Read<int>("medalMgr._cardsUsedThisTurn");
  }

  public void LoadMedalsWon() {
    _medalsWon = new Dictionary<EnemyCommander, List<String>>();
    
    // One entry per commander, so later lookups by the opposing commander find a list.
    foreach(EnemyCommander enemyCommander in GameMgr.S.allEnemyCommanders) {
      _medalsWon.Add(enemyCommander, new List<String>());
      
      // Tags are keyed by the enum's number: a commander of value 2 uses medalsWon-2_count and
      // medalsWon-2_item0, _item1 and so on.
      if(ES2.Exists("medalMgr?tag=medalsWon-" + (int)enemyCommander + "_count")) {
        int count = ES2.Load<int>("medalMgr?tag=medalsWon-" + (int)enemyCommander + "_count");
        for(int i = 0; i < count; i ++) {
          _medalsWon[enemyCommander].Add(ES2.Load<String>("medalMgr?tag=medalsWon-" + (int)enemyCommander + "_item" + i));
        }
      } else {
        // A commander never saved gets a count of 0, so the next load finds the tag.
        ES2.Save<int>(0, "medalMgr?tag=medalsWon-" + (int)enemyCommander + "_count");
      }
    }
  }

  public void SaveMedalsWon() {
    // Rewrites each count and items 0 to count minus one; an item left past a smaller count is
    // never read, because loading stops at the count.
    foreach(EnemyCommander enemyCommander in _medalsWon.Keys) {
      ES2.Save<int>(_medalsWon[enemyCommander].Count, "medalMgr?tag=medalsWon-" + (int)enemyCommander + "_count");

      for(int i = 0; i < _medalsWon[enemyCommander].Count; i ++) {
        ES2.Save(_medalsWon[enemyCommander][i], "medalMgr?tag=medalsWon-" + (int)enemyCommander + "_item" + i);
      }
    }
  }

  public void AwardMedals() {
    LogMgr.S.Debugg("MedalMgr - AwardMedals. Won with?:" + GameMgr.S.isPlayerVictory);
    // A defeat awards nothing and leaves this battle's list empty.
    if(!GameMgr.S.isPlayerVictory) return;
    
    if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.PURPLE_HEART.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.PURPLE_HEART.medalID);
    _medalsAwardedThisBattle.Add(ECMedalType.PURPLE_HEART.medalID);
    PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.PURPLE_HEART.medalID);
    
    // Each block that follows has the same shape: the medal goes into the opposing commander's
    // list only if absent, while this battle's list and the device's medalsDict list get it
    // without a check.
    if(_isBarbarian) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.BARBARIAN.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.BARBARIAN.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.BARBARIAN.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.BARBARIAN.medalID);
    }

    if(_isBorderGuard) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.BORDER_GUARD.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.BORDER_GUARD.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.BORDER_GUARD.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.BORDER_GUARD.medalID);
    }

    if(_isCollector) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.COLLECTOR.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.COLLECTOR.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.COLLECTOR.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.COLLECTOR.medalID);
    }
    // A total of 10 cleared units also passes the collector's 5, so both medals are given.
    if(_isEpicCollector) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.EPIC_COLLECTOR.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.EPIC_COLLECTOR.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.EPIC_COLLECTOR.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.EPIC_COLLECTOR.medalID);
    }

    if(_isEpicStarNerd) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.EPIC_STAR_NERD.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.EPIC_STAR_NERD.medalID);
       _medalsAwardedThisBattle.Add(ECMedalType.EPIC_STAR_NERD.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.EPIC_STAR_NERD.medalID);
    }

    if(_isHoplite) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.HOPLITE.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.HOPLITE.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.HOPLITE.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.HOPLITE.medalID);
    }

    if(_isIndestructible) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.INDESTRUCTIBLE.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.INDESTRUCTIBLE.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.INDESTRUCTIBLE.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.INDESTRUCTIBLE.medalID);
    }

    if(_isInvader) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.INVADER.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.INVADER.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.INVADER.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.INVADER.medalID);
    }

    // Set by TroopKilledEventHandler once five enemy troops fall in one turn.
    if(_isMasterKiller) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.MASTER_KILLER.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.MASTER_KILLER.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.MASTER_KILLER.medalID); 
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.MASTER_KILLER.medalID);
    }

    // Set by the enemy commander's death at exactly zero hit points.
    if(_isPerfectionist) {
      LogMgr.S.Debugg("MedalMgr - AwardMedals!!! Won with Perfectionist!");
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.PERFECTIONIST.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.PERFECTIONIST.medalID);
      
      _medalsAwardedThisBattle.Add(ECMedalType.PERFECTIONIST.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.PERFECTIONIST.medalID);
    }

    // Set when the player's commander ends with three hit points or fewer.
    if(_isPurpleHeart) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.PURPLE_HEART.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.PURPLE_HEART.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.PURPLE_HEART.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.PURPLE_HEART.medalID);
    }

    // Set by ScoreManager when ten or more damage is dealt in one turn.
    if(_isShockAndAwe) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.SHOCK_AND_AWE.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.SHOCK_AND_AWE.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.SHOCK_AND_AWE.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.SHOCK_AND_AWE.medalID);
    }

    // Set by the first tactic card used in the battle, which also rules out the barbarian medal.
    if(_isTactician) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.TACTICIAN.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.TACTICIAN.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.TACTICIAN.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.TACTICIAN.medalID);
    }

    // Set by ScoreManager when a card's points cost reaches the level's calculator size.
    if(_isTrueCalculord) {
      if(!_medalsWon[GameMgr.S.opposingCommander].Contains(ECMedalType.TRUE_CALCULORD.medalID)) _medalsWon[GameMgr.S.opposingCommander].Add(ECMedalType.TRUE_CALCULORD.medalID);
      _medalsAwardedThisBattle.Add(ECMedalType.TRUE_CALCULORD.medalID);
      PersistenceMgr.S.savedDeviceSortedDict["medalsDict"].Add(ECMedalType.TRUE_CALCULORD.medalID);
    }
  }

  public void CardSuccessfullyUsedEventHandler(Card card) {
    // Tactic use is remembered for the whole battle; CommanderDeathEventHandler turns its absence
    // into a barbarian.
    _cardsUsedThisTurn += 1;
    LogMgr.S.Debugg("MedalMgr - CardSuccessfullyUsedEventHandler. cardsUsedThisturn:" + _cardsUsedThisTurn);
    if(card.role == CardRole.TACTIC) _isTactician = true;
  }
  
  public void FinishedDeployingTroopSpriteEventHandler(TroopSprite troopSprite) {
    LogMgr.S.Debugg("MedalMgr - FinishedDeployingTroopSpriteEventHandler");
    // Checked after every troop's deployment, enemy or player, since only the player's troops are
    // counted.
    CheckInvader();
  }

  public void ClearedUnitEventHandler() {
    LogMgr.S.Debugg("MedalMgr - ClearedUnitEventHandler");
    // Both checks run on every cleared unit, so the flags turn on at the 5th and the 10th.
    _squashedUnitsYellowTotal += 1;
    CheckCollector();
    CheckEpicCollector();
  }

  /// <summary>
  /// An enemy troop killed scores and counts for the turn (five in a turn: master killer); one
  /// killed in the player's own end zone makes a border guard, one killed in the tube a hoplite.
  /// </summary>
  public void TroopKilledEventHandler(TroopSprite troopSprite) {
    // Kills of the player's own troops give neither points nor medals.
    if(troopSprite.team != Team.Enemy) return;
    LogMgr.S.Debugg("MedalMgr - TroopKilledEventHandler: " + troopSprite.name);
    ScoreManager.S.AddPoints((int)CsvMgr.S.scoreAmountDict["troop_killed"]);
    // Setting the property also runs ScoreManager.CheckOverkill, which scores an overkill from the
    // third kill of the turn.
    ScoreManager.S.TroopsKilledThisTurn += 1;
    // The count is zeroed by ScoreManager at each turn start.
    if(ScoreManager.S.TroopsKilledThisTurn >= 5) _isMasterKiller = true;
    if(troopSprite.zoneID == ZoneID.Zero) _isBorderGuard = true;
    if(troopSprite.laneID == LaneID.Tube) _isHoplite = true;
  }

  /// <summary>
  /// Only logs the tap.
  /// </summary>
  public void TappedYellowCombatCardEventHandler(CombatCardYellow combatCardYellow) {
    LogMgr.S.Debugg("MedalMgr - TappedYellowCombatCardEventHandler: " + combatCardYellow.name);
  }

  /// <summary>
  /// The enemy's fall sets the medals of the commanders' hit points: full health is
  /// indestructible, three or fewer a purple heart, the enemy at exactly zero a perfectionist;
  /// a score of 1000 makes an epic star nerd; a win without tactic cards is a barbarian's.
  /// </summary>
  public void CommanderDeathEventHandler(Commander commander) {
    if(commander.team != Team.Enemy) return;
    // CommanderBlue is read as the player's commander: with a starting health of 20, ending on 20
    // is indestructible and ending on 3 is a purple heart.
    int hp = BattleMgr.S.CommanderBlue.currentHp;
    _isIndestructible = hp >= XPManager.S.levelInfo.startingHealth;
    _isPurpleHeart = hp <= 3;
    // Only exactly zero counts; a commander driven below zero gives no perfectionist.
    _isPerfectionist = commander.currentHp == 0;
    _isEpicStarNerd = ScoreManager.S.currentScore >= 1000;
    // Decided at this moment from whether any tactic card was used.
    _isBarbarian = !_isTactician;
  }

  /// <summary>
  /// Five of the player's troops on the field at once.
  /// </summary>
  public void CheckInvader() {
    int troops = 0;
    // Scans the whole scene each time; enemy troops are not counted.
    foreach(TroopSprite troop in FindObjectsOfType<TroopSprite>()) if(troop.team == Team.Human) troops++;
    if(troops >= 5) _isInvader = true;
  }

  public void CheckCollector() {
    // Nothing here lowers the flag once set; only Reset does.
    if(_squashedUnitsYellowTotal >= 5) _isCollector = true;
  }

  public void CheckEpicCollector() {
    if(_squashedUnitsYellowTotal >= 10) _isEpicCollector = true;
  }
}
