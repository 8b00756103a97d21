using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Bootstrap : MonoBehaviour {

	/// <summary>
	/// The reload prompt shows while a battle or a victory is saved: CONTINUE for the battle,
	/// VICTORY for the victory.
	/// </summary>
	public void Start()
	{
		_reloadGO = gameObject.FindChild( "Reload" );
		_reloadGO.SetActive( ES2.Exists( "Game" ) || ES2.Exists( "Victory" ) );
		_reloadGO.FindChild( "Continue" ).SetActive( ES2.Exists( "Game" ) );
		_reloadGO.FindChild( "Victory" ).SetActive( ES2.Exists( "Victory" ) );
	}

	/// <summary>
	/// Starts the closing transition; the title scene loads only once it has finished.
	/// </summary>
	public void ReloadQuit()
	{
		// The saved battle is given up, so the title does not ask again.
		ES2.Delete( "Game" );
		ES2.Delete( "Victory" );
		StartCoroutine( ReloadQuitting() );
	}


    /// <summary>
    /// Resumes the interrupted session through SceneSwitcher and then hides the reload prompt.
    /// </summary>
    public void ReloadContinue()
    {
        Debug.Log("Re1");
		if( !ES2.Exists( "Game" ) ) return;
		
		SceneSwitcher.Proceed();
		
		_reloadGO.SetActive( false );
    }
	
	/// <summary>
	/// Used when the session was cut off after a victory. It goes through the combat scene's own
	/// continue path and then hides the prompt.
	/// </summary>
	public void ReloadContinueVictory()
	{
		if( !ES2.Exists( "Victory" ) ) return;
		BattleMgr.ContinueTapped();
		
		_reloadGO.SetActive( false );
	}


	IEnumerator ReloadQuitting()
	{
		GameObject backPanelGO = TransitionController.back;
		GameObject frontPanelGO = TransitionController.front;
		
		Vector3 originPosition = new Vector3( 0, 0.2f, 0 );
		Vector3 targetPosition = new Vector3( 0, 0, 0 );
		
		float journeyTime = 0.25f;
		float startTime = Time.time;
		
		while( frontPanelGO.transform.localPosition != targetPosition )
		{
			// The fraction reaches 1 after 0.25 s. Vector3.Slerp clamps values above 1 to the
			// target.
			float fracComplete = ( Time.time - startTime ) / journeyTime;
			
			frontPanelGO.transform.localPosition = Vector3.Slerp( originPosition, targetPosition, fracComplete );
			
			yield return null;
		}
		
		// Snaps to the exact target so the slide does not end slightly off after the last frame.
		frontPanelGO.transform.localPosition = targetPosition;
		
		Application.LoadLevel( SceneSwitcher.titleSceneName );
	}
	
	
	GameObject _reloadGO;
}
