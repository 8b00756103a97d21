/// <summary>
/// The seven enemy commanders, in the order of the commander choice and the level sheet's columns.
/// </summary>
public enum EnemyCommander { Fancybot, CplKrak, Cytosinor, SgtBlok, Cosblast, Uracillon, HateBit }
