/// <summary>
/// The terrain a scene is shown on.
/// </summary>
public enum SplashType { Menu, Battle }
