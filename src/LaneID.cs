/// <summary>
/// The battlefield's lanes; Length counts the real lanes and None targets no single lane.
/// Flank and Front are the card sheet's names for the Hallway and the Tube.
/// </summary>
public enum LaneID { Hallway, Tube, Length, None, Flank = Hallway, Front = Tube }
