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
  
  private int _currentScore;
  private int _troopsKilledThisTurn;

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
    // The waits are started but not awaited, so the positions below are set at once.
    StartCoroutine(UnityUtil.WaitFor2(gameObject.transform,"IsTweening","==",false));
    StartCoroutine(UnityUtil.WaitFor2(gameObject.transform.GetChild(0),"IsTweening","==",false));
    gameObject.transform.GetChild(0).transform.position = new Vector3(0, 0, 10);
    gameObject.transform.position = new Vector3(-380, 185, 1);
    scoreSpriteText.Text = "SCORE: 0";
  }

  public void SaveState(ES2Writer writer) {
    writer.Write(_currentScore, typeof(int), "scoreMgr._currentScore");
  }

  public void RestoreState(ES2Reader reader) {
    _currentScore = reader.Read<int>("scoreMgr._currentScore");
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
  }
  
  public void TurnStartedEventHandler() {

  }

  public void CheckOverkill() {
  }

  public void CommanderDeathEventHandler(Commander commander) {
  }

  public void SpriteTappedEventHandler(GameObject spriteGO) {
  }
}
