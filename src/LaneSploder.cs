/*
 * Shows lane explosions. StartSplode makes a sprite for one lane or for all lanes, grows it to
 * double size over half a second with HOTween, and destroys it when the tween completes.
 * isAnimating stays true while any sprite in animatingBombs is still growing.
 */
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;

public class LaneSploder : MonoBehaviour {
    private List<GameObject> animatingBombs;

    public enum Style {
        Generic,
        Bomb
    }

    private Style _style;

    private bool _isAnimating;

    public Style style {
        set {
            _style = value;
        }
    }

    public bool isAnimating {
        get { return _isAnimating; }
        set {
            _isAnimating = value;
        }
    }

    public void Awake() {
        animatingBombs = new List<GameObject>();
    }

    /// <summary>
    /// LaneID.None is the default when no single lane is targeted.
    /// One bomb grows over each lane hit and is gone when it has burst.
    /// </summary>
    public void StartSplode(LaneID laneID = LaneID.None) {
        for (int i = 0; i < (int)LaneID.Length; i++) {
            // With None, every lane gets a bomb; otherwise only the matching lane does.
            if (laneID != LaneID.None && (LaneID)i != laneID) continue;
            GameObject bombGO = new GameObject("Splode " + (LaneID)i);
            bombGO.transform.parent = transform;
            // Lane i sits at x = 200·i − 200, so lane 0 is at −200 and lane 1 at 0.
            bombGO.transform.localPosition = new Vector3(200 * i - 200, 0, 0);
            bombGO.AddComponent<PackedSprite>().SetSprite(_style == Style.Bomb ? "splode_bomb" : "splode");
            animatingBombs.Add(bombGO);
            isAnimating = true;
            // bombGO is declared inside the loop, so each completion callback removes and destroys
            // only its own bomb.
            HOTween.To(bombGO.transform, 0.5f, new TweenParms().Prop("localScale", new Vector3(2, 2, 1)).OnComplete(() => {
                animatingBombs.Remove(bombGO);
                Destroy(bombGO);
                // Cleared only when the last bomb finishes, so overlapping explosions keep it set.
                isAnimating = animatingBombs.Count > 0;
            }));
        }
    }
}
