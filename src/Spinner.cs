using UnityEngine;

/// <summary>
/// Handles animation control for long running requests.
/// </summary>
public class Spinner : MonoBehaviour
{
	/// <summary>
	/// Length of each animation frame, with elapsedTime counting toward the next frame.
	/// </summary>
	float keyframeLength = 0.1f;
	float elapsedTime;
	
	bool _isSpinning;
	public bool isSpinning	
	{
		set
		{
			_isSpinning = value;
			elapsedTime = 0;
		}
	}

	// shown while a request waits, it turns until hidden
	public void OnEnable()
	{
		StartSpinning();
	}
	
	public void Update()
	{
		if( !_isSpinning )
			return;
		elapsedTime += Time.deltaTime;
		for( ; elapsedTime >= keyframeLength; elapsedTime -= keyframeLength )
			transform.Rotate( 0, 0, -30 );
	}
	public void StartSpinning ()
	{
		isSpinning = true;
	}
	public void StopSpinning ()
	{
		isSpinning = false;
	}
}
