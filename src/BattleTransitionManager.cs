/*
 * Plays the hub's transition into battle. Setting deckNameToLoad starts a coroutine that slams the
 * doors, shows the versus panel for the opposing commander, reveals the starfield and slides the
 * land in, then loads the battle scene. Update drives the land slide by advancing a lerp fraction
 * each frame while _animateLand is set. Reset puts the land, starfield and panel back to their
 * hidden start state; it runs from Awake and again one frame after the scene load is requested.
 */
using UnityEngine;
using System.Collections;

public class BattleTransitionManager : MonoBehaviour {
    private float _minDoorCloseTime;
    private float _doorClosedAt;
    private VersusPanel _versusPanel;
    private GameObject _landGO;
    private GameObject _starfieldGO;
    private float _landAnimDuration;
    private bool _animateLand;
    private float _landStartY;
    private float _landDestinationY;
    private float _lerpTime;
    private string _deckNameToLoad;

    /// <summary>
    /// Assigning this property is what starts the transition. The battle reads the name back
    /// through the getter once its scene has loaded.
    /// </summary>
    public string deckNameToLoad {
        get { return _deckNameToLoad; }
        set {
            _deckNameToLoad = value;
            StartCoroutine(TransitionToBattle());
        }
    }

    /// <summary>
    /// The versus panel, land and starfield are the hub's own children, so they outlast the menu.
    /// </summary>
    public void Awake() {
        _minDoorCloseTime = 1.0f;
        _landAnimDuration = 0.5f;
        _versusPanel = gameObject.FindChild("VersusPanel").GetComponent<VersusPanel>();
        _landGO = gameObject.FindChild("Land");
        _starfieldGO = gameObject.FindChild("Starfield");
        // The land's placed height is taken as its start before Reset runs, and Reset moves it
        // back there each time.
        _landStartY = _landGO.transform.localPosition.y;
        Reset();
    }
    /// <summary>
    /// Slides the land from its start to its destination over _landAnimDuration.
    /// </summary>
    public void Update() {
        if(!_animateLand) return;
        // The fraction grows by frame time over the duration. With 0.5 s, a 0.02 s frame adds
        // 0.04, so the slide ends after about 25 frames; Mathf.Lerp clamps anything past 1.
        _lerpTime += Time.deltaTime / _landAnimDuration;
        _landGO.transform.localPosition = new Vector3(0, Mathf.Lerp(_landStartY, _landDestinationY, _lerpTime), 0);
        // Reaching 1 ends the slide, which also releases the wait loop in TransitionToBattle.
        _animateLand = _lerpTime < 1;
    }
    public void Reset() {
        _animateLand = false;
        _lerpTime = 0;
        _landGO.transform.localPosition = new Vector3(0, _landStartY, 0);
        _landGO.SetActive(false);
        _starfieldGO.SetActive(false);
        _versusPanel.Hide();
    }
    /// <summary>
    /// Closes the doors, shows the versus panel and lands, then loads the battle, which reads
    /// deckNameToLoad.
    /// </summary>
    private IEnumerator TransitionToBattle() {
        LogMgr.S.Debugg("BattleTransitionManager - TransitionToBattle: " + _deckNameToLoad);
        CacheChartBoost();
        TransitionController.front.transform.localPosition = Vector3.zero;
        SoundMgr.S.PlayOneShot(SoundMgr.SoundName.DoorSlam);
        _doorClosedAt = Time.time;
        _versusPanel.Show(GameMgr.S.opposingCommander);
        _starfieldGO.SetActive(true);
        _landGO.SetActive(true);
        _animateLand = true;
        while(_animateLand || Time.time - _doorClosedAt < _minDoorCloseTime) yield return null;
        Application.LoadLevel(SceneSwitcher.battleSceneName);
        // One frame after the load is requested, the hub's pieces are hidden again.
        yield return null;
        Reset();
    }
    private void CacheChartBoost() {
        BannerViewManager.S.CacheInterstitial("Battle");
    }
}
