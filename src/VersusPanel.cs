using UnityEngine;

/// <summary>
/// The panel that shows the player against the chosen commander while the battle loads.
/// </summary>
public class VersusPanel : MonoBehaviour {
	public PackedSprite enemyAvatarSprite;
	public SpriteText enemyNameLabel;

	public void Show(EnemyCommander enemyCommander) {
		gameObject.SetActive(true);
		if(enemyAvatarSprite != null) enemyAvatarSprite.SetSprite(enemyCommander.ToString());
		if(enemyNameLabel != null) enemyNameLabel.Text = CsvMgr.S.commanderDict[enemyCommander].name;
	}

	public void Hide() {
		gameObject.SetActive(false);
	}
}
