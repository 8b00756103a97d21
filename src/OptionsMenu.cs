using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The primary class for all options related popups and flow in the app.
/// </summary>
public class OptionsMenu : MonoBehaviour
{
	public UISlider MusicVolumeSlider;
	public UISlider SoundFXVolumeSlider;

	public UITextField XPTextField;

	public PackedSprite TurboFlame;

	public BTButton DevBackgroundButton;

	public GameObject PopupOverlayGO;
	public GameObject FillLibraryDialogGO;
	public GameObject NukeLibraryDialogGO;
	public GameObject quitMenuGO;
	public GameObject restartMenuGO;
	public GameObject rateMenuGO;

	/// <summary>
	/// There are two button sets, one for inside a battle and one for everywhere else.
	/// </summary>
	public GameObject ButtonWrapperBattle;
	public GameObject ButtonWrapperOther;

	/// <summary>
	/// Together these pace changes in the music volume while the slider is held, with the next time
	/// set against the increment.
	/// </summary>
	private float nextMusicVolumeSliderAdjustTime;
	private float musicVolumeSliderAdjustIncrement;

	public void Awake()
	{
		musicVolumeSliderAdjustIncrement = 0.1f;
		MusicVolumeSlider.AddInputDelegate(MusicVolumeSliderInputDelegate);
		SoundFXVolumeSlider.AddInputDelegate(SoundFXVolumeSliderInputDelegate);
	}

	public void Start()
	{
		// In a battle the options wait closed until the dashboard opens them.
		if(BattleMgr.S != null) Hide();
	}

	public void ResetDialogs()
	{
		foreach(GameObject dialog in new[] { PopupOverlayGO, FillLibraryDialogGO, NukeLibraryDialogGO, quitMenuGO, restartMenuGO, rateMenuGO }) dialog.SetActive(false);
	}

	public void SaveChanges()
	{
		LogMgr.S.Debugg("OptionsMenu - SaveChanges");
		// A debug tool: the XP typed in the field.
		int xp;
		if(Config.debugModeUnlocked && int.TryParse(XPTextField.Text, out xp)) PersistenceMgr.S.xp = xp;
		PersistenceMgr.S.SavePrefs();
	}

	public void Refresh()
	{
		LogMgr.S.Debugg("OptionsMenu - Refresh");
		foreach(Transform child in transform) child.gameObject.SetActive(true);
		ResetDialogs();
		ButtonWrapperBattle.SetActive(BattleMgr.S != null);
		ButtonWrapperOther.SetActive(BattleMgr.S == null);
		MusicVolumeSlider.Value = SoundMgr.S.musicVolume;
		SoundFXVolumeSlider.Value = SoundMgr.S.soundFXVolume;
		TurboFlame.Hide(!PersistenceMgr.S.isTurboMode || !Config.debugModeUnlocked);
		XPTextField.Text = PersistenceMgr.S.xp.ToString();
		XPTextField.Hide(!Config.debugModeUnlocked);
		DevBackgroundButton.Hide(!Config.debugModeUnlocked);
	}

	// Over the popup overlay.
	private void ShowDialog(GameObject dialog)
	{
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
		ResetDialogs();
		PopupOverlayGO.SetActive(true);
		dialog.SetActive(true);
	}

	public void Hide()
	{
		foreach(Transform child in transform) child.gameObject.SetActive(false);
		// Out of a battle: back to the main menu.
		if(BattleMgr.S == null) TransitionManager.S.StartCoroutine(TransitionManager.S.AnimateToMainMenu());
	}

	public void OverlayTapped()
	{
		ResetDialogs();
	}
	
	/// <summary>
	/// Takes POINTER_INFO by ref as the slider's input delegate, so it runs on the slider's pointer
	/// input.
	/// </summary>
	private void MusicVolumeSliderInputDelegate(ref POINTER_INFO ptr)
	{
		// Held, the volume follows once per increment; the release sets the last value.
		if(ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE && Time.time < nextMusicVolumeSliderAdjustTime) return;
		nextMusicVolumeSliderAdjustTime = Time.time + musicVolumeSliderAdjustIncrement;
		SoundMgr.S.SetMusicVolume(MusicVolumeSlider.Value);
	}

	private void SoundFXVolumeSliderInputDelegate(ref POINTER_INFO ptr)
	{
		// Set on release, with a sound to hear it by.
		if(ptr.evt != POINTER_INFO.INPUT_EVENT.RELEASE) return;
		SoundMgr.S.SetSoundFXVolume(SoundFXVolumeSlider.Value);
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
	}

	/// <summary>
	/// The options menu also carries debug tools: turbo mode, instant victory and filling or
	/// clearing the library. They act only while Config.debugModeUnlocked is on.
	/// </summary>
	public void TurboModeToggleTapped()
	{
		if(!Config.debugModeUnlocked) return;
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
		PersistenceMgr.S.isTurboMode = !PersistenceMgr.S.isTurboMode;
		TurboFlame.Hide(!PersistenceMgr.S.isTurboMode);
	}

	public void VictoryNowButtonTapped()
	{
		if(!Config.debugModeUnlocked) return;
		GameMgr.S.isPlayerVictory = true;
		GameMgr.S.EndCombat();
	}

	public void FillLibraryButtonTapped()
	{
		if(!Config.debugModeUnlocked) return;
		ShowDialog(FillLibraryDialogGO);
	}

	public void NukeLibraryButtonTapped()
	{
		if(!Config.debugModeUnlocked) return;
		ShowDialog(NukeLibraryDialogGO);
	}

	/// <summary>
	/// Fill and Nuke act only once their dialog is confirmed. The first tap just shows the dialog.
	/// </summary>
	public void FillLibraryOkTapped()
	{
		if(!Config.debugModeUnlocked) return;
		The.S.deckMgr.SaveLibrary(new List<string>(CsvMgr.S.cardLookup.Keys));
		ResetDialogs();
	}

	public void NukeLibraryOkTapped()
	{
		if(!Config.debugModeUnlocked) return;
		The.S.deckMgr.SaveLibrary(new List<string>());
		ResetDialogs();
	}

	public void PopupCancelTapped()
	{
		ResetDialogs();
	}

	public void ViewCreditsButtonTapped()
	{
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);
		Ending.S.PlayOnlyCredits();
	}

	public void RestartButtonTapped()
	{
		ShowDialog(restartMenuGO);
	}

	public void RestartConfirmTapped()
	{
		// The deck in play, the tutorial's or the one kept in the prefs, through the menu's battle
		// transition.
		The.S.battleTransitionMgr.deckNameToLoad = TutorialManager.ACTIVE ? "tutorial" : SaveLoad.LoadString(SaveKeys.playerprCurrentDeckName, "deck1");
	}

	public void QuitButtonTapped()
	{
		ShowDialog(quitMenuGO);
	}

	public void QuitConfirmTapped()
	{
		LogMgr.S.Debugg("OptionsMenu - QuitConfirmTapped");
		Application.LoadLevel("Title");
	}

	public void FeedbackButtonTapped()
	{
		Application.OpenURL("mailto:feedback@mathwar.example");
	}

	public void RateButtonTapped()
	{
		ShowDialog(rateMenuGO);
	}


	public void RateConfirmTapped()
	{
		ResetDialogs();
		Application.OpenURL("https://mathwar.example/rate");
	}

	public void DrawAgainTapped()
	{
		Calculator.S.PurgeAllNumerals();
		Calculator.S.Deal();
		Hide();
	}
}
