// Stand-in for the social sign-in plug-in (Prime31 Facebook): nobody is signed in, so an invite
// answers "not signed in" through its callback; native messages go to the log.
using System;
using UnityEngine;

namespace Prime31 {

	public static class FB {
		/// <summary>Answers at once through the callback: not signed in, nobody invited.</summary>
		public static void AppRequest(string message, string title = "", string[] to = null, string data = "", Action<string> callback = null) {
			Debug.Log("FB - AppRequest: " + title + " - " + message);
			if(callback != null) callback("not signed in");
		}
	}

	public static class FacebookBinding {
		public static void showMessage(string message) {
			Debug.Log("FacebookBinding - showMessage: " + message);
		}
	}
}
