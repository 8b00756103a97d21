/*
 * Runs the title, commander-select and battle-confirm menus. A commander button makes that
 * commander the opposing one, with its AI command set, and shows the confirm menu. A deck button
 * points the deck editor at that deck and starts the battle; the other buttons hide the menus and
 * leave the animation to TransitionManager. Show refreshes the XP and protip labels and rebuilds
 * one unlock box per commander with a medal won, destroying the boxes of the previous call.
 * SaveState and RestoreState carry the opposing commander.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class MainMenuManager : MonoBehaviour {
  private static MainMenuManager _thisInstance;
  public static MainMenuManager S { get { return _thisInstance; } }

  public GameObject unlockBoxPrefab;
  public GameObject commanderMenuGO;
  public PackedSprite enemyAvatarConfirmSprite;
  public PackedSprite enemyNameConfirmSprite;
  public SpriteText playerXPLabel;
  public SpriteText protipLabel;

  public GameObject confirmMenuGO;
  public GameObject medalsGO;

  /// <summary>
  /// Null until the first Show, which fills it from the children already under medalsGO.
  /// </summary>
  private List<GameObject> medalsGOs;

  public void Awake() {
    _thisInstance = this;
    LogMgr.S.Debugg("MainMenuManager - Awake");
  }

  public void TitleScreenTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    Hide();
    StartCoroutine(SubTitleScreenTapped());
  }

  public void FancybotTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    StartCoroutine(AnimateCommanderSelect("Fancybot", EnemyCommandLibrary.easyCommanderCommands));
  }

  public void CplKrakTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    StartCoroutine(AnimateCommanderSelect("Cpl. Krak", EnemyCommandLibrary.mediumCommanderCommands));
  }

  public void CytosinorTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    StartCoroutine(AnimateCommanderSelect("Cytosinor", EnemyCommandLibrary.hardCommanderCommands));
  }

  /// <summary>
  /// Commanders share command sets: Sgt. Blok and Cosblast use the hard set like Cytosinor, and
  /// Hate Bit uses the expert set like Uracillon.
  /// </summary>
  public void SgtBlokTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    StartCoroutine(AnimateCommanderSelect("Sgt. Blok", EnemyCommandLibrary.hardCommanderCommands));
  }

  public void CosblastTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    StartCoroutine(AnimateCommanderSelect("Cosblast", EnemyCommandLibrary.hardCommanderCommands));
  }

  public void UracillonTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    StartCoroutine(AnimateCommanderSelect("Uracillon", EnemyCommandLibrary.expertCommanderCommands));
  }

  public void HateBitTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    StartCoroutine(AnimateCommanderSelect("Hate Bit", EnemyCommandLibrary.expertCommanderCommands));
  }

  /// <summary>
  /// Cancelling the confirm menu goes back to commander select.
  /// </summary>
  public void BattleConfirmCancelTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    Hide();
    StartCoroutine(TransitionManager.S.AnimateConfirmMenuToCommanderSelectMenu());
  }
  
  public void BattleConfirmDeck1Tapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    // The three deck buttons differ only in the tag they set before going on to
    // BattleConfirmStartBattle.
    DeckEditor.S.currentDataTag = DeckEditor.S.library1DeckEditorTag;
    
    BattleConfirmStartBattle();
  }

  public void BattleConfirmDeck2Tapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    DeckEditor.S.currentDataTag = DeckEditor.S.library2DeckEditorTag;
    BattleConfirmStartBattle();
  }

  public void BattleConfirmDeck3Tapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    DeckEditor.S.currentDataTag = DeckEditor.S.library3DeckEditorTag;
    BattleConfirmStartBattle();
  }

  public void BattleConfirmStartBattle() {
    Hide();
    StartCoroutine(TransitionManager.S.AnimateConfirmMenuToBattle());
  }
  
  public void DeckEditorTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    Hide();
    StartCoroutine(TransitionManager.S.AnimateMainMenuToDeckEditor());
  }
  
  /// <summary>
  /// Plays no button sound, and the menus are not hidden first.
  /// </summary>
  public void OptionsTapped() {
    StartCoroutine(TransitionManager.S.AnimateMainMenuToOptions());
  }

  public void TutorialTapped() {
    SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
    Hide();
    StartCoroutine(TransitionManager.S.AnimateMainMenuToTutorial());
  }

  public void StoreTapped() {
    Hide();
    StartCoroutine(TransitionManager.S.AnimateMainMenuToStore());
  }

  public void Hide() {
    LogMgr.S.Debugg("MainMenuManager - Hide");
    commanderMenuGO.SetActiveRecursively(false);
    confirmMenuGO.SetActiveRecursively(false);
  }

  public void Show() {
    LogMgr.S.Debugg("MainMenuManager - Show");
    medalsGO.SetActiveRecursively(true);
    commanderMenuGO.SetActiveRecursively(true);
    confirmMenuGO.SetActiveRecursively(true);
    playerXPLabel.Text = "XP: " + PersistenceMgr.S.xp;
    playerXPLabel.ScaleFontAndText();
    protipLabel.Text = TutorialManager.S.GetRandomProtip();
    protipLabel.ScaleFontAndText();
    // Places the label at 58 plus half its x scale, so a scale of 100 puts it at 108; z is 1.
    protipLabel.transform.localPosition = new Vector3(58.0f + protipLabel.scale.x / 2, protipLabel.transform.localPosition.y, 1);
    this.transform.localPosition = new Vector3(0, 0, 10);

    if(medalsGOs == null) {
      medalsGOs = new List<GameObject>();
      // The first call adopts the boxes already placed in the scene, so later calls destroy those
      // too.
      foreach(Transform childTransform in medalsGO.transform) {
        medalsGOs.Add(childTransform.gameObject);
      }
    } else {
      foreach(GameObject childGO in medalsGOs) {
        StartCoroutine(UnityUtil.WaitFor(childGO.transform, "IsTweening", "==", false));
        Destroy(childGO);
      }
      medalsGOs = new List<GameObject>();
    }

    int i = 0;
    // A commander gets a box only once it has a medal; boxes go leftward 50 units apart, at 0,
    // -50, -100.
    foreach(EnemyCommander commander in MedalMgr.S.medalsWon.Keys) {
      if(MedalMgr.S.medalsWon[commander].Count > 0) {
        GameObject unlockBoxGO = Instantiate(unlockBoxPrefab) as GameObject;
        medalsGOs.Add(unlockBoxGO);
        unlockBoxGO.transform.parent = medalsGO.transform;
        unlockBoxGO.transform.localPosition = new Vector3(i * -50, 0, -3);

        i++;
      }
    }
  }

  private IEnumerator SubTitleScreenTapped() {
    // Waits one frame before showing the menus.
    yield return null;
    Show();
    yield return StartCoroutine(TransitionManager.S.AnimateConfirmMenuToCommanderSelectMenu());
  }

  /// <summary>
  /// Makes the named commander the opposing one, keeps its command set for the enemy AI and shows
  /// the confirm menu with its avatar and name.
  /// </summary>
  private IEnumerator AnimateCommanderSelect(string commanderName, List<AI.HandPriority> commands) {
    LogMgr.S.Debugg("MainMenuManager - AnimateCommanderSelect: " + commanderName);
    // Spaces and dots are dropped to match the enum, so "Cpl. Krak" becomes CplKrak and "Hate Bit"
    // becomes HateBit; Enum.Parse throws if no value matches.
    GameMgr.S.opposingCommander = (EnemyCommander)System.Enum.Parse(typeof(EnemyCommander), commanderName.Replace(" ", "").Replace(".", ""));
    GameMgr.S.enemyCommands = commands;
    // The portrait sprite is the enum name plus _portrait, such as HateBit_portrait, while the
    // name sprite takes the spaced name.
    enemyAvatarConfirmSprite.SetSprite(GameMgr.S.opposingCommander + "_portrait");
    enemyNameConfirmSprite.SetSprite(commanderName);
    yield return StartCoroutine(TransitionManager.S.AnimateCommanderSelectMenuToConfirmMenu());
  }

  /// <summary>
  /// A line of the opposing commander's for the end of the battle, from the dialog table.
  /// </summary>
  public string getRandomAvatarText() {
    // The dialog table is looked up by the commander's name from the commander table and by the
    // battle's outcome.
    return SpeechManager.RandomQuote(CsvMgr.S.commanderDict[GameMgr.S.opposingCommander].name, GameMgr.S.isPlayerVictory ? "player_victory" : "player_defeat");
  }

  public void SaveState(ES2Writer writer) {
    writer.Write(GameMgr.S.opposingCommander, "mainMenuMgr.opposingCommander");
  }

  public void RestoreState(ES2Reader reader) {
    // Sets GameMgr's commander, the one value this manager writes into a saved battle.
    GameMgr.S.opposingCommander = reader.Read<EnemyCommander>("mainMenuMgr.opposingCommander");
  }
}
