using UnityEngine;

/// <summary>
/// Makes a new object from a prefab and hands back its component.
/// </summary>
public static class ComponentMethods {
	public static T Spawn<T>(string prefabPath) where T : Component {
		GameObject go = Object.Instantiate(ResourceCache.ResourceWith(prefabPath)) as GameObject;
		return go.GetComponent<T>();
	}
}
