/*
 * Displays a reward amount as text with a small item icon beside it. SetReward removes any
 * previous icon and builds a new one from the item table. For gold, gem, BP or piece it can swap
 * in a dedicated material and size. It then writes the count and calls refreshUI to lay out the
 * icon. The text written is the SpriteText on this same object, fetched in Awake, so SetReward
 * must run after Awake.
 */
using UnityEngine;
using PridaRix;

public class RewardController : MonoBehaviour
{
    public Material _matGold;
    public Material _matGem;
    public Material _matBP;
    public Material _matPiece;

    private UIButton _imgUnit;

    private TorchItemDef.ItemData _itemData;
    private uint _stackCount;

    private SpriteText _textPrice;

    public bool _alignCenter = true;
    
    /// <summary>
    /// Starting offset for a new icon, which refreshUI replaces when _alignCenter is true.
    /// </summary>
    public Vector3 _localImgPos = new Vector3(-35, 0.25f, -0.1f);
    /// <summary>
    /// Applied only when one of the dedicated materials replaces the icon's own.
    /// </summary>
    public Vector2 _imgSize = new Vector2(70, 70);

    void Awake()
    {
        _textPrice = transform.GetComponent<SpriteText>();
    }

    public void SetReward(uint itemType, uint stackCount)
    {        
        // Removing the previous icon keeps repeated calls from stacking icons.
        if (null != _imgUnit)
        {
            Destroy(_imgUnit.gameObject);
        }

        _itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)itemType);
        if (null != _itemData)
        {
            GameObject iconObject = InvenMenuController.CreateItemIconObject(_itemData, 0.4f);
            iconObject.transform.parent = transform;
            iconObject.transform.localPosition = _localImgPos;
            iconObject.transform.localRotation = Quaternion.identity;

            _imgUnit = iconObject.GetComponent<UIButton>();

            // Each material is used only when it has been assigned and the type matches. Otherwise
            // the table's default icon and size stay.
            if (null != _matGold && itemType == (uint)TorchItemDef.ItemType.Gold)
            {
                _imgUnit.SetMaterial(_matGold);
                _imgUnit.SetSize(_imgSize.x, _imgSize.y);
            }
            else if (null != _matGem && itemType == (uint)TorchItemDef.ItemType.Gem)
            {
                _imgUnit.SetMaterial(_matGem);
                _imgUnit.SetSize(_imgSize.x, _imgSize.y);
            }
            else if (null != _matBP && itemType == (uint)TorchItemDef.ItemType.BP)
            {
                _imgUnit.SetMaterial(_matBP);
                _imgUnit.SetSize(_imgSize.x, _imgSize.y);
            }
            else if (null != _matPiece && itemType == (uint)TorchItemDef.ItemType.PIECE)
            {
                _imgUnit.SetMaterial(_matPiece);
                _imgUnit.SetSize(_imgSize.x, _imgSize.y);
            }
        }

        _stackCount = stackCount;

        _textPrice.Text = stackCount.ToString();

        refreshUI();
    }

    public TorchItemDef.ItemType GetItemType()
    {
        return _itemData.id;
    }

    public uint GetStackCount()
    {
        return _stackCount;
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

        // With no icon, only the text is activated and no alignment is applied.
        if (null == _imgUnit)
        {
            return;
        }

        if (_alignCenter)
        {
            float width = _textPrice.GetWidth(_textPrice.Text);

            // Same layout as the price label. A text width of 60 puts the icon at x = -(30 + 5) =
            // -35.
            _imgUnit.transform.localPosition = Vector3.left * (width / 2.0f + 5);

            _textPrice.SetAlignment(SpriteText.Alignment_Type.Center);
            _textPrice.SetAnchor(SpriteText.Anchor_Pos.Middle_Center);

            _imgUnit.SetAnchor(SpriteRoot.ANCHOR_METHOD.MIDDLE_RIGHT);
        }

        _imgUnit.gameObject.SetActiveRecursively(true);
    }
}
