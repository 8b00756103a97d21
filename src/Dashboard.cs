using UnityEngine;
using System.Collections.Generic;
using System;


public class Dashboard : MonoBehaviour {

	public static event Action FightButtonTappedEvent;

	public void OnEnable() {} 
	
	public void OnDisable() {}

	public void Start() {
		this.Reset();
	}

	/// <summary>
	/// The dashboard starts a turn with every button usable.
	/// </summary>
	public void Reset() {
		this.EnableAll();
	}
	
	public void DisableAll() {
		foreach (BTButton button in this.GetComponentsInChildren<BTButton>(true)) button.isTouchable = false;
	}
	
	public void EnableAll() {
		foreach (BTButton button in this.GetComponentsInChildren<BTButton>(true)) button.isTouchable = true;
	}
	
	public void OptionTapped() {
		FindObjectOfType<OptionsMenu>().Refresh();
	}

	/// <summary>
	/// Listeners are notified before the terrain scene starts loading.
	/// The player's deployment ends: a picked card is put back, the hand and the speech go, the
	/// buttons wait for the next turn.
	/// </summary>
	public void FightTapped() {

		this.DisableAll();
		BattleMgr.S.deploymentMgr.CancelDeployment();
		BattleMgr.S.cardHand.DiscardAll();
		The.S.speechMgr.HideAllSpeech();

		if (FightButtonTappedEvent != null)
			FightButtonTappedEvent();
		
		this.TurnStartedEventHandler();
	}

	/// <summary>
	/// Leaves the sky board camera, starts the music and loads the battle terrain.
	/// </summary>
	public void TurnStartedEventHandler() {

		View.SwitchFrom(SceneCamera.SkyBoard);
		SoundMgr.S.RestartLoopedTheme(SoundMgr.SoundName.ThemeBattle);
		LevelManager.instance.LoadTerrainScene(SplashType.Battle);
	}
}
