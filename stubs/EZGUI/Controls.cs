// Stand-in for EZ GUI, the UI library the scripts use (global namespace as in the library):
// the controls hold their text, state and size and draw nothing; a tap (OnInput with a TAP)
// runs what the library runs: the input delegate, scriptWithMethodToInvoke.methodToInvoke
// (through SendMessage), the value-changed delegate.
using System;
using UnityEngine;

public struct POINTER_INFO
{
	public enum INPUT_EVENT
	{
		NO_CHANGE,
		PRESS,
		RELEASE,
		TAP,
		MOVE,
		MOVE_OFF,
		RELEASE_OFF,
		DRAG
	}

	public INPUT_EVENT evt;
	public IUIObject targetObj;
	public Vector3 inputDelta;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public delegate void EZValueChangedDelegate(IUIObject obj);

public interface IUIObject
{
	GameObject gameObject { get; }
	Transform transform { get; }
	bool controlIsEnabled { get; set; }
	object Data { get; set; }
	void OnInput(ref POINTER_INFO ptr);
}

// a control that takes typed text (the player's `type` command)
public interface IKeyFocusable
{
	string Content { get; }
	string SetInputText(string inputText, ref int insertPt);
	void Commit();
}

public class SpriteRoot : MonoBehaviour
{
	public float width;
	public float height;

	public void SetSize(float width, float height)
	{
		this.width = width;
		this.height = height;
	}

	// where the sprite's origin is on it
	public enum ANCHOR_METHOD
	{
		UPPER_LEFT,
		UPPER_CENTER,
		UPPER_RIGHT,
		MIDDLE_LEFT,
		MIDDLE_CENTER,
		MIDDLE_RIGHT,
		BOTTOM_LEFT,
		BOTTOM_CENTER,
		BOTTOM_RIGHT,
		TEXTURE_OFFSET
	}

	public ANCHOR_METHOD anchor = ANCHOR_METHOD.MIDDLE_CENTER;

	public void SetAnchor(ANCHOR_METHOD a)
	{
		anchor = a;
	}

	// a sprite is drawn by the MeshRenderer on its object (made with the sprite's mesh)
	public new Renderer renderer
	{
		get {
			Renderer r = GetComponent<Renderer>();
			return r != null ? r : gameObject.AddComponent<MeshRenderer>();
		}
	}

	public void SetMaterial(Material mat)
	{
		renderer.sharedMaterial = mat;
	}

	// the image the sprite's material draws
	public void SetTexture(Texture2D tex)
	{
		renderer.material.mainTexture = tex;
	}

	// the camera the sprite is sized for
	public Camera RenderCamera { get; set; }

	// how much of the sprite shows from its left and from its bottom (1: all of it)
	public float truncateRight = 1f;
	public float truncateTop = 1f;

	public void TruncateRight(float pct)
	{
		truncateRight = Mathf.Clamp01(pct);
	}

	public void TruncateTop(float pct)
	{
		truncateTop = Mathf.Clamp01(pct);
	}

	// the colour the sprite is tinted with
	public Color color = Color.white;

	public virtual void SetColor(Color c)
	{
		color = c;
	}
}

public class UIButton : SpriteRoot, IUIObject
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED
	}

	[SerializeField]
	private string _text = string.Empty;
	[SerializeField]
	private CONTROL_STATE _controlState = CONTROL_STATE.NORMAL;

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = string.Empty;
	public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;

	private EZInputDelegate _inputDelegate;
	private EZValueChangedDelegate _changeDelegate;
	private object _data;

	public virtual string Text
	{
		get { return _text; }
		set { _text = value ?? string.Empty; }
	}

	// the text object that draws the button's text (its child control_text, made when it has none)
	public SpriteText spriteText
	{
		get {
			SpriteText text = GetComponentInChildren<SpriteText>();
			if (text == null) {
				GameObject go = new GameObject("control_text");
				go.transform.parent = transform;
				go.transform.localPosition = Vector3.zero;
				text = go.AddComponent<SpriteText>();
			}
			return text;
		}
	}

	public CONTROL_STATE controlState
	{
		get { return _controlState; }
	}

	public bool controlIsEnabled
	{
		get { return _controlState != CONTROL_STATE.DISABLED; }
		set { SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
	}

	public object Data
	{
		get { return _data; }
		set { _data = value; }
	}

	public void SetControlState(CONTROL_STATE s)
	{
		_controlState = s;
	}

	public void SetInputDelegate(EZInputDelegate del)
	{
		_inputDelegate = del;
	}

	public void AddInputDelegate(EZInputDelegate del)
	{
		_inputDelegate += del;
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		_changeDelegate = del;
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		_changeDelegate += del;
	}

	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (!controlIsEnabled || !gameObject.activeInHierarchy)
			return;
		if (_inputDelegate != null)
			_inputDelegate(ref ptr);
		if (ptr.evt != whenToInvoke)
			return;
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
			scriptWithMethodToInvoke.SendMessage(methodToInvoke, SendMessageOptions.RequireReceiver);
		if (_changeDelegate != null)
			_changeDelegate(this);
	}
}

public class SpriteText : MonoBehaviour
{
	[SerializeField]
	private string _text = string.Empty;

	public float characterSize = 1f;

	public string Text
	{
		get { return _text; }
		set { _text = value ?? string.Empty; }
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}

	// the camera the text is sized for
	public Camera RenderCamera { get; set; }

	// the font (its definition and its material) the text is drawn with
	public TextAsset font;

	public void SetFont(TextAsset fontDef, Material fontMaterial)
	{
		font = fontDef;
		if (null != renderer)
			renderer.sharedMaterial = fontMaterial;
	}

	// the colour of the text
	public Color color = Color.white;

	public void SetColor(Color c)
	{
		color = c;
	}

	public enum Alignment_Type
	{
		Left,
		Center,
		Right
	}

	public enum Anchor_Pos
	{
		Upper_Left,
		Upper_Center,
		Upper_Right,
		Middle_Left,
		Middle_Center,
		Middle_Right,
		Lower_Left,
		Lower_Center,
		Lower_Right
	}

	public Alignment_Type alignment = Alignment_Type.Left;
	public Anchor_Pos anchor = Anchor_Pos.Upper_Left;

	public void SetAlignment(Alignment_Type a)
	{
		alignment = a;
	}

	public void SetAnchor(Anchor_Pos a)
	{
		anchor = a;
	}

	// the width the text takes; no font is loaded, so each character is taken as half as wide as it is high
	public float GetWidth(string text)
	{
		float widest = 0f;
		foreach (string line in (text ?? string.Empty).Split('\n'))
			widest = Math.Max(widest, line.Length * characterSize * 0.5f);
		return widest;
	}
}
