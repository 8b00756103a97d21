using UnityEngine;
using Holoville.HOTween;

public class LaneRunner : MonoBehaviour {
    /// <summary>
    /// Run ends at this X position after animLength seconds.
    /// </summary>
    public int endX;
    public float animLength;
    public GameObject spriteGO;
    private bool _isAnimating;

    /// <summary>
    /// The sprite shows only while it runs.
    /// </summary>
    public bool isAnimating {
        get { return _isAnimating; }
        set {
            _isAnimating = value;
            spriteGO.SetActive(value);
        }
    }

    public void Awake() {
        isAnimating = false;
    }

    /// <summary>
    /// The sprite runs from the runner's place to endX.
    /// </summary>
    public void StartRun() {
        isAnimating = true;
        spriteGO.transform.localPosition = Vector3.zero;
        HOTween.To(spriteGO.transform, animLength, new TweenParms().Prop("localPosition", new Vector3(endX, 0, 0)).OnComplete(() => { isAnimating = false; }));
    }
}
