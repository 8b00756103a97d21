/*
 * Shows an enlarged copy of a card. Show picks the background from the card's owner, redraws the
 * child CombatCard, fills in the type, rarity and owner labels, scales the panel up, and creates
 * one ability tile per ability plus one for tactic text. Hide destroys those tiles. A tap closes
 * the panel only while tapping is enabled, and Show turns tapping off. Show and Hide each return
 * early if the panel is already in that state, so tiles are created once per showing.
 */
using UnityEngine;
using System.Collections.Generic;


public class CombatCardExpanded : MonoBehaviour {

	public GameObject positioner;
	public PackedSprite backgroundSprite;
	public SpriteText typeLabel;
	public SpriteText rarityLabel;
	public SpriteText ownerLabel;

	private GameObject _combatCardGO;
	private CombatCard _combatCard;
	private List<GameObject> _abilityGOs;

	/// <summary>
	/// Show and Hide both clear this; only the tapEnabled setter turns it on.
	/// </summary>
	bool _tapEnabled;
	/// <summary>
	/// When set, Show skips the wait overlay.
	/// </summary>
	bool _aiDeploy;
	bool _isVisible;

	public bool tapEnabled {
		set { this._tapEnabled = value; }
	}

	public bool aiDeploy {
		set { _aiDeploy = value; }
	}

	public bool isVisible {
		get { return _isVisible; }
		set {

			_isVisible = value;
			this.gameObject.SetActive(value);
		}
	}

	public void Awake() {

		// Needs a CombatCard somewhere under this object; taps on its sprite come to this panel's
		// InputDelegate.
		this._combatCard = this.gameObject.GetComponentInChildren<CombatCard>();
		this._combatCard.GetComponent<PackedSprite>().AddInputDelegate(this.InputDelegate);
	}
	
	public void Start() {

		this._abilityGOs = new List<GameObject>();
		// Starts hidden with an empty tile list.
		this.isVisible = false;
		this.ownerLabel.Hide(true);
	}

	public void Show(Card card, bool showOverlay, bool deploying = false) {

		if (this.isVisible) return;

		SetArray set;

		// Options cards take the current opponent's background (Fancybot's own or the default) and
		// hide the owner label. Other owners' backgrounds are named after the owner.
		if (card.owner == "Options") {

			switch ((Owner.Options)CardSettings.instance.opponent) {

			case Owner.Options.Fancybot: 

				set = new SetArray("OptionsFancybotbackground");
				break;

			default: 

				set = new SetArray("background");
				break;
			}

			ownerLabel.Hide(true);
		}
		else {

			set = new SetArray(card.owner+"background");
			ownerLabel.Hide(false);
		}

		this.backgroundSprite.SetSprite(set.backgroundPath);
		this._combatCard.card = card;
		this._combatCard.Redraw();
		typeLabel.Text = CardRoleMethods.FriendlyName(card.role);
		rarityLabel.Text = RarityMethods.FriendlyName(card.rarity);
		ownerLabel.Text = card.owner.ToUpper();

		this.isVisible = true;
		this._tapEnabled = false;
		// Stops any running tween before snapping to the positioner's position at zero scale.
		iTween.Stop(this.gameObject);
		this.gameObject.transform.position = this.positioner.transform.position;
		this.gameObject.transform.localScale = Vector3.zero;

		// Deploy previews grow to 0.85 and other views to 1.1, over 0.3 s.
		if (deploying) 
			iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(0.85f, 0.85f, 0.85f), "time", 0.3f, "easetype", iTween.EaseType.easeOutCirc));
		else
			iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f), "time", 0.3f, "easetype", iTween.EaseType.easeOutCirc));

		foreach (KeyValuePair<string, int> keyValue in card.abilityValues) {

			// Each tile is a new instance of the AbilityCard resource, tracked in the list so that
			// Hide can destroy it.
			GameObject abilityGO = (GameObject)Resources.Load("AbilityCard");
			abilityGO = (GameObject)Instantiate(abilityGO);
			CombatCardAbility ability = abilityGO.GetComponent<CombatCardAbility>();
			ability.Redraw(card.role, keyValue.Key, keyValue.Value);
			this._abilityGOs.Add(abilityGO);
		}

		// Only a card with tactic text gets the tactic tile; the wait overlay below is for every card.
		if (card.tacticTextBig != "") {

			GameObject tacticAbilityGO = (GameObject)Resources.Load("AbilityCard");
			tacticAbilityGO = (GameObject)Instantiate(tacticAbilityGO);
			CombatCardAbility tacticAbility = tacticAbilityGO.GetComponent<CombatCardAbility>();
			tacticAbility.RedrawTactic(card.tacticTextBig);
			this._abilityGOs.Add(tacticAbilityGO);
		}

		// The 2.5 s wait overlay shows only for views that are neither deploy previews nor AI
		// deploys.
		if (showOverlay){

			if (!deploying) {

				if (this._aiDeploy == false) {

					Overlay.S.ShowWaitForResponse(2.5f);
				}
			}
		}
	}

	/// <summary>
	/// Destroys the tiles and empties their list.
	/// </summary>
	public void Hide() {

		if (!this.isVisible) return;

		iTween.Stop(this.gameObject);
		this.isVisible = false;
		this._tapEnabled = false;

		foreach (GameObject abilityGO in this._abilityGOs) {

			Destroy(abilityGO);
		}
		this._abilityGOs.Clear();
	}

	public void InputDelegate(ref POINTER_INFO ptr) {

		// Both tutorial branches hide on a tap; with the tutorial active, the tap is ignored while
		// the table is walking back to its rotation.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && this._tapEnabled) {

			if (TutorialManager.ACTIVE == false) {

				// Since this script is attached to the control tapGO, we only have to turn it off, so that the other card can grow in size
				// Cards will be configured when commander Deploys again
				this.Hide();
			}
			else {

				if (!InfiniteTable.walkingBackToRotation) {

					this.Hide();
				}
			}
		}
	}


}
