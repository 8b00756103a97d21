using UnityEngine;

/// <summary>
/// Handles the grand and unified XP progression system
/// </summary>
public class XPManager : MonoBehaviour
{
	private static XPManager _thisInstance;
	public static XPManager S { get { return _thisInstance; } }

	public void Awake() {
		_thisInstance = this;
	}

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

	public void SaveState(ES2Writer writer)
	{
		writer.Write(PersistenceMgr.S.xp, "xpMgr.xp");
	}

	public void RestoreState(ES2Reader reader)
	{
		PersistenceMgr.S.xp = reader.Read<int>("xpMgr.xp");
	}

	#region XP Animation Change Stuff
	public void RefreshLevelInfo()
	{
	}
	#endregion
}
