/*
 * Draws one ability tile for the expanded card view, made of a background, an icon and a text.
 * Redraw chooses sprites by card role and ability name: unit and reinforcement tiles get the
 * ability's own sprites and dark text, and every other role gets a plain background and light
 * text. A value of -1 leaves the text untouched. RedrawTactic puts a tactic description in the
 * text instead.
 */
using UnityEngine;

public class CombatCardAbility : MonoBehaviour {

	public PackedSprite backgroundSprite;
	public PackedSprite abilityIcon;
	public SpriteText abilityText;

	public void RedrawTactic(string description) {

		this.abilityText.Text = description;
	}

	public void Redraw(CardRole cardRole, string abilityName, int abilityValue = -1) {

		string spriteName;

		switch (cardRole) {

		// Both unit roles share the bordered layout. Background and icon are set to border1 first
		// and then replaced by the ability's sprite; an unknown ability name keeps border1.
		case CardRole.REENFORCEMENT:
		case CardRole.UNIT: 

			spriteName = "border1";
			this.backgroundSprite.SetSprite(spriteName);
			this.abilityIcon.SetSprite(spriteName);
			// Dark green: 15, 40 and 15 out of 255.
			this.abilityText.Color = new Color(15.0f/255.0f,40.0f/255.0f,15.0f/255.0f);

			switch (abilityName) {

			case "Attrition":
				
				spriteName = "attrition";
				this.backgroundSprite.SetSprite(spriteName);
				this.abilityIcon.SetSprite(spriteName);
				
				// -1 is Card.AddAbility's default for an ability with no number, so the text is
				// left as it was; Ranged with 2 shows "2".
				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Ranged":

				spriteName = "range";
				this.backgroundSprite.SetSprite(spriteName);
				this.abilityIcon.SetSprite(spriteName);
				
				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Challenger":

				spriteName = "challenge";
				this.backgroundSprite.SetSprite(spriteName);
				this.abilityIcon.SetSprite(spriteName);
				
				// Challenger never shows a value, whatever is passed in.
				this.abilityText.Text = "";
				break;
				
			case "Reach":

				spriteName = "reach";
				this.backgroundSprite.SetSprite(spriteName);
				this.abilityIcon.SetSprite(spriteName);
				
				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Inspire":
				
				spriteName = "inspire";
				this.backgroundSprite.SetSprite(spriteName);
				this.abilityIcon.SetSprite(spriteName);

				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Shield":
				
				spriteName = "shield";
				this.backgroundSprite.SetSprite(spriteName);
				this.abilityIcon.SetSprite(spriteName);
				
				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Fury":
				
				spriteName = "fury";
				this.backgroundSprite.SetSprite(spriteName);
				this.abilityIcon.SetSprite(spriteName);

				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;

			case "Sabotage":
				
				spriteName = "sabotage";
				this.backgroundSprite.SetSprite(spriteName);
				this.abilityIcon.SetSprite(spriteName);
				
				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
			}
			break;

		// Any other role, such as TACTIC or PUSH_MOVE, gets the purple background, replaced by jet
		// for each known ability name. The icon is not set on this path.
		default: 

			spriteName = "purple";
			this.backgroundSprite.SetSprite(spriteName);
			// Near white: 255, 250 and 249 out of 255.
			this.abilityText.Color = new Color(255.0f/255.0f,250.0f/255.0f,249.0f/255.0f);

			switch (abilityName) {
				
			case "Attrition":
				
				spriteName = "jet";
				this.backgroundSprite.SetSprite(spriteName);
				
				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Ranged":
				
				spriteName = "jet";
				this.backgroundSprite.SetSprite(spriteName);
				
				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Challenger":
				
				spriteName = "jet";
				this.backgroundSprite.SetSprite(spriteName);
				// As in the unit layout, Challenger clears its text.
				this.abilityText.Text = "";
				break;
				
			case "Reach":
				
				spriteName = "jet";
				this.backgroundSprite.SetSprite(spriteName);
				
				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Inspire":
				
				spriteName = "jet";
				this.backgroundSprite.SetSprite(spriteName);

				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Shield":
				
				spriteName = "jet";
				this.backgroundSprite.SetSprite(spriteName);
				
				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Fury":
				
				spriteName = "jet";
				this.backgroundSprite.SetSprite(spriteName);

				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
				
			case "Sabotage":
				
				spriteName = "jet";
				this.backgroundSprite.SetSprite(spriteName);
				
				if (abilityValue != -1)
					this.abilityText.Text = abilityValue.ToString();
				break;
			}
			break;
		}
	}
}
