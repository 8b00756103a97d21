/*
 * Tracks one commander's hit points and shows them as text, with an outline that changes at 3 or
 * fewer. TakeDamage lowers the points and either asks the turn manager for a damage dialog or, at
 * zero or below, plays the ending speech and raises CommanderDeathEvent. IncrementHpCoroutine adds
 * 2 points, each with a heal animation. Hit points are saved and restored under "hitpoints" plus
 * the team.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Commander : MonoBehaviour {

	public static event System.Action<Commander> CommanderDeathEvent;

	public PackedSprite avatarHealSprite;

	bool _isAnimating;

	public SpriteText hpText;
	public Team team;
	public CommanderAvatar avatar;
	private int _maxHp;
	private int _currentHp;
	private bool _isTakingDamage;
	private bool _isHealing;

	public bool isTakingDamage {
		set {

			_isTakingDamage = value;
			_isAnimating = value;
		}
	}

	public bool isHealing {

		set {

			_isHealing = value;
			_isAnimating = value;

			if (value) {

				// Healing hides both outlines if they exist; UpdateHpText shows one of them again.
				var hpTextOutlineGO = this.transform.FindChild("HpTextOutline");
				if (hpTextOutlineGO != null) hpTextOutlineGO.gameObject.SetActive(false);

				var hpTextOutline2GO = this.transform.FindChild("HpTextOutline2");
				if (hpTextOutline2GO != null) hpTextOutline2GO.gameObject.SetActive(false);
			}
		}
	}

	public int maxHp {
		set { this._maxHp = value; }
	}

	public int currentHp {

		get { return this._currentHp; }

		set {

			this._currentHp = value;
			this.hpText.Text = this._currentHp.ToString();
		}
	}

	public void Reset() {

		// maxHp must be set first, or the reset gives 0.
		this.currentHp = this._maxHp;
	}

	public void SaveState(ES2Writer writer) {

		writer.Write(this.currentHp, "hitpoints" + this.team);
	}

	public void RestoreState(ES2Reader reader) {

		this.currentHp = reader.Read<int>("hitpoints" + this.team);
		this.UpdateHpText();
	}

	public void AddHp(int hpToAdd) {

		// Not clamped to maxHp: 9 plus 3 gives 12.
		this.currentHp += hpToAdd;
	}

	/// <summary>
	/// Lowers the hit points, below zero by a hit greater than those left; the enemy commander speaks
	/// of it once a turn, or at zero or below of the battle's end, and CommanderDeathEvent is raised.
	/// </summary>
	public void TakeDamage(int damage) {

		// A fallen commander takes no more hits, so its death is raised once.
		if (this.currentHp <= 0) return;
		this.isTakingDamage = true;
		this.currentHp -= damage;
		this.UpdateHpText();
		this.isTakingDamage = false;
		if (this.currentHp > 0) {
			BattleMgr.S.turnMgr.DamageDialog(this.team);
			return;
		}
		The.S.speechMgr.Speak(this.team == Team.Enemy ? "player_victory" : "player_defeat", false);
		if (CommanderDeathEvent != null) CommanderDeathEvent(this);
	}

	public void StartIncrementingHp() {

		this.StartCoroutine(this.IncrementHpCoroutine());
	}

	public void UpdateHpText() {

		// Color outline based on hitpoints
		if (this.currentHp <= 3) {

			this.gameObject.transform.FindChild("HpTextOutline2").gameObject.SetActive(false);
			this.gameObject.transform.FindChild("HpTextOutline").gameObject.SetActive(true);
		}
		else {
			
			this.gameObject.transform.FindChild("HpTextOutline").gameObject.SetActive(false);
			this.gameObject.transform.FindChild("HpTextOutline2").gameObject.SetActive(true);
		}

		this.hpText.Text = this.currentHp.ToString();
	}

	IEnumerator IncrementHpCoroutine() {

		// Two points, one for each run of the heal animation.
		int hpToAdd = 2;

		for (int i = 0; i < hpToAdd; i++) {

			this.currentHp++;
			this.avatarHealSprite.gameObject.SetActive(true);
			this.avatarHealSprite.SetSprite("bobHeal0001");

			// Waits one frame-length at a time until the heal sprite's animation name ends in
			// 0005.
			while (this.avatarHealSprite.CurrAnimation.name.EndsWith("0005") == false) {

				yield return new WaitForSeconds(Time.deltaTime);
			}

			this.avatarHealSprite.gameObject.SetActive(false);
			yield return new WaitForSeconds(Time.deltaTime);
		}
	}
}
