using UnityEngine;

/// <summary>
/// A background picture that can switch to another sprite of a sheet.
/// </summary>
public class BGSprite : MonoBehaviour {
	public void ChangeSprite(string sheetName, string spriteName) {
		GetComponent<PackedSprite>().SetSprite(spriteName);
	}
}
