using UnityEngine;

/// <summary>
/// Engine calls that throw with the object's name instead of returning null.
/// </summary>
public static class Debugging {
	public static Object ThrowingInstantiate(Object original, Vector3 position, Quaternion rotation) {
		if(original == null) throw new System.ArgumentNullException("original", "Debugging - ThrowingInstantiate: no prefab");
		return Object.Instantiate(original, position, rotation);
	}

	public static T GetComponent<T>(GameObject go) where T : Component {
		T component = go.GetComponent<T>();
		if(component == null) throw new System.NullReferenceException("Debugging - GetComponent: " + go.name + " has no " + typeof(T).Name);
		return component;
	}
}
