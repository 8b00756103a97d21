using UnityEngine;

public partial class ScoreManager : MonoBehaviour {
  private static ScoreManager _thisInstance;
  public static ScoreManager S { get { return _thisInstance; } }

  public void Awake() {
    _thisInstance = this;
  }

  public SpriteText scoreSpriteText;
  public PackedSprite overkillSprite;
  public PackedSprite perfectionistSprite;

  public int currentScore { get { return _currentScore; } set { _currentScore = value; } }
  /// <summary>
  /// Setting the count always re-runs the overkill check, even for the same value.
  /// </summary>
  public int TroopsKilledThisTurn { get { return _troopsKilledThisTurn; } set { _troopsKilledThisTurn = value; CheckOverkill(); } }
  
  /// <summary>
  /// The victory bonus of the scoring table, added to the final score; none on defeat.
  /// </summary>
  public int victoryPoints { get { return GameMgr.S.isPlayerVictory ? (int)CsvMgr.S.scoreAmountDict["victory"] : 0; } }

  private int _currentScore;
  private int _troopsKilledThisTurn;
  private int _enemyHp;

  public void OnEnable() {
    Commander.CommanderDeathEvent += CommanderDeathEventHandler;
    DeploymentManager.CardSuccessfullyUsedEvent += CardSuccessfullyUsedEventHandler;
    TurnManager.TurnStartedEvent += TurnStartedEventHandler;
    SpriteUtil.SpriteTappedEvent += SpriteTappedEventHandler;
  }
  
  public void OnDisable() {
    Commander.CommanderDeathEvent -= CommanderDeathEventHandler;
    DeploymentManager.CardSuccessfullyUsedEvent -= CardSuccessfullyUsedEventHandler;
    TurnManager.TurnStartedEvent -= TurnStartedEventHandler;
    SpriteUtil.SpriteTappedEvent -= SpriteTappedEventHandler;
  }
  
  public void Start () {
    LogMgr.S.Debugg("ScoreManager - Start");
    RefreshScoreSprite();
  }
  
  public void Reset() {
    _currentScore = 0;
    // The enemy commander's starting hit points, so a first-turn hit is scored.
    _enemyHp = CsvMgr.S.commanderDict[GameMgr.S.opposingCommander].hp;
    // The waits are started but not awaited, so the positions below are set at once.
    StartCoroutine(UnityUtil.WaitFor(gameObject.transform,"IsTweening","==",false));
    StartCoroutine(UnityUtil.WaitFor(gameObject.transform.GetChild(0),"IsTweening","==",false));
    gameObject.transform.GetChild(0).position = new Vector3(0, 0, 10);
    gameObject.transform.position = new Vector3(-380, 185, 1);
    scoreSpriteText.Text = "SCORE: 0";
    overkillSprite.Hide(true);
    perfectionistSprite.Hide(true);
  }

  public void SaveState(ES2Writer writer) {
    writer.Write(_currentScore, typeof(int), "scoreMgr._currentScore");
    writer.Write(_enemyHp, "scoreMgr._enemyHp");
  }

  public void RestoreState(ES2Reader reader) {
    _currentScore = reader.Read<int>("scoreMgr._currentScore");
    _enemyHp = reader.Read<int>("scoreMgr._enemyHp");
    RefreshScoreSprite();
  }

  public void RefreshScoreSprite() {
    scoreSpriteText.transform.position = new Vector3(90, 7, 1);
    scoreSpriteText.Text = "SCORE: " + _currentScore;
    scoreSpriteText.MaxWidth = 300;
  }

  /// <summary>
  /// The float overload adds nothing to the score; only the int overload changes it.
  /// </summary>
  public void AddPoints(float points) {

  }

  public void AddPoints(int points) {
    _currentScore = _currentScore + points;
    RefreshScoreSprite();
  }
  
  public void CardSuccessfullyUsedEventHandler(Card cardUsed) {
    LogMgr.S.Debugg("ScoreManager - CardSuccessfullyUsedEventHandler");
    // This overwrites the medal counter with the active points cost instead of adding to it, so it
    // may conflict with MedalMgr's own increment.
    MedalMgr.S.cardsUsedThisTurn = Calculator.S.activePointsCost();
    // Every numeral of a full calculator spent on one card.
    if(MedalMgr.S.cardsUsedThisTurn >= XPManager.S.levelInfo.maxCalcSize) MedalMgr.S.isTrueCalculord = true;
    AddPoints((int)CsvMgr.S.scoreAmountDict[cardUsed.role == CardRole.TACTIC ? "tactic_used" : "card_used"]);
  }
  
  /// <summary>
  /// Scores the damage dealt to the enemy commander since the last turn start (ten or more is
  /// shock and awe), then clears the turn's counts and the overkill sprite.
  /// </summary>
  public void TurnStartedEventHandler() {
    int hp = BattleMgr.S.CommanderYellow.currentHp;
    MedalMgr.S.damageDoneThisTurn = Mathf.Max(0, _enemyHp - hp);
    _enemyHp = hp;
    AddPoints(MedalMgr.S.damageDoneThisTurn * (int)CsvMgr.S.scoreAmountDict["damage_dealt"]);
    if(MedalMgr.S.damageDoneThisTurn >= 10) MedalMgr.S.isShockAndAwe = true;
    MedalMgr.S.cardsUsedThisTurn = 0;
    TroopsKilledThisTurn = 0;
    overkillSprite.Hide(true);
  }

  /// <summary>
  /// From the third enemy troop killed in a turn, each kill is an overkill: the sprite shows and
  /// the overkill bonus is scored.
  /// </summary>
  public void CheckOverkill() {
    if(_troopsKilledThisTurn < 3) return;
    LogMgr.S.Debugg("ScoreManager - CheckOverkill: " + _troopsKilledThisTurn);
    overkillSprite.Show();
    AddPoints((int)CsvMgr.S.scoreAmountDict["overkill"]);
  }

  /// <summary>
  /// The enemy commander brought to exactly zero hit points is a perfectionist's kill.
  /// </summary>
  public void CommanderDeathEventHandler(Commander commander) {
    if(commander.team != Team.Enemy || commander.currentHp != 0) return;
    perfectionistSprite.Show();
    AddPoints((int)CsvMgr.S.scoreAmountDict["perfectionist"]);
  }

  /// <summary>
  /// A tap on the overkill or perfectionist sprite puts it away.
  /// </summary>
  public void SpriteTappedEventHandler(GameObject spriteGO) {
    foreach(PackedSprite sprite in new[] { overkillSprite, perfectionistSprite }) {
      if(sprite.gameObject == spriteGO) sprite.Hide(true);
    }
  }
}
