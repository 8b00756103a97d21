/// <summary>
/// The battle's cameras: the sky board over the field and the field itself.
/// </summary>
public enum SceneCamera { SkyBoard, Field }
