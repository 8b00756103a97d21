using UnityEngine;

/// <summary>
/// Placeholder component with no members.
/// </summary>
public class InAppStore : MonoBehaviour {
}
