using UnityEngine;

/// <summary>
/// Handles the graphic for the numeral flip selection.
/// </summary>
public class NumeralCardListItem : MonoBehaviour
{
	/// <summary>
	/// List of the graphics used for the flipper when deciding upon Numeral
	/// </summary>
	public PackedSprite emptyCard2;
	/// <summary>
	/// There is one sprite for each quantity from 2 to 8, so 0, 1 and anything above 8 have no
	/// sprite of their own.
	/// </summary>
	public PackedSprite emptyCard3;
	public PackedSprite emptyCard4;
	public PackedSprite emptyCard5;
	public PackedSprite emptyCard6;
	public PackedSprite emptyCard7;
	public PackedSprite emptyCard8;

	private int _qty;

	/// <summary>
	/// Write-only. The quantity can also be given through HowMany.
	/// </summary>
	public int qty {set{ HowMany(value); }}
	
	public void HowMany(int howMany)
	{
		_qty = howMany;
		PackedSprite[] stack = { emptyCard2, emptyCard3, emptyCard4, emptyCard5, emptyCard6, emptyCard7, emptyCard8 };
		for (int i = 0; i < stack.Length; i++) stack[i].Hide(howMany < i + 2);
	}
}
