using UnityEngine;
using Prime31;

public class FacebookMgr : MonoBehaviour {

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
