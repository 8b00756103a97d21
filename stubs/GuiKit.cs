// Stand-in for the 2D GUI kit (packed sprites, sprite texts, buttons, toggles, sliders, text fields,
// scroll lists): components that hold their texts, sprite and animation names, shown/hidden flag,
// list items and slider value, and pass pointer events to their input delegates.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A pointer event as the kit hands it to input delegates.</summary>
public struct POINTER_INFO {
	public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }
	public INPUT_EVENT evt;
	public IUIObject targetObj;
}

public interface IUIObject {
	GameObject gameObject { get; }
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);
public delegate void EZValueChangedDelegate(IUIObject obj);

/// <summary>What every kit component shares: shown/hidden, colour, input and value-changed delegates.</summary>
public class SpriteRoot : MonoBehaviour, IUIObject {
	public Color color = Color.white;
	bool _hidden;
	EZInputDelegate _inputDelegate;
	EZValueChangedDelegate _changeDelegate;

	internal override void PrepareClone() {
		base.PrepareClone();
		_inputDelegate = null;
		_changeDelegate = null;
	}

	public virtual void Hide(bool tf = true) { _hidden = tf; }
	/// <summary>Shows the sprite; the flag does not matter (scripts call Hide(false) then Show(false) to refresh).</summary>
	public void Show(bool refresh = true) { Hide(false); }
	public bool IsHidden() { return _hidden; }
	public void SetColor(Color c) { color = c; }

	public void AddInputDelegate(EZInputDelegate del) { _inputDelegate += del; }
	public void AddValueChangedDelegate(EZValueChangedDelegate del) { _changeDelegate += del; }

	/// <summary>
	/// Hook for the start program and tests: one pointer event to this object's input delegates, as
	/// the kit sends a touch. Nothing happens (false) if the object is inactive, disabled or hidden.
	/// </summary>
	public bool SendPointer(POINTER_INFO.INPUT_EVENT evt) {
		if(this == null || !enabled || !gameObject.activeInHierarchy || _hidden || !Touchable()) return false;
		POINTER_INFO ptr = new POINTER_INFO { evt = evt, targetObj = this };
		CallInputDelegate(ref ptr);
		OnPointer(ptr.evt);
		return true;
	}

	protected void CallInputDelegate(ref POINTER_INFO ptr) {
		if(_inputDelegate != null) _inputDelegate(ref ptr);
	}

	protected virtual bool Touchable() { return true; }
	protected virtual void OnPointer(POINTER_INFO.INPUT_EVENT evt) {}

	protected void ValueChanged() {
		if(_changeDelegate != null) _changeDelegate(this);
	}
}

/// <summary>The animation a packed sprite is playing.</summary>
public class UVAnimation {
	public string name;
	public UVAnimation(string name) { this.name = name; }
}

public class PackedSprite : SpriteRoot {
	public string spriteName = "";
	string _animName = "";
	bool _playing;
	public float currAnimationTimer;

	public void SetSprite(string name) { spriteName = name; }
	public string GetSpriteName() { return spriteName; }

	public UVAnimation CurrAnimation { get { return new UVAnimation(_animName); } }

	public void PlayAnim(string name) {
		_animName = name;
		_playing = true;
		currAnimationTimer = 0;
	}
	public void Play(string name) { PlayAnim(name); }
	/// <summary>Shows the named frame and stops there.</summary>
	public void GotoAndStop(string name) {
		_animName = name;
		spriteName = name;
		_playing = false;
	}

	public void Update() {
		if(_playing) currAnimationTimer += Time.deltaTime;
	}
}

public class SpriteText : SpriteRoot {
	string _text = "";
	public float characterSize = 1;
	public float lineSpacing = 1;
	public float MaxWidth;

	public string Text { get { return _text; } set { _text = value ?? ""; } }
	public void SetText(string value) { Text = value; }
	public Color Color { get { return color; } set { color = value; } }

	/// <summary>Width and height the text takes: longest line times character size, lines times spacing.</summary>
	public Vector3 scale {
		get {
			string[] lines = _text.Split('\n');
			int longest = 0;
			foreach(string line in lines) longest = Math.Max(longest, line.Length);
			return new Vector3(longest * characterSize, lines.Length * characterSize * lineSpacing, 1);
		}
	}

	/// <summary>Shrinks the characters so the text fits MaxWidth (when one is set).</summary>
	public void ScaleFontAndText() {
		float width = scale.x;
		if(MaxWidth > 0 && width > MaxWidth) characterSize *= MaxWidth / width;
	}
}

/// <summary>Controls that carry a text of their own.</summary>
public class ControlBase : SpriteRoot {
	string _text = "";
	public string Text { get { return _text; } set { _text = value ?? ""; } }
}

public class BTButton : ControlBase {
	/// <summary>An untouchable button ignores the pointer.</summary>
	public bool isTouchable = true;

	protected override bool Touchable() { return isTouchable; }

	protected override void OnPointer(POINTER_INFO.INPUT_EVENT evt) {
		if(evt == POINTER_INFO.INPUT_EVENT.TAP) ValueChanged();
	}
}

public class UIStateToggleBtn : ControlBase {
	public string[] stateNames = { "On", "Off" };
	int _state;

	public void ToggleState() { _state = (_state + 1) % stateNames.Length; }

	/// <summary>A tap moves the toggle to its next state and tells the value-changed delegates.</summary>
	protected override void OnPointer(POINTER_INFO.INPUT_EVENT evt) {
		if(evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		ToggleState();
		ValueChanged();
	}
}

public class UISlider : ControlBase {
	float _value;

	/// <summary>Set by script: no delegate is told, as in the kit.</summary>
	public float Value { get { return _value; } set { _value = Mathf.Clamp01(value); } }

	/// <summary>
	/// Hook for the start program and tests: the player drags the knob to this value. The input
	/// delegates get PRESS, DRAG and RELEASE, and the value-changed delegates are told after the drag.
	/// </summary>
	public bool SlideTo(float value) {
		if(!SendPointer(POINTER_INFO.INPUT_EVENT.PRESS)) return false;
		Value = value;
		SendPointer(POINTER_INFO.INPUT_EVENT.DRAG);
		ValueChanged();
		SendPointer(POINTER_INFO.INPUT_EVENT.RELEASE);
		return true;
	}
}

public class UITextField : ControlBase {}

/// <summary>One row of a scroll list; its pointer events go on to the list, and a tap is a click on it.</summary>
public class UIListItemContainer : ControlBase {
	internal UIScrollList list;

	protected override void OnPointer(POINTER_INFO.INPUT_EVENT evt) {
		if(list != null) list.ItemPointer(this, evt);
	}
}

public class UIScrollList : ControlBase {
	/// <summary>Items are laid out left to right this far apart (local x).</summary>
	public float itemSpacing = 100;
	List<UIListItemContainer> _items = new List<UIListItemContainer>();
	public float ScrollPosition;

	internal override void PrepareClone() {
		base.PrepareClone();
		_items = new List<UIListItemContainer>();
	}

	public int Count { get { return _items.Count; } }
	public UIListItemContainer GetItem(int index) { return _items[index]; }

	/// <summary>Makes a copy of the prefab and adds it at the end.</summary>
	public UIListItemContainer CreateItem(GameObject prefab) {
		GameObject go = (GameObject)Instantiate(prefab);
		go.SetActive(true);
		return AddItem(go);
	}

	public UIListItemContainer AddItem(GameObject go) {
		UIListItemContainer item = go.GetComponent<UIListItemContainer>() ?? go.AddComponent<UIListItemContainer>();
		return AddItem(item);
	}

	public UIListItemContainer AddItem(UIListItemContainer item) {
		return InsertItem(item, _items.Count);
	}

	public UIListItemContainer InsertItem(UIListItemContainer item, int index) {
		item.list = this;
		item.transform.parent = transform;
		_items.Insert(Mathf.Clamp(index, 0, _items.Count), item);
		PositionItems();
		return item;
	}

	public void RemoveItem(int index, bool destroy) {
		UIListItemContainer item = _items[index];
		_items.RemoveAt(index);
		item.list = null;
		if(destroy) Destroy(item.gameObject);
		PositionItems();
	}

	public void ClearList(bool destroy) {
		while(_items.Count > 0) RemoveItem(_items.Count - 1, destroy);
		ScrollPosition = 0;
	}

	public void PositionItems() {
		float offset = ScrollPosition * Math.Max(0, _items.Count - 1) * itemSpacing;
		for(int i = 0; i < _items.Count; i++) {
			Vector3 p = _items[i].transform.localPosition;
			_items[i].transform.localPosition = new Vector3(i * itemSpacing - offset, p.y, p.z);
		}
	}

	internal void ItemPointer(UIListItemContainer item, POINTER_INFO.INPUT_EVENT evt) {
		POINTER_INFO ptr = new POINTER_INFO { evt = evt, targetObj = item };
		CallInputDelegate(ref ptr);
		if(evt != POINTER_INFO.INPUT_EVENT.TAP) return;
		ValueChanged();
	}
}
