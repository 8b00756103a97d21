/*
 * Drives one combat card's face. RedrawCard fills in the texts and switches panels on or off
 * according to the Card's role, troop type and abilities; Recycle clears the card for reuse. Taps
 * arrive through InputDelegate, which is fed by the tk2d button set up in Awake. It records press
 * times and tells single, double and long taps apart, and a single tap raises one of two static
 * events depending on whether tapping is enabled. Surplus mode hides the combat panels and shows
 * only a number, and a skull overlay blinks by a coroutine that waits on the card back's
 * animation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public partial class CombatCard : MonoBehaviour {

	/// <summary>
	/// Seconds: a tap within this time of the previous tap counts as a double tap, if double taps
	/// are enabled.
	/// </summary>
	private const float DOUBLE_TAP_THRESHOLD = 0.5f;
	/// <summary>
	/// Seconds: a tap that ends more than this long after its press counts as a long tap.
	/// </summary>
	private const float LONG_TAP_THRESHOLD = 0.7f;

	public SpriteText costTextSurplus;
	public SpriteText costTextOffensive;
	public SpriteText costTextPush;
	public SpriteText costTextTactic;
	public SpriteText cardNameText;
	public SpriteText tacticText;
	public SpriteText apText;
	public SpriteText hpText;
	public PackedSprite abilityIcon1;
	public PackedSprite abilityIcon2;
	public SpriteText abilityText1;
	public SpriteText abilityText2;
	public PackedSprite cardCaseHologramPackedSprite;
	public tk2dSpriteAnimator flashbackAnimator;
	public Dictionary<string, tk2dSpriteAnimator> animators;

	// Panels of the card face, switched on for the parts that the card's role, troop type and
	// abilities use.
	public GameObject ap;
	public GameObject hp;
	public GameObject push;
	public GameObject ownerFlag;
	public GameObject backTapCollider;
	public GameObject tacticTextPanel;
	public GameObject tacticTextPanelGO;
	public GameObject costTextPanel1;
	public GameObject costTextPanel2;
	public GameObject costTextPanel3;
	public GameObject costTextPanel4;
	public GameObject abilityIconPanel1;
	public GameObject abilityIconPanel2;
	public GameObject abilityIconPanel1GO;
	public GameObject abilityIconPanel2GO;
	public GameObject abilityPanel1GO;
	public GameObject abilityPanel2GO;
	public GameObject ability1GO;
	public GameObject ability2GO;
	public GameObject ability1Padding;
	public GameObject ability2Padding;
	public GameObject switchGO;
	public GameObject diggerGO;
	public GameObject bridgeGO;
	public GameObject aaGO;

	private bool _tapEnabled;
	private bool _doubleTapEnabled;
	/// <summary>
	/// Time.time of the last tap, compared with the next tap to detect double taps. Recycle zeroes
	/// it.
	/// </summary>
	private float _lastClickTime;
	/// <summary>
	/// Time.time of the last press, compared with the following tap to detect long taps.
	/// </summary>
	private float _mouseDownTime;

	/// <summary>
	/// Raised on a single tap while tapping is enabled.
	/// </summary>
	public static event Action<CombatCard> CombatCardSingleTapEvent;
	public static event Action<Card> CardSuccessfullyUsedEvent;
	/// <summary>
	/// Raised on a single tap while tapping is disabled.
	/// </summary>
	public static event Action<CombatCard> CombatCardDeckEditorTapEvent;

	private bool _isHologramming;
	private GameObject _skullGO;
	private GameObject _cardBackGO;
	private GameObject _cardPortraitGO;
	private PackedSprite _cardBackSprite;
	private PackedSprite _portraitSprite;
	private Card _card;
	private bool _deckEditor;
	private bool _isSurplus;
	private int _surplusValue;

	public bool isHologramming {
		set { _isHologramming = value; }
	}

	public GameObject skullGO {
		set { _skullGO = value; }
	}

	public GameObject cardBackGO {
		set { _cardBackGO = value; }
	}

	public GameObject cardPortraitGO {
		set { _cardPortraitGO = value; }
	}

	public PackedSprite cardBackSprite {
		get { return _cardBackSprite; }
		set { _cardBackSprite = value; }
	}

	public PackedSprite portraitSprite {
		get { return _portraitSprite; }
		set { _portraitSprite = value; }
	}

	public Card card {
		get { return _card; }
		set { _card = value; }
	}

	/// <summary>
	/// The card as dealt into a hand slot: face down until dealt, out of play once discarded.
	/// </summary>
	public CombatCard blindCard {
		get { return this; }
	}


	public bool tapEnabled {
		
		set { 

			_tapEnabled = value;
			this.backTapCollider.SetActive(value);
		}
	}

	public bool doubleTapEnabled {
		
		set {

			// Checked on every tap. With it off, a quick second tap falls through to the single or
			// long tap branch.
			_doubleTapEnabled = value;
		}
	}

	public bool deckEditor {
		
		set {

			_deckEditor = value;

			// The skull child is looked up by name and hidden while in the deck editor; a card
			// without one is left as it is.
			var skull = this.gameObject.transform.FindChild("SkullSprite");

			if (skull) skull.gameObject.SetActive(!value);
		}
	}

	public bool isSurplus {
		
		// Readable only inside this class.
		private get { return _isSurplus; }
		
		set {

			_isSurplus = value;

			// Turning surplus off shows the panels again but leaves the back tap collider as it
			// was; tapEnabled is what controls that.
			if (_isSurplus) {

				this.abilityIconPanel1.SetActive(false);
				this.abilityIconPanel2.SetActive(false);
				this.ap.SetActive(false);
				this.hp.SetActive(false);
				this.tacticTextPanel.SetActive(false);
				this.backTapCollider.SetActive(false);
				this.ownerFlag.SetActive(false);
			}
			else {

				this.abilityIconPanel1.SetActive(true);
				this.abilityIconPanel2.SetActive(true);
				this.ap.SetActive(true);
				this.hp.SetActive(true);
				this.tacticTextPanel.SetActive(true);
				this.ownerFlag.SetActive(true);
			}
		}
	}

	public int surplusValue {

		set {

			_surplusValue = value;
			this.costTextSurplus.Text = value.ToString();
			// All four cost panels are hidden, so only the surplus text shows the value.
			this.costTextPanel1.SetActive(false);
			this.costTextPanel2.SetActive(false);
			this.costTextPanel3.SetActive(false);
			this.costTextPanel4.SetActive(false);
		}
	}

	public void Awake() {

		// Shows 0 until a surplus value or a redraw replaces it.
		this.costTextSurplus.SetText("0");
		// The card's button feeds the input delegate, so a disabled button takes no taps.
		tk2dUIItem button = this.GetComponent<tk2dUIItem>();
		// Press and click are turned into the POINTER_INFO events InputDelegate expects: PRESS
		// records the press time, and TAP gets classified.
		button.OnDown += () => { POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS }; this.InputDelegate(ref ptr); };
		button.OnClick += () => { POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP }; this.InputDelegate(ref ptr); };
	}

	public void Configure(string cardName, bool isSurplus = false) {

		// A surplus card keeps its current Card; only the panels change.
		if (isSurplus) {

			this.isSurplus = true;
		}
		else {

			// Cards always come from the set at index Owner.Options.Value minus one, whatever
			// owner the card itself has.
			SetArray ownerSet = TKDataProvider.DB.GetSetAt(((int)Owner.Options.Value)-1);
			Card card = CardFactory.GetCardByName(cardName, ownerSet.name);
			this._card = card;
			this.RedrawCard(card);
		}
	}

	/// <summary>
	/// Resets every text, icon and panel it manages, then sets them from the card's role, troop
	/// type and abilities, in that order. The card must be non-null and have abilityValues set.
	/// </summary>
	public void RedrawCard(Card card) {

		// Update other elements
		cardNameText.Text = card.cardDisplayName;
		apText.Text = card.attackPoints.ToString();
		hpText.Text = card.healthPoints.ToString();

		// Clear sprites
		this.abilityIcon1.SetSprite("jet");
		this.abilityIcon2.SetSprite("jet");

		// Clear text
		this.costTextSurplus.Text = "";
		this.costTextOffensive.Text = "";
		this.costTextPush.Text = "";
		this.costTextTactic.Text = "";
		this.tacticText.Text = "";
		this.abilityText1.Text = "";
		this.abilityText2.Text = "";

		// Clear GO's
		this.ap.SetActive(false);
		this.hp.SetActive(false);
		this.abilityPanel1GO.SetActive(false);
		this.abilityPanel2GO.SetActive(false);
		// The tactic and push panels are hidden only when the role does not use them; the role
		// switch below turns each one on for its own role.
		if (card.role != CardRole.TACTIC) this.tacticTextPanelGO.SetActive(false);
		if (card.role != CardRole.PUSH_MOVE) this.push.SetActive(false);

		// Set by any ability found below; both icon panel containers are shown or hidden together
		// at the end.
		bool showAbilityIconPanels = false;

		// Role Configuration
		switch (card.role) {

		// Units and reinforcements are drawn the same way. A cost of 0 shows as a surplus number
		// with no cost panel; any other cost goes in the offensive text with panel 1.
		case CardRole.UNIT:

			this.ap.SetActive(true);
			this.hp.SetActive(true);
			
			if (card.cost == 0) {
				
				this.costTextSurplus.Text = card.cost.ToString();
				this.costTextOffensive.Text = "";
				this.costTextPush.Text = "";
				this.costTextTactic.Text = "";
				this.costTextPanel1.SetActive(false);
				this.costTextPanel2.SetActive(false);
				this.costTextPanel3.SetActive(false);
				this.costTextPanel4.SetActive(false);
			}
			else {
				
				this.costTextSurplus.Text = "";
				this.costTextOffensive.Text = card.cost.ToString();
				this.costTextPush.Text = "";
				this.costTextTactic.Text = "";
				this.costTextPanel1.SetActive(true);
				this.costTextPanel2.SetActive(false);
				this.costTextPanel3.SetActive(false);
				this.costTextPanel4.SetActive(false);
			}

			break;

		case CardRole.REENFORCEMENT:

			this.ap.SetActive(true);
			this.hp.SetActive(true);
			
			if (card.cost == 0) {
				
				this.costTextSurplus.Text = card.cost.ToString();
				this.costTextOffensive.Text = "";
				this.costTextPush.Text = "";
				this.costTextTactic.Text = "";
				this.costTextPanel1.SetActive(false);
				this.costTextPanel2.SetActive(false);
				this.costTextPanel3.SetActive(false);
				this.costTextPanel4.SetActive(false);
			}
			else {
				
				this.costTextSurplus.Text = "";
				this.costTextOffensive.Text = card.cost.ToString();
				this.costTextPush.Text = "";
				this.costTextTactic.Text = "";
				this.costTextPanel1.SetActive(true);
				this.costTextPanel2.SetActive(false);
				this.costTextPanel3.SetActive(false);
				this.costTextPanel4.SetActive(false);
			}

			break;

		// Push cards use cost panel 2 and tactic cards use panel 3. Every role handled here hides
		// panel 4; any other role leaves the cost panels untouched.
		case CardRole.PUSH_MOVE:

			this.push.SetActive(true);
			this.costTextPush.Text = card.cost.ToString();
			this.costTextPanel1.SetActive(false);
			this.costTextPanel2.SetActive(true);
			this.costTextPanel3.SetActive(false);
			this.costTextPanel4.SetActive(false);
			break;

		case CardRole.TACTIC:

			this.tacticTextPanelGO.SetActive(true);
			this.tacticText.Text = card.tacticTextBig;
			this.costTextTactic.Text = card.cost.ToString();
			this.costTextPanel1.SetActive(false);
			this.costTextPanel2.SetActive(false);
			this.costTextPanel3.SetActive(true);
			this.costTextPanel4.SetActive(false);
			break;
		}

		// Mutate shows the aa badge and Vehicle the bridge badge. The switch and digger badges
		// stay hidden for every type.
		switch (card.troopType) {

		case Troop.Type.Soldier:

			this.bridgeGO.SetActive(false);
			this.aaGO.SetActive(false);
			this.switchGO.SetActive(false);
			this.diggerGO.SetActive(false);
			break;

		case Troop.Type.Mutate:

			this.bridgeGO.SetActive(false);
			this.aaGO.SetActive(true);
			this.switchGO.SetActive(false);
			this.diggerGO.SetActive(false);
			break;

		case Troop.Type.Vehicle:

			this.bridgeGO.SetActive(true);
			this.aaGO.SetActive(false);
			this.switchGO.SetActive(false);
			this.diggerGO.SetActive(false);
			break;

		default: 
			{
				this.bridgeGO.SetActive(false);
				this.aaGO.SetActive(false);
				this.switchGO.SetActive(false);
				this.diggerGO.SetActive(false);
			}
			break;
		}

		// Abilities fill the first free panel in this fixed order, not in dictionary order. For
		// example, a card with Fury and Ranged shows Ranged in panel 1 and Fury in panel 2. A
		// third ability finds both panels active and is not drawn, though it still sets the flag.
		if (card.abilityValues.ContainsKey("Attrition")) {

			var spriteName = "attrition";

			if (!this.abilityPanel1GO.activeSelf) {

				this.abilityIcon1.SetSprite(spriteName);
				this.abilityPanel1GO.SetActive(true);
				this.ability1GO.SetActive(true);
				this.ability1Padding.SetActive(false);
				this.abilityText1.Text = card.abilityValues["Attrition"].ToString();
				this.abilityText1.Hide(false);
			}
			else if (!this.abilityPanel2GO.activeSelf) {
				
				this.abilityIcon2.SetSprite(spriteName);
				this.abilityPanel2GO.SetActive(true);
				this.ability2GO.SetActive(true);
				this.ability2Padding.SetActive(false);
				this.abilityText2.Text = card.abilityValues["Attrition"].ToString();
				this.abilityText2.Hide(false);
			}
			showAbilityIconPanels = true;
		}
		if (card.abilityValues.ContainsKey("Ranged")) {

			var spriteName = "range";
			
			if (!this.abilityPanel1GO.activeSelf) {

				if (this.abilityIcon1.GetSpriteName().Contains("Shield")) this.abilityIcon1.SetSprite(spriteName+"Shield");
				else this.abilityIcon1.SetSprite(spriteName);
				this.abilityPanel1GO.SetActive(true);
				this.ability1GO.SetActive(true);
				this.ability1Padding.SetActive(false);
				this.abilityText1.Text = card.abilityValues["Ranged"].ToString();
				this.abilityText1.Hide(false);
			}
			else if (!this.abilityPanel2GO.activeSelf) {

				if (this.abilityIcon1.GetSpriteName().Contains("Shield")) this.abilityIcon2.SetSprite(spriteName+"Shield");
				else this.abilityIcon2.SetSprite(spriteName);
				this.abilityPanel2GO.SetActive(true);
				this.ability2GO.SetActive(true);
				this.ability2Padding.SetActive(false);
				this.abilityText2.Text = card.abilityValues["Ranged"].ToString();
				this.abilityText2.Hide(false);
			}
			showAbilityIconPanels = true;
		}
		if (card.abilityValues.ContainsKey("Challenger")) {

			var spriteName = "challenge";
			
			if (!this.abilityPanel1GO.activeSelf) {

				this.abilityIcon1.SetSprite(spriteName);
				this.abilityPanel1GO.SetActive(true);
				this.ability1GO.SetActive(true);
				this.ability1Padding.SetActive(false);
				this.abilityText1.Text = card.abilityValues["Challenger"].ToString();
				this.abilityText1.Hide(false);
			}
			else if (!this.abilityPanel2GO.activeSelf) {
				
				this.abilityIcon2.SetSprite(spriteName);
				this.abilityPanel2GO.SetActive(true);
				this.ability2GO.SetActive(true);
				this.ability2Padding.SetActive(false);
				this.abilityText2.Text = card.abilityValues["Challenger"].ToString();
				this.abilityText2.Hide(false);
			}
			showAbilityIconPanels = true;
		}
		if (card.abilityValues.ContainsKey("Reach")) {

			var spriteName = "reach";
			
			if (!this.abilityPanel1GO.activeSelf) {

				this.abilityIcon1.SetSprite(spriteName);
				this.abilityPanel1GO.SetActive(true);
				this.ability1GO.SetActive(true);
				this.ability1Padding.SetActive(false);
				this.abilityText1.Text = card.abilityValues["Reach"].ToString();
				this.abilityText1.Hide(false);
			}
			else if (!this.abilityPanel2GO.activeSelf) {
				
				this.abilityIcon2.SetSprite(spriteName);
				this.abilityPanel2GO.SetActive(true);
				this.ability2GO.SetActive(true);
				this.ability2Padding.SetActive(false);
				this.abilityText2.Text = card.abilityValues["Reach"].ToString();
				this.abilityText2.Hide(false);
			}
			showAbilityIconPanels = true;
		}
		if (card.abilityValues.ContainsKey("Inspire")) {
			
			var spriteName = "inspire";
			
			if (!this.abilityPanel1GO.activeSelf) {

				this.abilityIcon1.SetSprite(spriteName);
				this.abilityPanel1GO.SetActive(true);
				this.ability1GO.SetActive(true);
				this.ability1Padding.SetActive(false);
				this.abilityText1.Text = card.abilityValues["Inspire"].ToString();
				this.abilityText1.Hide(false);
			}
			else if (!this.abilityPanel2GO.activeSelf) {
				
				this.abilityIcon2.SetSprite(spriteName);
				this.abilityPanel2GO.SetActive(true);
				this.ability2GO.SetActive(true);
				this.ability2Padding.SetActive(false);
				this.abilityText2.Text = card.abilityValues["Inspire"].ToString();
				this.abilityText2.Hide(false);
			}
			showAbilityIconPanels = true;
		}
		if (card.abilityValues.ContainsKey("Shield")) {

			var spriteName = "shield";
			
			if (!this.abilityPanel1GO.activeSelf) {

				this.abilityIcon1.SetSprite(spriteName);
				this.abilityPanel1GO.SetActive(true);
				this.ability1GO.SetActive(true);
				this.ability1Padding.SetActive(false);
				this.abilityText1.Text = card.abilityValues["Shield"].ToString();
				this.abilityText1.Hide(false);
			}
			else if (!this.abilityPanel2GO.activeSelf) {
				
				this.abilityIcon2.SetSprite(spriteName);
				this.abilityPanel2GO.SetActive(true);
				this.ability2GO.SetActive(true);
				this.ability2Padding.SetActive(false);
				this.abilityText2.Text = card.abilityValues["Shield"].ToString();
				this.abilityText2.Hide(false);
			}
			showAbilityIconPanels = true;
		}
		if (card.abilityValues.ContainsKey("Fury")) {
			
			var spriteName = "fury";
			
			if (!this.abilityPanel1GO.activeSelf) {

				this.abilityIcon1.SetSprite(spriteName);
				this.abilityPanel1GO.SetActive(true);
				this.ability1GO.SetActive(true);
				this.ability1Padding.SetActive(false);
				this.abilityText1.Text = card.abilityValues["Fury"].ToString();
				this.abilityText1.Hide(false);
			}
			else if (!this.abilityPanel2GO.activeSelf) {
				
				this.abilityIcon2.SetSprite(spriteName);
				this.abilityPanel2GO.SetActive(true);
				this.ability2GO.SetActive(true);
				this.ability2Padding.SetActive(false);
				this.abilityText2.Text = card.abilityValues["Fury"].ToString();
				this.abilityText2.Hide(false);
			}
			showAbilityIconPanels = true;
		}
		if (card.abilityValues.ContainsKey("Sabotage")) {
			
			var spriteName = "sabotage";
			
			if (!this.abilityPanel1GO.activeSelf) {
				
				this.abilityIcon1.SetSprite(spriteName);
				this.abilityPanel1GO.SetActive(true);
				this.ability1GO.SetActive(true);
				this.ability1Padding.SetActive(false);
				this.abilityText1.Text = card.abilityValues["Sabotage"].ToString();
				this.abilityText1.Hide(false);
			}
			else if (!this.abilityPanel2GO.activeSelf) {
				
				this.abilityIcon2.SetSprite(spriteName);
				this.abilityPanel2GO.SetActive(true);
				this.ability2GO.SetActive(true);
				this.ability2Padding.SetActive(false);
				this.abilityText2.Text = card.abilityValues["Sabotage"].ToString();
				this.abilityText2.Hide(false);
			}
			showAbilityIconPanels = true;
		}

		// Both icon panel containers share one flag; inside them, an ability panel was switched on
		// only if an ability filled it.
		this.abilityIconPanel1GO.SetActive(showAbilityIconPanels);
		this.abilityIconPanel2GO.SetActive(showAbilityIconPanels);
	}

	/// <summary>
	/// Turns the dealt card face up and lets it be tapped.
	/// </summary>
	public void Deal() {

		// The card property must be set first, because RedrawCard reads it.
		this.gameObject.SetActive(true);
		this.RedrawCard(this._card);
		this.tapEnabled = true;
	}

	public void PlayDealSFX() {

		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.CardPlay);
	}

	/// <summary>
	/// Takes the card out of play: it can no longer be tapped.
	/// </summary>
	public void Discard() {

		this.tapEnabled = false;
	}

	public void Redraw() {

		// Needs the card property set beforehand, as CombatCardExpanded.Show does before calling
		// this.
		this.RedrawCard(this._card);
	}

	/// <summary>
	/// A TAP is classified against the stored times. Within 0.5 s of the last tap with double taps
	/// enabled, it is a double tap; otherwise, more than 0.7 s after its press is a long tap, which
	/// does nothing; anything else is a single tap. Example: last tap at 8.0, press at 10.0, tap at
	/// 10.2 gives a gap of 2.2 (not double) and a hold of 0.2, so it is a single tap.
	/// </summary>
	public void InputDelegate(ref POINTER_INFO ptr) {

		// Only presses and taps are handled; other events are ignored.
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) this._mouseDownTime = Time.time;

		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP) {

			float tapTime = Time.time;

			if (tapTime - this._lastClickTime < DOUBLE_TAP_THRESHOLD && this._doubleTapEnabled) {

				// DOUBLE TAP
				if (TutorialManager.ACTIVE == false) {

					if (this._doubleTapEnabled) {

						if (!InfiniteTable.walkingBackToRotation) {

							this.gameObject.transform.Rotate(new Vector3(0, 0, 180));
						}
					}
				}
				else {

					if (!InfiniteTable.walkingBackToRotation) {
						
						this.gameObject.transform.Rotate(new Vector3(0, 0, 180));
					}
				}
			}
			else {

				if (tapTime - this._mouseDownTime > LONG_TAP_THRESHOLD) {

					// LONG TAP
				}
				else {
					// SINGLE TAP
					if (this._tapEnabled) {
						
						if (CombatCardSingleTapEvent != null)
							CombatCardSingleTapEvent(this);
					}
					else if (CombatCardDeckEditorTapEvent != null)
						CombatCardDeckEditorTapEvent(this);
				}
			}

			// Every TAP updates this time whichever branch ran, so with double taps enabled, three
			// taps 0.3 s apart make both the second and the third double taps.
			this._lastClickTime = Time.time;
		}
	}

	/// <summary>
	/// Clears the texts, drops the Card and deactivates the object, and resets the rotation and tap
	/// times so the next use starts fresh.
	/// </summary>
	public void Recycle() {

		// Empty all spot texts

		this.costTextSurplus.Text = "";
		this.costTextOffensive.Text = "";
		this.costTextPush.Text = "";
		this.costTextTactic.Text = "";
		this.cardNameText.Text = "";
		this.tacticText.Text = "";

		// The texts of an active ap or hp panel are cleared before the panel is deactivated.
		if (this.ap.activeSelf)
			this.apText.Text = "";
		this.ap.SetActive(false);
		if (this.hp.activeSelf)
			this.hpText.Text = "";
		this.hp.SetActive(false);
		if (this.tacticTextPanel.activeSelf)
			this.tacticText.Text = "";

		// Some sort of reset

		this.isSurplus = false;
		this.card = null;
		this.gameObject.SetActive(false);
		this.cardBackSprite.Hide(false);
		this.cardBackSprite.Show(false);
		this.portraitSprite.Hide(false);
		this.portraitSprite.Show(false);
		// Resets world rotation, which undoes any double-tap flips.
		this.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
		_lastClickTime = 0.0f;
		_mouseDownTime = 0.0f;
	}

	public void SkullStartBlinking() {

		// Started by name so that SkullStopBlinking can stop it by name; StopCoroutine with a
		// string only stops coroutines started with a string.
		this.StartCoroutine("SkullBlinkCoroutine");
	}

	public void SkullStopBlinking() {

		this.StopCoroutine("SkullBlinkCoroutine");

		// Stopping sets the skull's z scale to 0, the same scale the blink loop sets between
		// blinks.
		Vector3 skullScale = this._skullGO.transform.localScale;
		skullScale.x = 1.0f;
		skullScale.y = 1.0f;
		skullScale.z = 0.0f;

		this._skullGO.transform.localScale = skullScale;
	}

	IEnumerator SkullBlinkCoroutine() {

		// The first blink waits a random 0 to 4 s: Range(0, 40) divided by 10.
		yield return new WaitForSeconds((UnityEngine.Random.Range(0.0f, 40.0f) / 10.0f));

		Vector3 skullScale;

		while (true) {

			skullScale = this._skullGO.transform.localScale;
			skullScale.x = 1.0f;
			skullScale.y = 1.0f;
			skullScale.z = 1.0f;

			this._skullGO.transform.localScale = skullScale;
			PackedSprite cardBack = this._cardBackSprite;
			GameObject cardBackGO = this._cardBackGO;
			// A random 1 to 2 divided by 11 gives about 0.09 to 0.18 s between checks.
			float pollInterval = (UnityEngine.Random.Range(1.0f, 2.0f) / 11.0f);

			// Keeps the skull at full scale until the card back's current animation timer reaches
			// the length of that animation clip.
			while (cardBack.currAnimationTimer < cardBackGO.animation[cardBack.CurrAnimation.name].length)
				yield return new WaitForSeconds(pollInterval);

			skullScale = this._skullGO.transform.localScale;
			skullScale.x = 1.0f;
			skullScale.y = 1.0f;
			skullScale.z = 0.0f;
			
			this._skullGO.transform.localScale = skullScale;

			// Waits another random 0 to 4 s before the next cycle. The loop runs until it is
			// stopped or the object is disabled.
			yield return new WaitForSeconds((UnityEngine.Random.Range(0.0f, 40.0f) / 10.0f));
		}
	}
}
