using UnityEngine;

/// <summary>
/// Handles the grand and unified XP progression system
/// </summary>
public class XPManager : MonoBehaviour
{
	/// <summary>
	/// Null until a level is set through levelInfo.
	/// </summary>
	private XPLevel _levelInfo = null;
	
	public XPLevel levelInfo
	{
		set { }
	}
	
	/// <summary>
	/// For adding XP and initiating the animations associated with it.
	/// </summary>
	/// <param name="xpToAdd">The amount of XP to add</param>
	public void AddXP(int xpToAdd)
	{
	}

	#region XP Animation Change Stuff
	public void RefreshLevelInfo()
	{
	}
	#endregion
}
