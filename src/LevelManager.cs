/// <summary>
/// Keeps the terrain that the current scene is shown on.
/// </summary>
public class LevelManager {
	private static LevelManager _instance = new LevelManager();
	public static LevelManager instance { get { return _instance; } }

	public SplashType terrain = SplashType.Menu;

	public void LoadTerrainScene(SplashType splashType) {
		if(terrain != splashType) LogMgr.S.Debugg("LevelManager - LoadTerrainScene: " + splashType);
		terrain = splashType;
	}
}
