using UnityEngine;

/// <summary>
/// One zone of a lane on the battlefield: its place, its effects and the troop sprite shown in it.
/// </summary>
public class Zone : MonoBehaviour {
	public LaneID laneID;
	public ZoneID zoneID;
	public Team homeAffinity;
	public GameObject troopSpriteGO;
	public GameObject fxGO;

	public static void DeactivateFX(Zone zone) {
		if(zone.fxGO != null) zone.fxGO.SetActive(false);
	}
}
