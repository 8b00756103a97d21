using UnityEngine;
using System;

/// <summary>
/// Holds the card picked for deployment and shows lane buttons until a lane is tapped or deployment
/// is cancelled.
/// </summary>
public class DeploymentManager : MonoBehaviour {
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

  private Card _nextCardToDeploy;

  public void Awake() {
    Logg.Debugg("DeploymentMgr - Awake");
  }

  public void Reset() {
    
  }

  public void ShowLaneButtons() {
    Logg.Debugg("DeploymentMgr - ShowLaneButtons");
    selectLaneSprite.gameObject.SetActiveRecursively(true);
    laneButtonsParent.SetActiveRecursively(true);
  }

  public void LaneButtonTapped(LaneID laneID) {
    Logg.Debugg("DeploymentMgr - LaneButtonTapped");
    // Cost plus lane surcharge, e.g. cost "4" with surcharge 2 needs 6 allocated points.
    int fullCost = Convert.ToInt32(_nextCardToDeploy.cost) + (int)Commander.S.laneSurcharge;
    if(fullCost <= EcoManager.S.allocatedPoints) {
      // Keeps a reference because the field is cleared before the event is raised.
      Card usedCard = _nextCardToDeploy;
      TroopEngine.S.DeployTroop(_nextCardToDeploy, laneID);
      EcoManager.S.SpendPoints(fullCost);
      CardDeal.S.nextCardToDeploy = null;
      Card.S.didSelect = false;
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
    Logg.Debugg("DeploymentMgr - HideLaneButtons");
    selectLaneSprite.gameObject.SetActiveRecursively(false);
    laneButtonsParent.SetActiveRecursively(false);
  }

  public void CancelDeployment() {
    HideLaneButtons();
    Card.S.didSelect = false;
    _nextCardToDeploy = null;
    CardDeal.S.nextCardToDeploy = null;
  }
}
