/// <summary>
/// Which battle camera is in use.
/// </summary>
public static class View {
	public static SceneCamera current = SceneCamera.SkyBoard;

	/// <summary>
	/// Leaves the given camera for the other one.
	/// </summary>
	public static void SwitchFrom(SceneCamera sceneCamera) {
		current = sceneCamera == SceneCamera.SkyBoard ? SceneCamera.Field : SceneCamera.SkyBoard;
	}
}
