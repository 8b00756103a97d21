/*
 * Places a tap prompt at the horizontal centre offset and the given height. It gives the touch
 * animation the "markline" clip and routes the tap to the given method on the given script; Hide
 * destroys the object.
 */
using UnityEngine;


public class TapToContinue : MonoBehaviour
{

	#region Public methods
	public void Show( MonoBehaviour scriptWithMethodToInvoke, string methodToInvoke, float y = 0 )
	{
		tk2dSpriteAnimator anim = gameObject.GetComponentInChildren<tk2dSpriteAnimator>();
		transform.localPosition = new Vector3( Globals.centerOffset, y, 12.5f );
		gameObject.GetComponent<TouchableSpriteAnimation>().clip = anim.GetClipByName( "markline" );
		gameObject.GetComponent<TouchableSpriteAnimation>().SetMessage( scriptWithMethodToInvoke, methodToInvoke );
	}


	public void Hide()
	{		
		Destroy( gameObject );
	}
	#endregion

}
