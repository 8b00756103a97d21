// Stand-in for the 2D sprite toolkit (tk2d): sprites that hold their collection, sprite name and
// colour, text meshes that hold their text, animators whose Play/Stop change the current clip,
// UI items that can be clicked, and the sprite scrambler pieces.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A sprite sheet, held by the sprites that switch to it.</summary>
public class tk2dSpriteCollectionData : MonoBehaviour {
}

public class tk2dBaseSprite : MonoBehaviour {
	public tk2dSpriteCollectionData Collection;
	public string spriteName = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public void SetSprite(string name) { spriteName = name; }

	public void SwitchCollectionAndSprite(tk2dSpriteCollectionData collection, string name) {
		Collection = collection;
		spriteName = name;
	}
}

public class tk2dSprite : tk2dBaseSprite {}

public class tk2dSlicedSprite : tk2dBaseSprite {}

/// <summary>The older animated sprite: a sprite whose animator sits on the same object.</summary>
public class tk2dAnimatedSprite : tk2dSprite {
	public tk2dSpriteAnimator spriteAnimator {
		get { return GetComponent<tk2dSpriteAnimator>() ?? gameObject.AddComponent<tk2dSpriteAnimator>(); }
	}
}

public class tk2dTextMesh : MonoBehaviour {
	string _text = "";

	public string text { get { return _text; } set { _text = value ?? ""; } }
}

public class tk2dSpriteAnimationClip {
	public string name;
	public tk2dSpriteAnimationClip(string name) { this.name = name; }
}

/// <summary>Plays named clips; there is no clip library, so every name is a clip.</summary>
public class tk2dSpriteAnimator : MonoBehaviour {
	public tk2dSpriteAnimationClip DefaultClip;
	tk2dSpriteAnimationClip _current;

	public tk2dSpriteAnimationClip CurrentClip { get { return _current; } }

	public tk2dSpriteAnimationClip GetClipByName(string name) { return new tk2dSpriteAnimationClip(name); }

	/// <summary>Plays the current clip again, or the default clip when there is none.</summary>
	public void Play() { Play(_current ?? DefaultClip); }
	public void Play(string name) { Play(GetClipByName(name)); }
	public void Play(tk2dSpriteAnimationClip clip) {
		_current = clip;
	}

	public void Stop() {
		_current = null;
	}
}

public class tk2dUIItem : MonoBehaviour {
	public event Action OnDown;
	public event Action OnClick;

	internal override void PrepareClone() {
		base.PrepareClone();
		OnDown = null; OnClick = null;
	}

	/// <summary>Hook for the start program and tests: a press and release on the item, as a tap.</summary>
	public bool SimulateClick() {
		if(this == null || !enabled || !gameObject.activeInHierarchy) return false;
		if(OnDown != null) OnDown();
		if(OnClick != null) OnClick();
		return true;
	}
}

/// <summary>Scrambles a numeral sprite; turnedOn is the numeral it shows.</summary>
public class tk2dSpriteScrambler : MonoBehaviour {
	public int turnedOn;
}

public class tk2dSpriteScramblerManager {
	static tk2dSpriteScramblerManager _instance;
	public static tk2dSpriteScramblerManager Instance { get { return _instance ?? (_instance = new tk2dSpriteScramblerManager()); } }

	public readonly List<tk2dUIItem> managedItems = new List<tk2dUIItem>();

	public void UpdateManagedItems(tk2dUIItem item) {
		managedItems.RemoveAll(i => i == null);
		if(item != null && !managedItems.Contains(item)) managedItems.Add(item);
	}
}
