/*
 * Holds troop counts by lane, zone and troop type in nested dictionaries that only SetAll fills;
 * the readers treat a missing lane, zone or type as zero, and a zone or type counts as occupied
 * only when its count is above zero.
 */
using System.Collections.Generic;

/// <summary>
/// How many troops of each type stand in each zone of each lane.
/// </summary>
public class Field {
	private Dictionary<LaneID, Dictionary<ZoneID, Dictionary<Troop.Type, int>>> _counts = new Dictionary<LaneID, Dictionary<ZoneID, Dictionary<Troop.Type, int>>>();

	public HashSet<ZoneID> GetZonesWith(LaneID laneID) {
		HashSet<ZoneID> zoneIDs = new HashSet<ZoneID>();
		if(!_counts.ContainsKey(laneID)) return zoneIDs;
		foreach(KeyValuePair<ZoneID, Dictionary<Troop.Type, int>> zone in _counts[laneID]) {
			if(GetTypesWith(laneID, zone.Key).Count > 0) zoneIDs.Add(zone.Key);
		}
		return zoneIDs;
	}

	public HashSet<Troop.Type> GetTypesWith(LaneID laneID, ZoneID zoneID) {
		HashSet<Troop.Type> types = new HashSet<Troop.Type>();
		if(!_counts.ContainsKey(laneID) || !_counts[laneID].ContainsKey(zoneID)) return types;
		foreach(KeyValuePair<Troop.Type, int> count in _counts[laneID][zoneID]) {
			if(count.Value > 0) types.Add(count.Key);
		}
		return types;
	}

	public int Get(Troop.Type type, LaneID laneID, ZoneID zoneID) {
		int count;
		if(!_counts.ContainsKey(laneID) || !_counts[laneID].ContainsKey(zoneID) || !_counts[laneID][zoneID].TryGetValue(type, out count)) return 0;
		return count;
	}

	public void SetAll(Dictionary<Troop.Type, int> values, LaneID laneID, ZoneID zoneID) {
		if(!_counts.ContainsKey(laneID)) _counts[laneID] = new Dictionary<ZoneID, Dictionary<Troop.Type, int>>();
		// Copies values, so later changes by the caller don't reach this field, and replaces the
		// zone's counts whole: a type not in values then reads as 0.
		_counts[laneID][zoneID] = new Dictionary<Troop.Type, int>(values);
	}
}
