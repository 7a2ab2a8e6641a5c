// Stand-in for EZ GUI's radio button (UIRadioBtn), plain sprite (SimpleSprite), text field
// (UITextField) and scroll list (UIScrollList). A radio button holds its text and value; a tap sets it
// (the others of its group go off), calls the value-changed delegate when the value changes and
// scriptWithMethodToInvoke.methodToInvoke, as the library does. Its group: the radio buttons with the
// same radioGroup under the same parent. A text field holds the text typed into it; a commit (the
// keyboard's done) calls its commit delegates. A scroll list holds its items (list item containers);
// a tap on an item selects it and calls the list's scriptWithMethodToInvoke.methodToInvoke.
using UnityEngine;

public class SimpleSprite : SpriteRoot
{
}

public class UIRadioBtn : SpriteRoot, IUIObject
{
	public int radioGroup;

	[SerializeField]
	private string _text = string.Empty;
	[SerializeField]
	private bool _value;
	[SerializeField]
	private bool _controlIsEnabled = true;

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;

	private EZValueChangedDelegate _changeDelegate;
	private object _data;

	public string Text
	{
		get { return _text; }
		set { _text = value ?? string.Empty; }
	}

	// on: the other radio buttons of the group go off; a change calls the value-changed delegate
	public bool Value
	{
		get { return _value; }
		set {
			bool prevValue = _value;
			_value = value;
			if (_value)
				popOtherButtonsInGroup();
			if (prevValue != _value && _changeDelegate != null)
				_changeDelegate(this);
		}
	}

	public bool controlIsEnabled
	{
		get { return _controlIsEnabled; }
		set { _controlIsEnabled = value; }
	}

	public object Data
	{
		get { return _data; }
		set { _data = value; }
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		_changeDelegate = del;
	}

	public void OnInput(ref POINTER_INFO ptr)
	{
		if (!_controlIsEnabled || !gameObject.activeInHierarchy)
			return;
		if (ptr.evt != whenToInvoke)
			return;
		Value = true;
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.SendMessage(methodToInvoke, SendMessageOptions.RequireReceiver);
	}

	private void popOtherButtonsInGroup()
	{
		Transform parent = transform.parent;
		if (parent == null)
			return;
		foreach (Transform sibling in parent) {
			UIRadioBtn other = sibling.GetComponent<UIRadioBtn>();
			if (other != null && other != this && other.radioGroup == radioGroup && other._value)
				other.Value = false;
		}
	}
}

public delegate void EZKeyboardCommitDelegate(IKeyFocusable control);

public class UITextField : SpriteRoot, IKeyFocusable
{
	[SerializeField]
	private string _text = string.Empty;

	private EZKeyboardCommitDelegate _commitDelegate;

	public string Text
	{
		get { return _text; }
		set { _text = value ?? string.Empty; }
	}

	public string Content
	{
		get { return _text; }
	}

	public string SetInputText(string inputText, ref int insertPt)
	{
		Text = inputText;
		insertPt = _text.Length;
		return _text;
	}

	public void AddCommitDelegate(EZKeyboardCommitDelegate del)
	{
		_commitDelegate += del;
	}

	public void Commit()
	{
		if (_commitDelegate != null)
			_commitDelegate(this);
	}
}

public class UIScrollList : MonoBehaviour
{
	// called when a tap selects one of its items
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;

	private readonly System.Collections.Generic.List<UIListItemContainer> _items = new System.Collections.Generic.List<UIListItemContainer>();

	public UIListItemContainer SelectedItem { get; private set; }

	public int Count
	{
		get { return _items.Count; }
	}

	public UIListItemContainer GetItem(int index)
	{
		return _items[index];
	}

	// a copy of the prefab (a list item container) at the end of the list
	public UIListItemContainer AddItem(GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		UIListItemContainer item = go.GetComponent<UIListItemContainer>();
		item.List = this;
		_items.Add(item);
		return item;
	}

	public void ClearList(bool destroy)
	{
		foreach (UIListItemContainer item in _items) {
			if (destroy && item != null)
				Object.Destroy(item.gameObject);
		}
		_items.Clear();
		SelectedItem = null;
	}

	internal void Select(UIListItemContainer item)
	{
		SelectedItem = item;
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.SendMessage(methodToInvoke, SendMessageOptions.RequireReceiver);
	}
}

// an item of a scroll list: its controls are its children; a tap selects it in its list. Its text is the first
// SpriteText under it
public class UIListItemContainer : MonoBehaviour, IUIObject
{
	public UIScrollList List { get; set; }
	public object Data { get; set; }

	public bool controlIsEnabled { get; set; } = true;

	public string Text
	{
		get { SpriteText text = GetComponentInChildren<SpriteText>(); return text == null ? string.Empty : text.Text; }
		set { SpriteText text = GetComponentInChildren<SpriteText>(); if (text != null) text.Text = value; }
	}

	// the library finds the controls under it again, and stops clipping them to the list: nothing to do here
	public void ScanChildren()
	{
	}

	public void Unclip()
	{
	}

	public void OnInput(ref POINTER_INFO ptr)
	{
		if (!controlIsEnabled || !gameObject.activeInHierarchy || ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
			return;
		if (List != null)
			List.Select(this);
	}
}
