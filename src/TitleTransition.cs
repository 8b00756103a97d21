using UnityEngine;
using System.Collections;


public partial class TitleTransition : MonoBehaviour
{
	public BTButton[] numbersButtons;
	public GameObject calculordsLeftGO, calculordsRightGO, subtitleGO, marineGO, alienGO, tapGO;
	public PackedSprite storySprite;

	private int xDiff = ( Screen.width > 1024 ) ? 350 : 250;
	/// <summary>
	/// Height of the logo once the story is over.
	/// </summary>
	private float storyLogoY = 120f;
	private float _numbersAlphaValue = 0.46f;
	private float _numbersAlphaPulsateBright = 0.46f;
	private float _numbersAlphaPulsateDim = 0.26f;


	#region Monobehaviour
	public void Awake()
	{
		#if DEBUG
		if( Application.isPlaying && !Globals.skipLoadSceneMethods )
			StartCoroutine( "skipIntro" );
		#endif

		if( Config.IsIPad() && Tablet.orientation == Orientation.landscape )
		{
			var storyBG = GameObject.Find( "BG" ).GetComponent<BGSprite>();
			storyBG.ChangeSprite( "story_sheet", "story_sheet_bg_landscape_0001" );
		}

		if( FacebookMgr.S.isLoggingIn )
			iTween.ScaleTo( tapGO, iTween.Hash( "amount", new Vector3( 1f, 1f, 1f ), "loopType", iTween.LoopType.pingPong, "time", 0.6f, "easeType", iTween.EaseType.easeInOutSine ) );
	}
	#endregion


	#region Public methods

	public void Hide()
	{
		Destroy( gameObject );
	}


	public void SkipStory()
	{
		if( storySprite != null )
		{
			storySprite.Hide();
			storySprite = null;
		}

		GameObject.Find( "Logo" ).transform.localPosition = new Vector3( 4f - Globals.centerOffset, storyLogoY, -5f );

		Destroy( calculordsLeftGO );
		Destroy( calculordsRightGO );
		Destroy( subtitleGO );
		Destroy( marineGO );
		Destroy( alienGO );

		StartCoroutine( "showTapText" );
	}
	#endregion


	#region Events

	public void TitleScreenTapped()
	{
		SoundMgr.S.PlayOneShot(SoundMgr.SoundName.Button);

		numbersButtons[9].isTouchable = false;

		Destroy( tapGO );
		if( storySprite != null )
		{
			Destroy ( this.GetComponent( "HudHoverGlow" ) );
			storySprite.Hide();
			storySprite = null;

			GameObject.Find( "Logo" ).transform.localPosition = new Vector3( 4f - Globals.centerOffset, storyLogoY, -5f );

			Destroy( calculordsLeftGO );
			Destroy( calculordsRightGO );
			Destroy( subtitleGO );
			Destroy( marineGO );
			Destroy( alienGO );
		}
		iTween.Stop( GameObject.Find( "Numbers" ) );

		// if logging in to FB, everything should already be loaded
		if( !FacebookMgr.S.isLoggingIn )
			PopupManager.loadNumberSelectMenu();
		else
			TouchableSpriteAnimation.Touchable = false;

		// do the transition
		TouchableSprite.SetTouchAndSpriteText( true, gameObject );
		transform.parent.gameObject.GetComponent<Store>().Hide();

		if( Globals.isClosing )
		{
			iTween.MoveAdd( gameObject, iTween.Hash( "amount", new Vector3( 0, 0, 14 ), "time", 0.5f, "delay", .25f, "easeType", Easing.Cubic.Out, "oncomplete", "EnableAllTouch", "oncompletetarget", BGManager.Instance.InGameObject ) );
			Camera.main.gameObject.FindInChildren( "CardScroller" ).animation.CrossFade( "number_select_entrance_with_garrison" );
			Globals.isClosing = false;
		}
		else
		{
			iTween.MoveAdd( gameObject, iTween.Hash( "amount", new Vector3( 0, 0, -50f ), "time", 0.7f, "easeType", Easing.Circular.In ) );
		}

		// this is just an artifact of testing the defensor/ovak un-pausing of music
		var muted = Globals.isMuted;
		Globals.isMuted = true;
		SoundMgr.S.RestartLoopedTheme(SoundMgr.SoundName.ThemeMain);
		Globals.isMuted = muted;

		#if DEBUG
		Globals.skipLoadSceneMethods = false;
		#endif

		if( BGManager.Instance.InGameObject.activeSelf )
			BGManager.Instance.InGameObject.animation.CrossFade( "number_select_entrance_with_garrison" );
	}


	/// <summary>
	/// Shows the "tap" prompt once the story has been skipped.
	/// </summary>
	IEnumerator showTapText()
	{
		yield return new WaitForSeconds( 0.5f );
		if( tapGO != null )
			tapGO.SetActive( true );
	}


	#if DEBUG
	// debug skip intro
	IEnumerator skipIntro()
	{
		yield return new WaitForSeconds( 1 );
		TitleScreenTapped();

		yield return null;
	}
	#endif
	#endregion

}
