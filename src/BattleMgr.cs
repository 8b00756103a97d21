using UnityEngine;

/// <summary>
/// Holds scene references for the battle systems and objects so they can be wired together in
/// Start.
/// </summary>
public class BattleMgr : MonoBehaviour {
    private static BattleMgr _thisInstance;
    public static BattleMgr S { get { return _thisInstance; } }

    public void Awake() {
        _thisInstance = this;
    }

    public Battlefield battlefield;
    public BonusManager bonusMgr;
    public CalculordRating calculordRatingMgr;
    public Calculator calculator;
    public CardHand cardHand;
    public CardHandYellow cardHandYellow;
    public CardPileManager cardPileMgr;
    public Commander CommanderBlue;
    public Commander CommanderYellow;
    public Dashboard dashboard;
    public DeploymentManager deploymentMgr;
    public LaneSploder laneSploder;
    public PlayerAI AI;
    public ScoreManager scoreMgr;
    public TurnManager turnMgr;
    public TutorialManager tutorialMgr;
    public Tactics tactics;

    public GameObject CardHandGO;
    public GameObject drawPileBlueGO;
    public GameObject drawPileYellowGO;
    public GameObject discardPileBlueGO;
    public GameObject discardPileYellowGO;
    public GameObject yellowBubbleGO;
    public SpriteText yellowSpriteText;

    /// <summary>
    /// Colour bits of a numeral card skin; the two-colour masks are the sums of their colours.
    /// </summary>
    public enum SkinCardMulticolorMask { A = 1, B = 2, AB = 3, C = 4, AC = 5, BC = 6 }

    /// <summary>
    /// Set while the battle runs at turbo speed.
    /// </summary>
    public static bool speedStateEnabled;
    /// <summary>
    /// Set once the tube's fuse is blown by a seal; the tube takes no more troops.
    /// </summary>
    public static bool fuseBlown;
    /// <summary>
    /// Set to start the battle from the saved game rather than afresh.
    /// </summary>
    public static bool restoreSavedGame;
    /// <summary>
    /// Set to go on to the debrief of the saved victory.
    /// </summary>
    public static bool continueToDebrief;

    public static void ToggleSpeed() {
        speedStateEnabled = !speedStateEnabled;
        Time.timeScale = speedStateEnabled ? 2 : 1;
    }

    public static void BlowFuseCircuit() {
        fuseBlown = true;
    }

    /// <summary>
    /// Drops the target markers left on the zones by the last deployment.
    /// </summary>
    public static void ClearTargetedZones() {
        foreach(Zone zone in Object.FindObjectsOfType<Zone>()) Zone.DeactivateFX(zone);
    }

    /// <summary>
    /// Carries on from a won battle to its debrief.
    /// </summary>
    public static void ContinueTapped() {
        LogMgr.S.Debugg("BattleMgr - ContinueTapped");
        continueToDebrief = true;
        SceneSwitcher.Proceed();
    }

    /// <summary>
    /// Wires the piles into the pile manager and starts the battle: first turn, both decks loaded
    /// and dealt, numerals dealt, both commanders at full health. A saved battle is restored instead.
    /// </summary>
    public void Start() {
        if(continueToDebrief && ES2.Exists("Victory")) {
            // The debrief reads the battle's score, so the battle scene stands until it loads.
            continueToDebrief = restoreSavedGame = false;
            ES2Reader reader = ES2Reader.Create("Victory");
            GameMgr.S.RestoreState(reader);
            XPManager.S.RestoreState(reader);
            scoreMgr.RestoreState(reader);
            MedalMgr.S.RestoreState(reader);
            GameMgr.S.isPlayerVictory = true;
            The.S.UnloadBattle();
            Application.LoadLevel("Debrief");
            return;
        }
        if(restoreSavedGame) GameMgr.S.RestoreState(ES2Reader.Create("Game"));
        string deckName = The.S.battleTransitionMgr.deckNameToLoad;
        CommanderInfo enemy = CsvMgr.S.commanderDict[GameMgr.S.opposingCommander];
        LogMgr.S.Debugg("BattleMgr - Start: " + deckName + " against " + enemy.name);
        LogMgr.S.StartMatch();
        fuseBlown = false;
        cardPileMgr.drawPileBlueGO = drawPileBlueGO;
        cardPileMgr.drawPileYellowGO = drawPileYellowGO;
        cardPileMgr.discardPileBlueGO = discardPileBlueGO;
        cardPileMgr.discardPileYellowGO = discardPileYellowGO;
        turnMgr.Reset();
        scoreMgr.Reset();
        MedalMgr.S.Reset();
        calculator.Reset();
        if(!restoreSavedGame) {
            calculator.Deal();
            cardPileMgr.LoadPlayerPrefDeck(deckName, Team.Human);
            cardPileMgr.LoadPlayerPrefDeck(enemy.name, Team.Enemy);
        }
        CommanderBlue.maxHp = CsvMgr.S.xpLevels.FindLast(level => level.xp <= PersistenceMgr.S.xp).startingHealth;
        CommanderYellow.maxHp = enemy.hp;
        foreach(Commander commander in new[] { CommanderBlue, CommanderYellow }) {
            commander.Reset();
            commander.UpdateHpText();
        }
        CommanderYellow.avatar.SetCommander(GameMgr.S.opposingCommander);
        CommanderYellow.avatar.Portrait();
        AI.Reset();
        if(restoreSavedGame) {
            StartCoroutine(_restoreSavedGame());
            return;
        }
        AI.StartCombat();
        if(TutorialManager.ACTIVE) tutorialMgr.Reset();
        PersistenceMgr.S.SaveGameInProgress();
    }

    /// <summary>
    /// Restores the saved game once every part of the scene has started (the field its zones).
    /// </summary>
    System.Collections.IEnumerator _restoreSavedGame() {
        yield return null;
        restoreSavedGame = false;
        PersistenceMgr.S.RestoreGameInProgress();
        AI.StartCombat();
    }
}
