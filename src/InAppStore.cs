using UnityEngine;

/// <summary>
/// Placeholder component with only an empty constructor.
/// </summary>
public class InAppStore : MonoBehaviour {
    public InAppStore() {
    }
}
