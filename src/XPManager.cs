using UnityEngine;

/// <summary>
/// Handles the grand and unified XP progression system
/// </summary>
public class XPManager : MonoBehaviour
{
	private static XPManager _thisInstance;
	public static XPManager S { get { return _thisInstance; } }

	public void Awake()
	{
		_thisInstance = this;
	}

	/// <summary>
	/// Null until a level is set through levelInfo.
	/// </summary>
	private XPLevel _levelInfo = null;
	private int _xpAdded;
	private bool _isLevelUp;
	
	public XPLevel levelInfo
	{
		get { return _levelInfo; }
		set { _levelInfo = value; }
	}

	/// <summary>
	/// The XP of the last AddXP and whether it reached a new level, for the debrief.
	/// </summary>
	public int xpAdded { get { return _xpAdded; } }
	public bool isLevelUp { get { return _isLevelUp; } }

	public void Start()
	{
		RefreshLevelInfo();
	}
	
	/// <summary>
	/// For adding XP and initiating the animations associated with it.
	/// </summary>
	/// <param name="xpToAdd">The amount of XP to add</param>
	public void AddXP(int xpToAdd)
	{
		LogMgr.S.Debugg("XPManager - AddXP: " + xpToAdd);
		int level = _levelInfo.level;
		_xpAdded = xpToAdd;
		PersistenceMgr.S.xp += xpToAdd;
		RefreshLevelInfo();
		_isLevelUp = _levelInfo.level > level;
	}

	public void SaveState(ES2Writer writer)
	{
		writer.Write(PersistenceMgr.S.xp, "xpMgr.xp");
	}

	public void RestoreState(ES2Reader reader)
	{
		PersistenceMgr.S.xp = reader.Read<int>("xpMgr.xp");
		RefreshLevelInfo();
	}

	#region XP Animation Change Stuff
	/// <summary>
	/// The level is the last of the level table whose XP the player has reached.
	/// </summary>
	public void RefreshLevelInfo()
	{
		levelInfo = CsvMgr.S.xpLevels.FindLast(level => level.xp <= PersistenceMgr.S.xp);
	}
	#endregion
}
