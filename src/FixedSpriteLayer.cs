using UnityEngine;

/// <summary>
/// Keeps a sprite at a fixed depth derived from its layer and sub-layer.
/// </summary>
public class FixedSpriteLayer : MonoBehaviour {
    public SpriteLayer layer;
    private int _subLayer;

    public int subLayer {
        set {
        }
    }

    /// <summary>
    /// Recomputes Z from layer and sub-layer.
    /// </summary>
    public void UpdateZ() {
    }
}
