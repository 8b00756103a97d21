/*
 * Owns each team's cards: the deck's card names, a draw pile and a discard pile, all keyed by
 * Team. LoadPlayerPrefDeck turns a saved deck into hidden card objects under the team's draw pile
 * object, then deals the opening hand. The player's hand is dealt through CardHand and the enemy's
 * through CardHandYellow's priority buckets. DrawCard takes from the front of a draw pile and
 * reshuffles the discards back in when the pile is empty. SaveState and RestoreState persist the
 * piles as card names and rebuild the objects; EndCombat destroys them. The pile objects must be
 * assigned, as BattleMgr does, before any card is made.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardPileManager : MonoBehaviour {
    public GameObject drawPileBlueGO;
    public GameObject drawPileYellowGO;
    public GameObject discardPileBlueGO;
    public GameObject discardPileYellowGO;

    /// <summary>
    /// Card names in deck order; the two pile dictionaries hold the card objects.
    /// </summary>
    private Dictionary<Team,List<string>> _decks;
    private Dictionary<Team,List<GameObject>> _drawPiles;
    private Dictionary<Team, List<GameObject>> _discardPiles;
    private int _recursionCount;
    private GameObject _selectedCardGO;

    public Dictionary<Team,List<GameObject>> discardPiles {
        get { return _discardPiles; }
        set {
            _discardPiles = value;
        }
    }

    public GameObject selectedCardGO {
        set {
            _selectedCardGO = value;
        }
    }

    public void Awake() {
        _decks = new Dictionary<Team,List<string>>();
        _drawPiles = new Dictionary<Team,List<GameObject>>();
        _discardPiles = new Dictionary<Team,List<GameObject>>();
    }
    public void SaveState( ES2Writer writer ) {
        // Only teams with a loaded deck are written, while RestoreState reads both teams, so both
        // decks must be loaded before a save.
        foreach(Team team in _decks.Keys) {
            writer.Write(_decks[team], "cardPileMgr._decks-" + team);
            writer.Write(_drawPiles[team].ConvertAll(go => CardNameOf(go, team)), "cardPileMgr._drawPiles-" + team);
            writer.Write(_discardPiles[team].ConvertAll(go => CardNameOf(go, team)), "cardPileMgr._discardPiles-" + team);
        }
    }
    public void RestoreState( ES2Reader reader ) {
        foreach(Team team in new[] { Team.Human, Team.Enemy }) {
            _decks[team] = reader.Read<List<string>>("cardPileMgr._decks-" + team);
            // Each saved name produces a new hidden card object; nothing from the earlier objects
            // is reused.
            _drawPiles[team] = reader.Read<List<string>>("cardPileMgr._drawPiles-" + team).ConvertAll(cardName => MakeCard(cardName, team));
            _discardPiles[team] = reader.Read<List<string>>("cardPileMgr._discardPiles-" + team).ConvertAll(cardName => MakeCard(cardName, team));
        }
    }
    public static string CardNameOf( GameObject cardGO, Team team ) {
        // Human cards carry CombatCard and enemy cards CombatCardYellow, as MakeCard builds them,
        // so the team passed must match the card's owner.
        return team == Team.Human ? cardGO.GetComponent<CombatCard>().card.cardName : cardGO.GetComponent<CombatCardYellow>().card.cardName;
    }
    /// <summary>
    /// The battle is over: every card object of both teams is dropped with its piles.
    /// </summary>
    public void EndCombat() {
        foreach(Dictionary<Team,List<GameObject>> piles in new[] { _drawPiles, _discardPiles }) {
            // Only cards still listed in a pile are destroyed; a card drawn and not yet discarded
            // is in neither list.
            foreach(List<GameObject> pile in piles.Values) pile.ForEach(Destroy);
            piles.Clear();
        }
        _decks.Clear();
    }
    public void LoadPlayerPrefDeck( string deckName, Team team ) {
        LogMgr.S.Debugg("CardPileManager - LoadPlayerPrefDeck: " + deckName + " " + team);
        _decks[team] = The.S.deckMgr.LoadDeck(deckName);
        // Each name becomes its own object, so a name listed three times in a deck gives three
        // separate cards.
        _drawPiles[team] = _decks[team].ConvertAll(cardName => MakeCard(cardName, team));
        _discardPiles[team] = new List<GameObject>();
        if(team == Team.Human) FinishLoadingBlueDeck(); else FinishLoadingYellowDeck();
    }
    /// <summary>
    /// A hidden card object on the team's draw pile object.
    /// </summary>
    public GameObject MakeCard( string cardName, Team team ) {
        // The player's cards are whole card shells; the enemy's hold only their card data.
        GameObject cardGO;
        if(team == Team.Human) {
            cardGO = (GameObject)Instantiate(ResourceCache.ResourceWith("CombatCardClosed"));
            cardGO.GetComponent<CombatCard>().Configure(cardName);
        } else {
            cardGO = new GameObject(cardName);
            cardGO.AddComponent<CombatCardYellow>().Configure(cardName);
        }
        cardGO.transform.parent = (team == Team.Human ? drawPileBlueGO : drawPileYellowGO).transform;
        cardGO.SetActive(false);
        return cardGO;
    }
    /// <summary>
    /// Shuffles the player's draw pile and deals the hand from it; the tutorial deals its deck in
    /// order.
    /// </summary>
    public void FinishLoadingBlueDeck() {
        if(!TutorialManager.ACTIVE) Shuffle(_drawPiles[Team.Human]);
        BattleMgr.S.cardHand.Reset();
    }
    /// <summary>
    /// Shuffles the enemy's draw pile, sorts the commander's hand size of cards into priority
    /// buckets and deals them highest priority first.
    /// </summary>
    public void FinishLoadingYellowDeck() {
        Shuffle(_drawPiles[Team.Enemy]);
        Dictionary<AI.HandPriority, List<CombatCardYellow>> buckets = new Dictionary<AI.HandPriority, List<CombatCardYellow>>();
        // Every priority gets a list, even an empty one, so adding a card by its priority never
        // meets a missing key.
        foreach(AI.HandPriority priority in System.Enum.GetValues(typeof(AI.HandPriority))) buckets[priority] = new List<CombatCardYellow>();
        int handSize = CsvMgr.S.commanderDict[GameMgr.S.opposingCommander].handSize;
        for(int i = 0; i < handSize; i++) {
            CombatCardYellow card = DrawCard(Team.Enemy).GetComponent<CombatCardYellow>();
            buckets[card.card.handPriority].Add(card);
        }
        CardHandYellow hand = BattleMgr.S.cardHandYellow;
        hand.cardHandBuckets = buckets;
        hand.Reset();
        // handSize cards went into the buckets and handSize slots are dealt, so each pass finds a
        // bucket with a card left. The first non-empty bucket, as buckets.Values lists them, gives
        // up its front card to the enemy's discard pile, from which it returns to the draw pile at
        // the next reshuffle.
        for(int i = 0; i < handSize; i++) {
            hand.DealCard((CardHandYellow.CardSlot)i);
            List<CombatCardYellow> bucket = new List<List<CombatCardYellow>>(buckets.Values).Find(b => b.Count > 0);
            _discardPiles[Team.Enemy].Add(bucket[0].gameObject);
            bucket.RemoveAt(0);
        }
    }
    /// <summary>
    /// Takes the top card of the team's draw pile; an empty draw pile is refilled from the
    /// shuffled discard pile.
    /// </summary>
    public GameObject DrawCard( Team team ) {
        // The pile is refilled only when empty. With 0 cards to draw and 5 discarded, all 5 move
        // back, the discard pile is cleared and the pile is shuffled before the top card is taken.
        if(_drawPiles[team].Count == 0) {
            _drawPiles[team].AddRange(_discardPiles[team]);
            _discardPiles[team].Clear();
            Shuffle(_drawPiles[team]);
        }
        GameObject cardGO = _drawPiles[team][0];
        _drawPiles[team].RemoveAt(0);
        return cardGO;
    }
    public void DiscardSelectedCard() {
        Team team = BattleMgr.S.turnMgr.currentTeam;
        // Requires a card set through selectedCardGO since the last discard; the reference is
        // cleared afterwards.
        LogMgr.S.Debugg("CardPileManager - DiscardSelectedCard: " + _selectedCardGO.name + " " + team);
        _discardPiles[team].Add(_selectedCardGO);
        _selectedCardGO = null;
    }
    private void Shuffle( List<GameObject> pile ) {
        // Fisher–Yates shuffle. The int overload of Random.Range excludes its maximum, so j runs
        // from 0 to i and every order is equally likely.
        for(int i = pile.Count - 1; i > 0; i--) {
            int j = Random.Range(0, i + 1);
            GameObject cardGO = pile[i];
            pile[i] = pile[j];
            pile[j] = cardGO;
        }
    }
}
