using UnityEngine;

// what an item slot shows (ShopItemController is one): the item's name and images, its main stat (attack or defense by
// the state of the mark: NORMAL attack, DISABLED defense), its enchant level, its stack count and its price
public class ItemBaseController : MonoBehaviour
{
	public SpriteText		_textItemName;
	public GameObject		_itemImgHolder;		// the item's images go under it
	public UIButton			_imgAttDef;
	public SpriteText		_textMainStat;
	public SpriteText		_textEnchantLevel;
	public SpriteText		_textStackCount;
	public PriceController	_itemPrice;
	public Material			_matAcient;			// the slot of an ancient item

	// a blank slot, before it is filled
	protected void Init()
	{
		// Only the texts are cleared; the images, the mark, the price and the material keep what
		// the last item set.
		_textItemName.Text = string.Empty;
		_textMainStat.Text = string.Empty;
		_textEnchantLevel.Text = string.Empty;
		_textStackCount.Text = string.Empty;
	}
}
