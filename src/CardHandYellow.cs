/*
 * Runs a hand of face-down card slots, each a child object found by its CardSlot name and holding
 * a CombatCardYellow. DealCard picks a card name from the first non-empty priority bucket,
 * configures the slot's card and tweens it in from the hand's own position. DiscardAll tweens the
 * active cards back one after another and recycles them. SaveState writes one card code per slot
 * under "cardcode" plus the slot name, and RestoreState reads the same keys after a Reset, so both
 * must keep that key form. Awake builds the slot map the other methods use, so it has to run
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;


public class CardHandYellow : MonoBehaviour {

	public enum CardSlot {

		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
		/// <summary>
		/// Not a slot: its int value is the slot count, used by loops that cast ints back to
		/// CardSlot.
		/// </summary>
		Length
	}

	public Team team;

	private float _dealDuration;
	private Dictionary<CardSlot, GameObject> _cardSlotGOs;
	/// <summary>
	/// Cards grouped by AI.HandPriority and set from outside. DealCard reads the first card of a
	/// bucket without removing it.
	/// </summary>
	private Dictionary<AI.HandPriority, List<CombatCardYellow>> _cardHandBuckets;

	public Dictionary<AI.HandPriority, List<CombatCardYellow>> cardHandBuckets {
		set { _cardHandBuckets = value; }
	}

	public void Awake() {

		this._dealDuration = 0.5f;

		// Each slot is the hand's child named after it, holding a CombatCardYellow.
		this._cardSlotGOs = new Dictionary<CardSlot, GameObject>();
		for (int i = 0; i < (int)CardSlot.Length; i++)
			this._cardSlotGOs[(CardSlot)i] = this.gameObject.FindChild(((CardSlot)i).ToString());
	}

	public void Reset() {

		GameObject cardGO;
		CombatCardYellow card;

		// Recycles every slot's card and deactivates the slot object, so all slots end empty and
		// inactive.
		foreach (KeyValuePair<CardSlot, GameObject> keyValue in this._cardSlotGOs) {

			cardGO = keyValue.Value;
			card = cardGO.GetComponent<CombatCardYellow>();
			card.Recycle();
			cardGO.SetActive(false);
		}
	}

	public void SaveState(ES2Writer writer) {

		foreach (KeyValuePair<CardSlot, GameObject> keyValue in this._cardSlotGOs) {

			GameObject cardGO = keyValue.Value;

			// An inactive slot is written as null, so every slot key exists and RestoreState can
			// read each one.
			if (cardGO.activeSelf) {

				CombatCardYellow card = cardGO.GetComponent<CombatCardYellow>();
				writer.Write(card.card.code, "cardcode" + keyValue.Key);
			}
			else {

				writer.Write<string>(null, "cardcode" + keyValue.Key);
			}
		}
	}

	/// <summary>
	/// Slots stored as null, or whose code no longer maps to a card, are skipped and stay empty.
	/// </summary>
	public void RestoreState(ES2Reader reader) {

		string cardCode;
		CardHandYellow.CardSlot slot;
		Card card;
		// Reset runs first, so slots that are empty in the save stay cleared.
		this.Reset();

		for (int i = 0; i < (int)CardHandYellow.CardSlot.Length; i++) {

			slot = (CardHandYellow.CardSlot)i;

			cardCode = reader.Read<string>("cardcode" + slot.ToString());

			if (cardCode != null)
				card = CardFactory.GetCardByCode(cardCode);

			else
				card = null;

			if (card == null) continue;

			GameObject cardGO = this._cardSlotGOs[slot];
			// The slot's card is set straight from the saved code. The deal passes trapped as
			// false, so the normal back is restored when the deal ends.
			cardGO.GetComponent<CombatCardYellow>().card = card;
			this.DealCard(cardGO, slot);
		}
	}

	public void DealCard(CardSlot cardSlot) {

		GameObject cardGO = this._cardSlotGOs[cardSlot];
		CombatCardYellow card = cardGO.GetComponent<CombatCardYellow>();
		string cardName;

		// Takes from the first bucket that has a card, in the order HIGH, MEDIUM, LOW, then YOLO.
		// If all four are empty, indexing YOLO throws.
		if (this._cardHandBuckets[AI.HandPriority.HIGH].Count > 0) { // Bucket is HIGH

			cardName = this._cardHandBuckets[AI.HandPriority.HIGH][0].card.cardName;
		}
		else if (this._cardHandBuckets[AI.HandPriority.MEDIUM].Count > 0) { // Bucket is MEDIUM

			cardName = this._cardHandBuckets[AI.HandPriority.MEDIUM][0].card.cardName;
		}
		else if (this._cardHandBuckets[AI.HandPriority.LOW].Count > 0) { // Bucket is LOW

			cardName = this._cardHandBuckets[AI.HandPriority.LOW][0].card.cardName;
		}
		else { // Bucket is a YOLO

			cardName = this._cardHandBuckets[AI.HandPriority.YOLO][0].card.cardName;
			// Only a YOLO pick gets the trap back, and only while it is dealt: the DealCard call
			// below passes trapped as false, so the coroutine resets the back to normal when the
			// tween finishes.
			card.isGimmick = true;
		}

		// Configure replaces the slot card's Card with the one of that name from the options
		// owner's set.
		card.Configure(cardName);
		this.DealCard(cardGO, cardSlot);
	}

	public void DealCard(GameObject cardGO, CardHandYellow.CardSlot cardSlot, bool trapped = false) {

		// The coroutine runs on this hand, so deactivating the hand object stops a deal midway.
		this.StartCoroutine(this.DealCardCoroutine(cardGO, cardSlot, trapped));
	}

	/// <summary>
	/// Each deal starts at the hand object's own position and grows to full scale. The slot's
	/// position is read first, as the card dealt is the slot's own object.
	/// </summary>
	private IEnumerator DealCardCoroutine(GameObject cardGO, CardHandYellow.CardSlot cardSlot, bool trapped = false) {

		Vector3 destPos = this._cardSlotGOs[cardSlot].transform.localPosition;
		cardGO.transform.localPosition = this.gameObject.transform.localPosition;
		cardGO.transform.localRotation = Quaternion.Euler(Vector3.zero);
		cardGO.transform.localScale = Vector3.zero;

		cardGO.SetActive(true);

		bool dealt = false;

		// Position and rotation tween alongside scale for the same duration, but only the scale
		// tween's completion ends the wait below.
		HOTween.To(cardGO.transform, this._dealDuration, "localPosition", destPos, false, EaseType.Linear, 0);
		HOTween.To(cardGO.transform, this._dealDuration, "localEulerAngles", Vector3.zero);
		HOTween.To(cardGO.transform, this._dealDuration, new TweenParms().Prop("localScale", Vector3.one).Ease(EaseType.EaseOutCubic).OnComplete(
			() => { dealt = true; }));

		// Polls once per frame until the scale tween reports completion.
		while (!dealt)
			yield return null;

		// A trapped deal keeps whatever back the card already had.
		if (!trapped) {

			CombatCardYellow card = cardGO.GetComponent<CombatCardYellow>();
			card.isGimmick = false; 
		}
	}
		
	public void Discard(GameObject cardGO) {

		// Only one of this hand's slot objects is discarded; any other object is ignored.
		foreach (KeyValuePair<CardSlot, GameObject> keyValue in this._cardSlotGOs) {

			GameObject go = keyValue.Value;
			if (go != cardGO) continue;

			// Squashes the width to zero in 0.1 s and then deactivates the object. The card is not
			// recycled here, so its Card stays set.
			HOTween.To(go.transform, 0.1f, new TweenParms().Prop("localScale", new Vector3(0f, 0.95f, 1.0f)).Ease(EaseType.EaseInCubic).OnComplete(
				() => { go.SetActive(false); } ));

			break;
		}
	}

	public void DiscardAll() {

		this.DiscardHand();
	}

	private void DiscardHand() {

		this.StartCoroutine(this.DiscardHandCoroutine());
	}

	private IEnumerator DiscardHandCoroutine() {

		// Every card flies back to the hand's own position.
		Vector3 destPos = this.gameObject.transform.localPosition;

		foreach (KeyValuePair<CardSlot, GameObject> keyValue in this._cardSlotGOs) {

			var go = keyValue.Value;
			bool discarded = false;

			// Empty slots are skipped without waiting.
			if (!go.activeSelf) continue;

			HOTween.To(go.transform, 0.3f, new TweenParms()
				.Prop("localPosition", destPos)
				.Prop("localRotation", Quaternion.Euler(new Vector3(0, 0, 90)))
				.OnComplete(() => { 

				// Recycle(true) raises the cleared-unit event when the card is a unit.
				go.GetComponent<CombatCardYellow>().Recycle(true);
				discarded = true;
			} ));

			// Each card's tween must finish before the next one starts, so a full hand of nine
			// takes 9 × 0.3 = 2.7 s.
			while (!discarded)
				yield return null;
		}
	}
}
