/// <summary>
/// Card owners. Value is the player's own card set, the first set of the card sheet; the other
/// members follow the commanders, so an opposing commander casts to its owner.
/// </summary>
public class Owner {
	public enum Options { Fancybot, CplKrak, Cytosinor, SgtBlok, Cosblast, Uracillon, HateBit, Value = 1 }
}
