using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns each team's deck list, draw pile and discard pile.
/// </summary>
public class CardPileManager : MonoBehaviour {
    public GameObject drawPileBlueGO;
    public GameObject drawPileYellowGO;
    public GameObject discardPileBlueGO;
    public GameObject discardPileYellowGO;

    /// <summary>
    /// Decks hold card names; the piles hold spawned card objects.
    /// </summary>
    private Dictionary<Team,List<string>> _decks;
    private Dictionary<Team,List<GameObject>> _drawPiles;
    private Dictionary<Team, List<GameObject>> _discardPiles;
    /// <summary>
    /// Depth counter that limits repeated retries while loading.
    /// </summary>
    private int _recursionCount;
    private GameObject _selectedCardGO;

    public Dictionary<Team,List<GameObject>> discardPiles {
        set {
        }
    }

    public GameObject selectedCardGO {
        set {
        }
    }

    public void Awake() {
    }
    /// <summary>
    /// SaveState and RestoreState must stay in matching field order.
    /// </summary>
    public void SaveState( ES2Writer writer ) {
    }
    public void RestoreState( ES2Reader reader ) {
    }
    public void EndCombat() {
    }
    /// <summary>
    /// Blue and yellow decks finish through separate callbacks, one per team.
    /// </summary>
    public void LoadPlayerPrefDeck( string deckName, Team team ) {
    }
    public void FinishLoadingBlueDeck() {
    }
    public void FinishLoadingYellowDeck() {
    }
    /// <summary>
    /// Acts on selectedCardGO, so a card must be selected first.
    /// </summary>
    public void DiscardSelectedCard() {
    }
}
