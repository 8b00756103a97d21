using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows some cards of a pack in the store's preview placeholders.
/// </summary>
public static class DeckToRenderTexture {
	private static List<GameObject> _shown = new List<GameObject>();

	/// <summary>
	/// Places the cards of the pack (the cards whose owner is the pack) at the given positions in
	/// the pack's card list, one per placeholder.
	/// </summary>
	public static void Show(string pack, int[] cardIndexes, List<GameObject> placeholderGOs) {
		CleanupScene();
		List<Card> cards = new List<Card>();
		foreach(Card card in CsvMgr.S.cardLookup.Values) {
			if(card.owner == pack) cards.Add(card);
		}
		for(int i = 0; i < placeholderGOs.Count && i < cardIndexes.Length && cards.Count > 0; i++) {
			CombatCard combatCard = ComponentMethods.Spawn<CombatCard>("CombatCardClosed");
			placeholderGOs[i].SetActive(true);
			combatCard.transform.parent = placeholderGOs[i].transform;
			combatCard.transform.localPosition = Vector3.zero;
			combatCard.RedrawCard(cards[(cardIndexes[i] - 1) % cards.Count]);
			_shown.Add(combatCard.gameObject);
		}
	}

	public static void CleanupScene() {
		foreach(GameObject go in _shown) Object.Destroy(go);
		_shown.Clear();
	}
}
