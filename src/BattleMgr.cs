using UnityEngine;

/// <summary>
/// Holds scene references for the battle systems and objects so they can be wired together in
/// Start.
/// </summary>
public class BattleMgr : MonoBehaviour {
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

    public void Start() {
    }
}
