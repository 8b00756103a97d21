using UnityEngine;
using System.Collections.Generic;

public partial class DebriefMgr : MonoBehaviour {
  private static DebriefMgr _thisInstance;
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

  private List<string> _droppedCardNames;
  private List<CombatCard> _droppedCards;

  private bool _isVictory;
  private bool _isShowingAd;
  private int _recursionCount;

  /// <summary>
  /// Unity does not call Awake again on re-enable, so it is invoked by hand to log each time the
  /// debrief screen becomes active.
  /// </summary>
  void OnEnable() {
    Awake();
    // Subscribing here and unsubscribing in OnDisable keeps the handlers from firing on a disabled
    // debrief or being added twice.
    BannerViewManager.didCloseInterstitialEvent += didCloseInterstitialEventHandler;
    BannerViewManager.didFailToLoadInterstitialEvent += didFailToLoadInterstitialEventHandler;
  }

  void OnDisable() {
    BannerViewManager.didCloseInterstitialEvent -= didCloseInterstitialEventHandler;
    BannerViewManager.didFailToLoadInterstitialEvent -= didFailToLoadInterstitialEventHandler;
  }

  public void Awake() {
    _thisInstance = this;
    LogMgr.S.Debugg("DebriefMgr - Awake");
  }

  /// <summary>
  /// Tag names must match RestoreState exactly; the two methods read and write the same keys.
  /// </summary>
  public void SaveState(ES2Writer writer) {
    writer.Write(_isShowingAd, typeof(bool), "debriefMgr._isShowingAd");
    writer.Write(_recursionCount, typeof(int), "debriefMgr._recursionCount");
  }

  public void RestoreState(ES2Reader reader) {
    _isShowingAd = reader.Read<bool>("debriefMgr._isShowingAd");
    _recursionCount = reader.Read<int>("debriefMgr._recursionCount");
  }

  /// <summary>
  /// Clears per-battle state so a new debrief starts with no dropped cards, no pending ad and a
  /// zero recursion count.
  /// </summary>
  public void Reset() {
    _droppedCardNames = new List<string>();
    _droppedCards = new List<CombatCard>();
    _isVictory = false;
    _isShowingAd = false;
    _recursionCount = 0;
    // Completing any running tween first stops it from overriding the position set below.
    GoTween t = gameObject.GetTween();
    if(t != null) {
      t.complete();
    }
    StartCoroutine(HideLevelUpScreenAfterTime(0.1f));

    transform.localPosition = new Vector3(0.0f, 0.0f, 10.0f);
    avatarSpeechText.Text = MainMenuManager.S.getRandomAvatarText();
    avatarSpeechText.ScaleFontAndText();
    // Keeps the world x and y but forces z to -1 so the speech text draws in front of the avatar.
    avatarSpeechText.transform.localPosition = new Vector3(avatarSpeechText.transform.position.x, avatarSpeechText.transform.position.y, -1.0f);
    // With all enemies unlocked the avatar shows difficulty 3 instead of the current opposing
    // commander.
    if (PersistenceMgr.S.unlockAllEnemies) {
      enemyAvatar.UpdateWithDifficulty(3);
    } else {
      enemyAvatar.UpdateWithCommander(GameMgr.S.opposingCommander.ToString());
    }
  }

  public void LevelSelectTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    BannerViewManager.S.HideBanner();
    MainMenuManager.S.Show();
    MainMenuManager.S.Show();
    TransitionManager.S.DebriefToLevelSelect();
  }

  public void DeckEditorTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    BannerViewManager.S.HideBanner();
    MainMenuManager.S.Show();
    DeckEditor.S.Show();
    TransitionManager.S.DebriefToDeckEditor();
  }

  public void FunClubJoinTapped() {
    Application.OpenURL("http://www.members-portal.example/games/numerus-coronare/index.html");
  }

  /// <summary>
  /// Any close, dismiss or load failure clears the ad flag, so the debrief never waits on an ad
  /// that will not show.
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


  private System.Collections.IEnumerator HideLevelUpScreenAfterTime(float seconds) {
    yield return new WaitForSeconds(seconds);
    levelUpGO.SetActive(false);
  }
}
