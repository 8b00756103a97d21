using UnityEngine;

/// <summary>
/// The local player's network identity, kept on the hub object; The prints it when it destroys a
/// second copy of itself.
/// </summary>
public class NetMgr : MonoBehaviour {
	public class Player {
		public string character = "marine";
		public string piloting = "none";
	}

	public Player player = new Player();
}
