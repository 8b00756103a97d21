using UnityEngine;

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
	}

	public void Start()
	{
	}

	public void ResetDialogs()
	{
	}

	public void SaveChanges()
	{
	}

	public void Refresh()
	{
	}

	public void Hide()
	{
	}

	public void OverlayTapped()
	{
	}
	
	/// <summary>
	/// Takes POINTER_INFO by ref as the slider's input delegate, so it runs on the slider's pointer
	/// input.
	/// </summary>
	private void MusicVolumeSliderInputDelegate(ref POINTER_INFO ptr)
	{
	}

	private void SoundFXVolumeSliderInputDelegate(ref POINTER_INFO ptr)
	{
	}

	/// <summary>
	/// The options menu also carries debug tools: turbo mode, instant victory and filling or
	/// clearing the library.
	/// </summary>
	public void TurboModeToggleTapped()
	{
	}

	public void VictoryNowButtonTapped()
	{
	}

	public void FillLibraryButtonTapped()
	{
	}

	public void NukeLibraryButtonTapped()
	{
	}

	/// <summary>
	/// Fill and Nuke act only once their dialog is confirmed. The first tap just shows the dialog.
	/// </summary>
	public void FillLibraryOkTapped()
	{
	}

	public void NukeLibraryOkTapped()
	{
	}

	public void PopupCancelTapped()
	{
	}

	public void ViewCreditsButtonTapped()
	{
	}

	public void RestartButtonTapped()
	{
	}

	public void RestartConfirmTapped()
	{
	}

	public void QuitButtonTapped()
	{
	}

	public void QuitConfirmTapped()
	{
	}

	public void FeedbackButtonTapped()
	{
	}

	public void RateButtonTapped()
	{
	}


	public void RateConfirmTapped()
	{
	}

	public void DrawAgainTapped()
	{
	}
}
