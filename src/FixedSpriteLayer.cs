using UnityEngine;

/// <summary>
/// Keeps a sprite at a fixed depth derived from its layer and sub-layer.
/// </summary>
public class FixedSpriteLayer : MonoBehaviour {
    public SpriteLayer layer;
    private int _subLayer;

    public int subLayer {
        set {
            _subLayer = value;
            UpdateZ();
        }
    }

    /// <summary>
    /// Recomputes Z from layer and sub-layer.
    /// </summary>
    public void UpdateZ() {
        // Ten sub-layers a layer; a higher one sits nearer the camera (lower Z).
        Vector3 p = transform.localPosition;
        p.z = -((int)layer * 10 + _subLayer);
        transform.localPosition = p;
    }
}
