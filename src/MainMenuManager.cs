using UnityEngine;
using System.Collections.Generic;

public partial class MainMenuManager : MonoBehaviour {
  public GameObject unlockBoxPrefab;
  public GameObject commanderMenuGO;
  public PackedSprite enemyAvatarConfirmSprite;
  public PackedSprite enemyNameConfirmSprite;
  public SpriteText playerXPLabel;
  public SpriteText protipLabel;

  public GameObject confirmMenuGO;
  public GameObject medalsGO;

  /// <summary>
  /// Unlock boxes built by Show, kept so the next Show can destroy them.
  /// </summary>
  private List<GameObject> medalsGOs;

  public void Awake() {
    Logg.Debugg("MainMenuManager - Awake");
  }

  public void TitleScreenTapped() {
    AudioMgr.S.UIButtonSound();
    Hide();
    StartCoroutine(SubTitleScreenTapped());
  }

  public void FancybotTapped() {
    AudioMgr.S.UIButtonSound();
    StartCoroutine(AnimateCommanderSelect("Fancybot", EnemyCommandLibrary.easyCommanderCommands));
  }

  public void CplKrakTapped() {
    AudioMgr.S.UIButtonSound();
    StartCoroutine(AnimateCommanderSelect("Cpl. Krak", EnemyCommandLibrary.mediumCommanderCommands));
  }

  public void CytosinorTapped() {
    AudioMgr.S.UIButtonSound();
    StartCoroutine(AnimateCommanderSelect("Cytosinor", EnemyCommandLibrary.hardCommanderCommands));
  }

  public void SgtBlokTapped() {
    AudioMgr.S.UIButtonSound();
    StartCoroutine(AnimateCommanderSelect("Sgt. Blok", EnemyCommandLibrary.hardCommanderCommands));
  }

  public void CosblastTapped() {
    AudioMgr.S.UIButtonSound();
    StartCoroutine(AnimateCommanderSelect("Cosblast", EnemyCommandLibrary.hardCommanderCommands));
  }

  public void UracillonTapped() {
    AudioMgr.S.UIButtonSound();
    StartCoroutine(AnimateCommanderSelect("Uracillon", EnemyCommandLibrary.expertCommanderCommands));
  }

  public void HateBitTapped() {
    AudioMgr.S.UIButtonSound();
    StartCoroutine(AnimateCommanderSelect("Hate Bit", EnemyCommandLibrary.expertCommanderCommands));
  }

  public void BattleConfirmCancelTapped() {
    AudioMgr.S.UIButtonSound();
    Hide();
    StartCoroutine(TransitionManager.S.AnimateConfirmMenuToCommanderSelectMenu());
  }
  
  /// <summary>
  /// Each deck button selects a library tag, then starts the battle.
  /// </summary>
  public void BattleConfirmDeck1Tapped() {
    AudioMgr.S.UIButtonSound();
    DeckEditorMgr.S.currentDataTag = DeckEditorMgr.S.library1DeckEditorTag;
    
    BattleConfirmStartBattle();
  }

  public void BattleConfirmDeck2Tapped() {
    AudioMgr.S.UIButtonSound();
    DeckEditorMgr.S.currentDataTag = DeckEditorMgr.S.library2DeckEditorTag;
    BattleConfirmStartBattle();
  }

  public void BattleConfirmDeck3Tapped() {
    AudioMgr.S.UIButtonSound();
    DeckEditorMgr.S.currentDataTag = DeckEditorMgr.S.library3DeckEditorTag;
    BattleConfirmStartBattle();
  }

  public void BattleConfirmStartBattle() {
    AudioMgr.S.UIButtonSound();
    Hide();
    StartCoroutine(TransitionManager.S.AnimateConfirmMenuToBattle());
  }
  
  public void DeckEditorTapped() {
    AudioMgr.S.UIButtonSound();
    Hide();
    StartCoroutine(TransitionManager.S.AnimateMainMenuToDeckEditor());
  }
  
  public void OptionsTapped() {
    StartCoroutine(TransitionManager.S.AnimateMainMenuToOptions());
  }

  public void TutorialTapped() {
    AudioMgr.S.UIButtonSound();
    Hide();
    StartCoroutine(TransitionManager.S.AnimateMainMenuToTutorial());
  }

  public void StoreTapped() {
    Hide();
    StartCoroutine(TransitionManager.S.AnimateMainMenuToStore());
  }

  public void Hide() {
    Logg.Debugg("MainMenuManager - Hide");
    commanderMenuGO.SetActiveRecursively(false);
    confirmMenuGO.SetActiveRecursively(false);
  }

  public void Show() {
    Logg.Debugg("MainMenuManager - Show");
    medalsGO.SetActiveRecursively(true);
    commanderMenuGO.SetActiveRecursively(true);
    confirmMenuGO.SetActiveRecursively(true);
    playerXPLabel.Text = "XP: " + PersistenceMgr.S.xp;
    playerXPLabel.ScaleFontAndText();
    protipLabel.Text = TutorialManager.S.GetRandomProtip();
    protipLabel.ScaleFontAndText();
    // Places the tip's left edge at x = 58 by offsetting half its width.
    protipLabel.transform.localPosition = new Vector3(58.0f + protipLabel.scale.x / 2, protipLabel.transform.localPosition.y, 1);
    this.transform.localPosition = new Vector3(0, 0, 10);

    // The first Show records the children placed in the scene; later Shows destroy the boxes made
    // before.
    if(medalsGOs == null) {
      medalsGOs = new List<GameObject>();
      foreach(Transform childTransform in medalsGO.transform) {
        medalsGOs.Add(childTransform.gameObject);
      }
    } else {
      foreach(GameObject childGO in medalsGOs) {
        // The coroutine is started but not awaited, so Destroy runs at once.
        StartCoroutine(UnityUtil.WaitFor2(childGO.transform, "IsTweening", "==", false));
        Destroy(childGO);
      }
      medalsGOs = new List<GameObject>();
    }

    int i = 0;
    // Each commander with at least one medal gets a box, spaced 50 units further left.
    foreach(EnemyCommander medalKey in MedalMgr.S.medalsWon.Keys) {
      if(MedalMgr.S.medalsWon[medalKey].Count > 0) {
        GameObject unlockBoxGO = Instantiate(unlockBoxPrefab) as GameObject;
        medalsGOs.Add(unlockBoxGO);
        unlockBoxGO.transform.parent = medalsGO.transform;
        unlockBoxGO.transform.localPosition = new Vector3(i * -50, 0, -3);

        i++;
      }
    }
  }
}
