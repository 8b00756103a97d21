using UnityEngine;


/// <summary>
/// A deck list row that spawns a card shell when shown and recycles it when hidden.
/// </summary>
public class CombatCardListItem : MonoBehaviour {

	public PackedSprite emptyCard2;
	public PackedSprite emptyCard3;

	private CombatCard _cardShell;

	GameObject _containerGO;
	UIListItemContainer _container;

	string _cardName;

	int _qty;

	float _leftThreshold;
	float _rightThreshold;

	public GameObject containerGO {
		set { this._containerGO = value; }
	}
	
	public UIListItemContainer container {
		set { this._container = value; }
	}

	public string cardName {
		set { this._cardName = value; }
	}

	public int qty {
		set { this._qty = value; }
	}

	public void Update() {

		this.CheckVisibility();
	}

	/// <summary>
	/// Recycles the shell once the row's x position moves outside the left or right threshold.
	/// </summary>
	public void CheckVisibility() {

		if (this._cardShell == null) return;

		if (this.transform.localPosition.x < this._leftThreshold || this.transform.localPosition.x > this._rightThreshold) {

			this._cardShell.Recycle();
			this._cardShell = null;
		}
	}

	public void Show() {

		// The shell lives while the row is within a screen width of the list's view.
		this._leftThreshold = -Screen.width;
		this._rightThreshold = 2 * Screen.width;

		if (_cardShell != null || this.transform.localPosition.x < this._leftThreshold || this.transform.localPosition.x > this._rightThreshold) return;

		this._cardShell = ComponentMethods.Spawn<CombatCard>("CombatCardClosed");
		this._cardShell.name = "Card";
		this._cardShell.transform.parent = this.transform;
		this._cardShell.card = CsvMgr.S.cardLookup[this._cardName];
		this._cardShell.deckEditor = true;
		this._cardShell.RedrawCard(this._cardShell.card);
		// A tap raises the shell's deck editor tap event.
		this._cardShell.GetComponent<PackedSprite>().AddInputDelegate(this._cardShell.InputDelegate);
	}

	public void Hide() {
		
		if (this._cardShell == null) return;

		this._cardShell.Recycle();
		this._cardShell = null;
	}

	/// <summary>
	/// Destroys every object under the transform, parents as well as leaves, and keeps the
	/// transform itself.
	/// </summary>
	public void RemoveChildrenRecursively(Transform transform) {

		for (int i = 0; i < transform.childCount; i++) {
			
			Transform childTransform;
			
			if ((childTransform = transform.GetChild(i)) != null) {
				
				RemoveChildrenRecursively(childTransform);
				Object.Destroy(childTransform.gameObject);
			}
		}
	}

	/// <summary>
	/// Stacked empty card backs show the quantity: one extra back for 2 and two extra backs for 3
	/// or more. Values below 1 change nothing.
	/// </summary>
	public void HowMany(int howMany) {

		if (howMany == 1) {

			this.emptyCard2.Hide(true);
			this.emptyCard3.Hide(true);
		}
		else if (howMany == 2) {
			
			this.emptyCard2.Hide(false);
			this.emptyCard3.Hide(true);
		}
		else if (howMany >= 3) {
			
			this.emptyCard2.Hide(false);
			this.emptyCard3.Hide(false);
		}
	}

	/// <summary>
	/// The stacked empty card backs take the back of the card's role.
	/// </summary>
	public void SetRole(CardRole role) {

		this.emptyCard2.SetSprite("empty_card_" + role.ToString().ToLower());
		this.emptyCard3.SetSprite("empty_card_" + role.ToString().ToLower());
	}
}
