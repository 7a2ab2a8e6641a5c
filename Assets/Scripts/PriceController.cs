/*
 * Displays a price as text next to a unit icon, for gold, gem, BP, piece or cash prices. Each
 * SetPrice_ method stores the type and value, writes the text, then calls refreshUI. refreshUI
 * activates the object, looks up the child named img_unit on first use, and styles that icon for
 * the type. Cash prices hide the icon and are stored only as a string in _cashPrice, so GetPrice
 * keeps returning whatever numeric price was set before.
 */
using UnityEngine;

public class PriceController : MonoBehaviour
{
    /// <summary>
    /// Order matters here, because refreshUI casts this value to a button control state.
    /// </summary>
    public enum PriceType
    {
	    e_Gold,
	    e_Gem,
        e_BP,
        e_Piece,
	    e_Cash,
    };

    public SpriteText _textPrice;
    public Material _pieceMat;

    /// <summary>
    /// Holds the icon's original material, captured the first time a piece price swaps it out.
    /// Later gold, gem or BP prices use it to restore the icon.
    /// </summary>
    private Material _goldGemBpMat;

    private UIButton _imgUnit;

    private PriceType _type;
    private uint _price;
    private string _cashPrice;
    
    public bool _alignCenter = true;

    void Awake()
    {
    }

    public void SetPrice_Gold(uint price)
    {
        _type = PriceType.e_Gold;
        _price = price;
        _textPrice.Text = price.ToString();

        refreshUI();
    }

    public void SetPrice_Gem(uint price)
    {
        _type = PriceType.e_Gem;
        _price = price;
        _textPrice.Text = price.ToString();

        refreshUI();
    }

    public void SetPrice_BP(uint price)
    {
        _type = PriceType.e_BP;
        _price = price;
        _textPrice.Text = price.ToString();

        refreshUI();
    }

    public void SetPrice_Cash(string price)
    {
        _type = PriceType.e_Cash;
        _cashPrice = price;
        _textPrice.Text = price;

        refreshUI();
    }

    public void SetPrice_Piece(uint price)
    {
        _type = PriceType.e_Piece;
        _price = price;
        _textPrice.Text = price.ToString();

        refreshUI();
    }

    public uint GetPrice()
    {
        return _price;
    }

    public string GetCashPrice()
    {
        return _cashPrice;
    }

    public PriceType GetPriceType()
    {
        return _type;
    }

	// Update is called once per frame
	void Update()
    {
	}

    void refreshUI()
    {
        if (false == gameObject.active)
        {
            gameObject.SetActiveRecursively(true);
        }

        if (null == _imgUnit)
        {
            _imgUnit = UnityUtil.FindChild(transform, "img_unit").GetComponent<UIButton>();
        }

        if (PriceType.e_Cash == _type)
        {
            _imgUnit.gameObject.SetActiveRecursively(false);
            return;
        }

        // Centers the text and places the icon just to its left, anchored by its right edge. A
        // text width of 100 puts the icon at x = -(50 + 5) = -55.
        if (_alignCenter)
        {
            float width = _textPrice.GetWidth(_textPrice.Text);

            _imgUnit.transform.localPosition = Vector3.left * (width / 2.0f + 5);

            _textPrice.SetAlignment(SpriteText.Alignment_Type.Center);
            _textPrice.SetAnchor(SpriteText.Anchor_Pos.Middle_Center);

            _imgUnit.SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT);
        }

        if (PriceType.e_Piece == _type)
        {
            // Captured only once, so switching between piece prices several times still remembers
            // the first material.
            if (null == _goldGemBpMat)
            {
                _goldGemBpMat = _imgUnit.renderer.sharedMaterial;
            }
            _imgUnit.SetMaterial(_pieceMat);
            _imgUnit.gameObject.SetActiveRecursively(true);
        }
        else
        {
            if (null != _goldGemBpMat)
            {
                _imgUnit.SetMaterial(_goldGemBpMat);
            }

            _imgUnit.gameObject.SetActiveRecursively(true);
            // The enum value picks the icon's control state, so e_Gold, e_Gem and e_BP select
            // states 0, 1 and 2.
            _imgUnit.SetControlState((UIButton.CONTROL_STATE)_type);
        }
    }
}
