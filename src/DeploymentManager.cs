/*
 * Turns a tapped hand card into a troop or tactic on the field. The tap handler, attached while
 * enabled, enlarges the card, marks it as the pending card and shows the lane buttons. A lane tap
 * charges the card's cost plus any Tube surcharge from the calculator's allocated points, deploys
 * it, discards it from hand and pile and raises CardSuccessfullyUsedEvent, which ScoreManager and
 * MedalMgr listen to. A lane the player can't afford only hides the buttons and leaves the card
 * picked. The pending card survives a saved battle by its name.
 */
using UnityEngine;
using System;

public class DeploymentManager : MonoBehaviour {
  private static DeploymentManager _thisInstance;
  public static DeploymentManager S { get { return _thisInstance; } }

  public GameObject laneButtonsParent;
  public LaneButton laneButtonA;
  public LaneButton laneButtonB;
  public LaneButton laneButtonC;
  public PackedSprite selectLaneSprite;
  public CombatCardExpanded expandedCard;
  /// <summary>
  /// Added to a troop card's cost on the Tube, which takes a troop straight to the enemy commander.
  /// </summary>
  public const int TUBE_SURCHARGE = 2;

  /// <summary>
  /// Raised only after a paid deployment, with the card just used.
  /// </summary>
  public static event Action<Card> CardSuccessfullyUsedEvent;

  public Card nextCardToDeploy {
    get {
      return _nextCardToDeploy;
    }
    set {
      _nextCardToDeploy = value;
    }
  }

  /// <summary>
  /// Set while a hand card is picked and waits for a lane.
  /// </summary>
  public bool didSelect { get { return _didSelect; } set { _didSelect = value; } }

  private Card _nextCardToDeploy;
  private bool _didSelect;
  private GameObject _selectedCardGO;

  public void SaveState(ES2Writer writer) {
    // An empty string stands for no pending card, and RestoreState maps it back to null.
    writer.Write(_nextCardToDeploy != null ? _nextCardToDeploy.cardName : "", "deploymentMgr._nextCardToDeploy");
  }

  public void RestoreState(ES2Reader reader) {
    string cardName = reader.Read<string>("deploymentMgr._nextCardToDeploy");
    // The saved name must still be a key of the card lookup.
    _nextCardToDeploy = cardName == "" ? null : CsvMgr.S.cardLookup[cardName];
    _didSelect = _nextCardToDeploy != null;
  }

  public void Awake() {
    _thisInstance = this;
    LogMgr.S.Debugg("DeploymentMgr - Awake");
  }

  public void Reset() {
    
  }

  public void OnEnable() {
    CombatCard.CombatCardSingleTapEvent += CombatCardSingleTapEventHandler;
  }

  public void OnDisable() {
    CombatCard.CombatCardSingleTapEvent -= CombatCardSingleTapEventHandler;
  }

  public void Start() {
    HideLaneButtons();
  }

  /// <summary>
  /// A tapped hand card is shown enlarged and waits for a lane.
  /// </summary>
  public void CombatCardSingleTapEventHandler(CombatCard combatCard) {
    LogMgr.S.Debugg("DeploymentMgr - CombatCardSingleTapEventHandler: " + combatCard.card.cardName);
    // Hiding first replaces whatever card was enlarged before.
    expandedCard.Hide();
    expandedCard.Show(combatCard.card, false, true);
    expandedCard.tapEnabled = true;
    _selectedCardGO = combatCard.gameObject;
    BattleMgr.S.cardPileMgr.selectedCardGO = _selectedCardGO;
    nextCardToDeploy = combatCard.card;
    didSelect = true;
    ShowLaneButtons();
  }

  public void ShowLaneButtons() {
    LogMgr.S.Debugg("DeploymentMgr - ShowLaneButtons");
    selectLaneSprite.gameObject.SetActiveRecursively(true);
    laneButtonsParent.SetActiveRecursively(true);
  }

  public void LaneButtonTapped(LaneID laneID) {
    LogMgr.S.Debugg("DeploymentMgr - LaneButtonTapped");
    // Cost plus lane surcharge, e.g. cost 4 with surcharge 2 needs 6 allocated points.
    GameMgr.S.laneSurcharge = laneID == LaneID.Tube && _nextCardToDeploy.role != CardRole.TACTIC ? TUBE_SURCHARGE : 0;
    int fullCost = _nextCardToDeploy.cost + GameMgr.S.laneSurcharge;
    if(fullCost <= Calculator.S.allocatedPoints) {
      // Kept because the pending card is cleared before the event is raised.
      Card usedCard = _nextCardToDeploy;
      Battlefield.S.DeployTroop(_nextCardToDeploy, laneID);
      Calculator.S.SpendPoints(fullCost);
      DeploymentManager.S.nextCardToDeploy = null;
      DeploymentManager.S.didSelect = false;
      _nextCardToDeploy = null;
      // Both the hand's copy and the pile's selected card are discarded.
      BattleMgr.S.cardHand.Discard(_selectedCardGO);
      BattleMgr.S.cardPileMgr.DiscardSelectedCard();
      expandedCard.Hide();
      if(CardSuccessfullyUsedEvent != null) {
        CardSuccessfullyUsedEvent(usedCard);
      }
    } else {
      // cant afford. do nothing
    }
    // Runs whether or not the card was paid for.
    HideLaneButtons();
  }

  public void HideLaneButtons() {
    LogMgr.S.Debugg("DeploymentMgr - HideLaneButtons");
    selectLaneSprite.gameObject.SetActiveRecursively(false);
    laneButtonsParent.SetActiveRecursively(false);
  }

  /// <summary>
  /// Drops the pending card without touching the hand or the calculator's points.
  /// </summary>
  public void CancelDeployment() {
    HideLaneButtons();
    expandedCard.Hide();
    DeploymentManager.S.didSelect = false;
    _nextCardToDeploy = null;
    DeploymentManager.S.nextCardToDeploy = null;
  }
}
