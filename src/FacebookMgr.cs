using UnityEngine;
using Prime31;

public class FacebookMgr : MonoBehaviour {
  private static FacebookMgr _thisInstance;
  public static FacebookMgr S { get { return _thisInstance; } }

  /// <summary>
  /// Set while a sign-in is under way; the title screen keeps its content loaded meanwhile.
  /// </summary>
  public bool isLoggingIn { get { return _isLoggingIn; } set { _isLoggingIn = value; } }

  private bool _isLoggingIn;

  public void Awake() {
    _thisInstance = this;
  }


  public void Start() {
    Debug.Log("FacebookMgr - Start");
    // Sends a friend invite on start and shows the result in a native message.
    FB.AppRequest(
      message: "Wanna play Numerus Coronare with me? It's a tower defense game with a math twist.",
      title: "Play Numerus Coronare!",
      callback: result => { FacebookBinding.showMessage(System.String.Format( "Friends Invited: {0}", result)); }
    );
  }
}
