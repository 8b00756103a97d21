using UnityEngine;
using System;

/// <summary>
/// Holds the card picked for deployment and shows lane buttons until a lane is tapped or deployment
/// is cancelled.
/// </summary>
public class DeploymentManager : MonoBehaviour {
  private static DeploymentManager _thisInstance;
  public static DeploymentManager S { get { return _thisInstance; } }

  public GameObject laneButtonsParent;
  public LaneButton laneButtonA;
  public LaneButton laneButtonB;
  public LaneButton laneButtonC;
  public PackedSprite selectLaneSprite;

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

  public void SaveState(ES2Writer writer) {
    writer.Write(_nextCardToDeploy != null ? _nextCardToDeploy.cardName : "", "deploymentMgr._nextCardToDeploy");
  }

  public void RestoreState(ES2Reader reader) {
    string cardName = reader.Read<string>("deploymentMgr._nextCardToDeploy");
    _nextCardToDeploy = cardName == "" ? null : CsvMgr.S.cardLookup[cardName];
    _didSelect = _nextCardToDeploy != null;
  }

  public void Awake() {
    _thisInstance = this;
    LogMgr.S.Debugg("DeploymentMgr - Awake");
  }

  public void Reset() {
    
  }

  public void ShowLaneButtons() {
    LogMgr.S.Debugg("DeploymentMgr - ShowLaneButtons");
    selectLaneSprite.gameObject.SetActiveRecursively(true);
    laneButtonsParent.SetActiveRecursively(true);
  }

  public void LaneButtonTapped(LaneID laneID) {
    LogMgr.S.Debugg("DeploymentMgr - LaneButtonTapped");
    // Cost plus lane surcharge, e.g. cost "4" with surcharge 2 needs 6 allocated points.
    int fullCost = Convert.ToInt32(_nextCardToDeploy.cost) + GameMgr.S.laneSurcharge;
    if(fullCost <= Calculator.S.allocatedPoints) {
      // Keeps a reference because the field is cleared before the event is raised.
      Card usedCard = _nextCardToDeploy;
      Battlefield.S.DeployTroop(_nextCardToDeploy, laneID);
      Calculator.S.SpendPoints(fullCost);
      DeploymentManager.S.nextCardToDeploy = null;
      DeploymentManager.S.didSelect = false;
      _nextCardToDeploy = null;
      if(CardSuccessfullyUsedEvent != null) {
        CardSuccessfullyUsedEvent(usedCard);
      }
    } else {
      // cant afford. do nothing
    }
    // Lane buttons are hidden whether or not the deployment was affordable.
    HideLaneButtons();
  }

  public void HideLaneButtons() {
    LogMgr.S.Debugg("DeploymentMgr - HideLaneButtons");
    selectLaneSprite.gameObject.SetActiveRecursively(false);
    laneButtonsParent.SetActiveRecursively(false);
  }

  public void CancelDeployment() {
    HideLaneButtons();
    DeploymentManager.S.didSelect = false;
    _nextCardToDeploy = null;
    DeploymentManager.S.nextCardToDeploy = null;
  }
}
