/*
 * Plays avatar animations for one enemy commander, chosen either by name or by difficulty level.
 * Each state plays the commander's base name followed by a state suffix.
 */
using UnityEngine;


public class CommanderAvatar : MonoBehaviour {

	public enum AvatarType {
		
		Portrait,
		Idle,
		Talking,
		Hurt,
		Defeated
	}

	private AvatarType _currentAvatarType;

	public PackedSprite sprite;
	private EnemyCommander _commander;

	public void SetCommander(EnemyCommander commander) {

		this._commander = commander;
	}

	/// <summary>
	/// Shows the commander named as the EnemyCommander value names it.
	/// </summary>
	public void UpdateWithCommander(string commanderName) {

		// Enum.Parse throws on a name that is not an EnemyCommander member.
		this.SetCommander((EnemyCommander)System.Enum.Parse(typeof(EnemyCommander), commanderName));
		this.Portrait();
	}

	/// <summary>
	/// Shows the first commander of the given difficulty (the commander sheet's level).
	/// </summary>
	public void UpdateWithDifficulty(int difficulty) {

		// If several commanders share the level, dictionary order decides which one is shown; if
		// none has it, the avatar is left unchanged.
		foreach (CommanderInfo info in CsvMgr.S.commanderDict.Values) {

			if (info.level == difficulty) {

				this.UpdateWithCommander(info.enemyCommander.ToString());
				return;
			}
		}
	}

	public void Portrait() {

		this.PlayAnim("portrait");
	}

	public void Idle() {

		this.PlayAnim("idle");
	}

	public void Talking() {

		this.PlayAnim("talking");
	}

	public void Defeated() {

		this.PlayAnim("defeated");
	}

	private void PlayAnim(string suffix) {

		string baseName;

		// Only Fancybot has a base name; any other commander plays the bare suffix, such as
		// "idle".
		switch (this._commander) {

		case EnemyCommander.Fancybot: 

			baseName = "fancybot";
			break;
		default:

			baseName = "";
			break;
		}

		this.sprite.Play(baseName + suffix);
	}
}
