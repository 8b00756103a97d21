/*
 * Shows the result of the battle just ended and then sends the player on. Unity runs Start as a
 * coroutine. It first calls Reset to restore the layout and clear the per-battle fields, then
 * fills the screen from GameMgr, MedalMgr, ScoreManager, XPManager and PersistenceMgr and requests
 * an interstitial. _isShowingAd is set at that request and cleared by the close or fail-to-load
 * handlers, which OnEnable attaches to BannerViewManager's static events; SaveState and
 * RestoreState carry it with _recursionCount inside a saved battle. The two tap handlers restart
 * the main theme, hide the banner and hand over to TransitionManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class DebriefMgr : MonoBehaviour {
  private static DebriefMgr _thisInstance;
  /// <summary>
  /// Set by Awake, so it stays null until a debrief has woken; PersistenceMgr tests it before
  /// saving or restoring this manager.
  /// </summary>
  public static DebriefMgr S { get { return _thisInstance; } }

  public SpriteText avatarSpeechText;
  public GameObject lootGO;

  public PackedSprite backgroundSprite;
  public CommanderAvatar enemyAvatar;
  public GameObject numberCardPrefab;

  public List<PackedSprite> medalSprites;
  public List<SpriteText> medalTexts;
  public List<PackedSprite> newMedalSprites;

  public SpriteText combatPointsText;
  public SpriteText victoryPointsText;

  public GameObject levelUpGO;
  public SpriteText levelUpNewLevelText;
  public SpriteText levelUpLootText;

  public SpriteText finalScoreLeftText;
  public SpriteText finalScoreRightText;

  public GameObject clubButton;

  /// <summary>
  /// Names of the cards won this battle, filled by Start on a victory and emptied by Reset.
  /// </summary>
  private List<string> _droppedCardNames;
  private List<CombatCard> _droppedCards;

  /// <summary>
  /// Copy of GameMgr.S.isPlayerVictory taken at the start of Start.
  /// </summary>
  private bool _isVictory;
  /// <summary>
  /// True from the interstitial request in Start until BannerViewManager reports the ad closed or
  /// failed to load.
  /// </summary>
  private bool _isShowingAd;
  private int _recursionCount;

  void OnEnable() {
    // Calling Awake here sets S again every time the object is enabled, not only when it first
    // wakes.
    Awake();
    BannerViewManager.didCloseInterstitialEvent += didCloseInterstitialEventHandler;
    BannerViewManager.didFailToLoadInterstitialEvent += didFailToLoadInterstitialEventHandler;
  }

  void OnDisable() {
    // The events are static, so handlers left attached would keep calling a disabled or destroyed
    // debrief.
    BannerViewManager.didCloseInterstitialEvent -= didCloseInterstitialEventHandler;
    BannerViewManager.didFailToLoadInterstitialEvent -= didFailToLoadInterstitialEventHandler;
  }

  public void Awake() {
    _thisInstance = this;
    LogMgr.S.Debugg("DebriefMgr - Awake");
  }

  public void SaveState(ES2Writer writer) {
    // The tags must match those RestoreState reads.
    writer.Write(_isShowingAd, typeof(bool), "debriefMgr._isShowingAd");
    writer.Write(_recursionCount, typeof(int), "debriefMgr._recursionCount");
  }

  public void RestoreState(ES2Reader reader) {
    _isShowingAd = reader.Read<bool>("debriefMgr._isShowingAd");
    _recursionCount = reader.Read<int>("debriefMgr._recursionCount");
  }

  public void Reset() {
    _droppedCardNames = new List<string>();
    _droppedCards = new List<CombatCard>();
    _isVictory = false;
    _isShowingAd = false;
    _recursionCount = 0;
    // Completing a running tween jumps it to its end now, so it cannot move the object after the
    // position set below.
    GoTween t = gameObject.GetTween();
    if(t != null) {
      t.complete();
    }
    // The level-up panel is hidden a tenth of a second later, not at once; Start can only show it
    // after its own one-second wait.
    StartCoroutine(HideLevelUpScreenAfterTime(0.1f));

    transform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
    avatarSpeechText.Text = MainMenuManager.S.getRandomAvatarText();
    avatarSpeechText.ScaleFontAndText();
    avatarSpeechText.transform.localPosition = new Vector3(avatarSpeechText.transform.position.x, avatarSpeechText.transform.position.y, -1.0f);
    // With every enemy unlocked, the avatar is shown at difficulty 3 rather than as the chosen
    // commander.
    if (PersistenceMgr.S.unlockAllEnemies) {
      enemyAvatar.UpdateWithDifficulty(3);
    } else {
      enemyAvatar.UpdateWithCommander(GameMgr.S.opposingCommander.ToString());
    }
  }

  /// <summary>
  /// Shows the battle just ended: the result, its medals, points and XP, and a victory's loot,
  /// which goes into the library at once; the outcome's theme, an interstitial and, after a moment,
  /// any level-up.
  /// </summary>
  public System.Collections.IEnumerator Start() {
    Reset();
    _isVictory = GameMgr.S.isPlayerVictory;
    LogMgr.S.Debugg("DebriefMgr - Start. Victory?:" + _isVictory);
    backgroundSprite.SetSprite(_isVictory ? "VICTORY" : "DEFEAT");
    if(_isVictory) enemyAvatar.Defeated();
    // Distinct keeps one slot per medal ID even when the battle's list holds the same ID more than
    // once.
    List<string> medals = MedalMgr.S.medalsAwardedThisBattle.Distinct().ToList();
    // Slots beyond the number of medals are hidden, and medals beyond the number of slots are not
    // shown; with four slots and two medals, slots 2 and 3 are hidden.
    for(int i = 0; i < medalSprites.Count; i++) {
      medalSprites[i].Hide(i >= medals.Count);
      medalTexts[i].Hide(i >= medals.Count);
      if(i >= medals.Count) continue;
      medalSprites[i].SetSprite(medals[i]);
      // Underscores become spaces and letters become upper case, so an ID such as shock_and_awe
      // reads SHOCK AND AWE.
      medalTexts[i].Text = medals[i].Replace('_', ' ').ToUpper();
    }
    combatPointsText.Text = "COMBAT POINTS: " + ScoreManager.S.currentScore;
    victoryPointsText.Text = "VICTORY POINTS: " + ScoreManager.S.victoryPoints;
    // For example, 420 combat points and 200 victory points show a final score of 620.
    finalScoreLeftText.Text = "FINAL SCORE: " + (ScoreManager.S.currentScore + ScoreManager.S.victoryPoints);
    finalScoreRightText.Text = "XP +" + XPManager.S.xpAdded + "  TOTAL XP: " + PersistenceMgr.S.xp;
    if(_isVictory) {
      // The enemy drops one card of its deck.
      List<string> enemyDeck = The.S.deckMgr.LoadDeck(CsvMgr.S.commanderDict[GameMgr.S.opposingCommander].name);
      // Unity's integer Random.Range excludes its upper bound, so every entry of the deck list can
      // be picked, and a card with three copies is three times as likely as one with a single
      // copy.
      _droppedCardNames.Add(enemyDeck[Random.Range(0, enemyDeck.Count)]);
      lootGO.GetComponent<SpriteText>().Text = "LOOT: " + string.Join(", ", _droppedCardNames.ToArray());
    }
    // After a defeat the list is still empty from Reset, so nothing is added.
    foreach(string cardName in _droppedCardNames) The.S.deckMgr.AddCardToLibrary(cardName);
    // The victory is wholly handed out: no longer one to continue after a restart.
    ES2.Delete("Victory");
    SoundMgr.S.RestartLoopedTheme(_isVictory ? SoundMgr.SoundName.ThemeVictory : SoundMgr.SoundName.ThemeDefeat);
    // Set before the request, so a close or fail event raised during ShowInterstitial clears it
    // rather than being overwritten afterwards.
    _isShowingAd = true;
    BannerViewManager.S.ShowInterstitial("Debrief");
    // The level-up panel appears only after this one-second pause.
    yield return new WaitForSeconds(1.0f);
    if(XPManager.S.isLevelUp) {
      levelUpGO.SetActive(true);
      levelUpNewLevelText.Text = "LEVEL " + XPManager.S.levelInfo.level;
      levelUpLootText.Text = XPManager.S.levelInfo.levelUpFlavorText;
    }
  }

  public void LevelSelectTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    SoundMgr.S.RestartLoopedTheme(SoundMgr.SoundName.ThemeMain);
    BannerViewManager.S.HideBanner();
    MainMenuManager.S.Show();
    MainMenuManager.S.Show();
    TransitionManager.S.DebriefToLevelSelect();
  }

  public void DeckEditorTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    SoundMgr.S.RestartLoopedTheme(SoundMgr.SoundName.ThemeMain);
    BannerViewManager.S.HideBanner();
    MainMenuManager.S.Show();
    DeckEditor.S.Show();
    TransitionManager.S.DebriefToDeckEditor();
  }

  public void FunClubJoinTapped() {
    Application.OpenURL("http://www.members-portal.example/games/numerus-coronare/index.html");
  }

  /// <summary>
  /// The location argument is not used; any interstitial closing clears the flag.
  /// </summary>
  public void didCloseInterstitialEventHandler(string location) {
    Debug.Log("DebriefMgr - didCloseInterstitialEventHandler");
    _isShowingAd = false;
  }

  public void didDismissInterstitialEventHandler(string location) {
    Debug.Log("DebriefMgr - didDismissInterstitialEventHandler");
    _isShowingAd = false;
  }

  public void didFailToLoadInterstitialEventHandler(string location) {
    Debug.Log("DebriefMgr - didFailToLoadInterstitialEventHandler");
    _isShowingAd = false;
  }


  /// <summary>
  /// Started by Reset with a tenth of a second.
  /// </summary>
  private System.Collections.IEnumerator HideLevelUpScreenAfterTime(float seconds) {
    yield return new WaitForSeconds(seconds);
    levelUpGO.SetActive(false);
  }
}
