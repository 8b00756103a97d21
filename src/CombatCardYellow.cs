using UnityEngine;


/// <summary>
/// Implements the following method of drawing CombatCards
/// </summary>
public class CombatCardYellow : MonoBehaviour {

	public static event System.Action ClearedUnitEvent;
	public static event System.Action<CombatCardYellow> TappedYellowCombatCardEvent;

	public PackedSprite cardBackSprite;
	private Card _card;
	private bool _isGimmick;

	public Card card {
		get { return this._card; }
		set { this._card = value; }
	}

	/// <summary>
	/// A gimmick card shows the trap card back, and clearing the flag restores the normal back.
	/// </summary>
	public bool isGimmick {
		set {

			if (value) {

				this.cardBackSprite.SetSprite("Card_BG_Trap");
				this._isGimmick = true;
			}
			else {

				this.cardBackSprite.SetSprite("Card_BG");
				this._isGimmick = false;
			}
		}
	}

	/// <summary>
	/// Stores the card data only. Nothing on screen is redrawn.
	/// </summary>
	public void Configure(string cardName) {

		SetArray ownerSet = TKDataProvider.DB.GetSetAt(((int)Owner.Options.Value)-1);
		this._card = CardFactory.GetCardByName(cardName, ownerSet.name);
	}

	/// <summary>
	/// A unit card that the player clears from the hand (not the turn's re-deal) is a cleared unit.
	/// </summary>
	public void Recycle(bool cleared = false) {

		if (cleared && this._card != null && this._card.role == CardRole.UNIT && ClearedUnitEvent != null) ClearedUnitEvent();
		this.card = null;
		this.gameObject.SetActive(false);
		this.isGimmick = false;
	}

	public void Tapped() {

		if (TappedYellowCombatCardEvent != null) TappedYellowCombatCardEvent(this);
	}
}
