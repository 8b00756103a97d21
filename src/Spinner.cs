using UnityEngine;

/// <summary>
/// Handles animation control for long running requests.
/// </summary>
public class Spinner : MonoBehaviour
{
	/// <summary>
	/// Length of each animation frame, with elapsedTime counting toward the next frame.
	/// </summary>
	float keyframeLength;
	float elapsedTime;
	
	bool _isSpinning;
	public bool isSpinning	
	{
		set
		{
		}
	}
	
	public void Update()
	{
	}
	public void StartSpinning ()
	{
	}
	public void StopSpinning ()
	{
	}
}
