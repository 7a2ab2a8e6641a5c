/*
 * Fills and opens a detail popup for a shop product from its first item's table entry. On Buy it
 * closes itself and hands the stored product to the inventory menu's purchase prompt.
 */
using UnityEngine;
using PridaRix;
using obritia.Shop;
using obritia.Game;

public class RandomBoxDetailPopupDialog : MonoBehaviour
{
    public SpriteText _textTitle;
    public SpriteText _textSummaryTitle;
    public SpriteText _textSummary;

    ProductInfo _product;

    public void Show(ProductInfo product)
    {
        _product = product;
        // Only items[0] is read, so the product needs at least one item whose type exists in the
        // item table.
        TorchItemDef.ItemData itemData = JDItemTable.GetItemData((TorchItemDef.ItemType)product.items[0].itemType);
        _textTitle.Text = TorchColorTag.ColoredItemName(itemData.grade, itemData.displayName);
        _textSummaryTitle.Text = product.name;
        _textSummary.Text = itemData.desc;

        if ((uint)TorchItemDef.ItemType.RANDOMBOX_GROWTH == product.items[0].itemType)
        {
        }

        gameObject.SetActiveRecursively(true);
    }

    void OnBtnBuy()
    {
        gameObject.SetActiveRecursively(false);
        InvenMenuController.Instance.AskBuyProduct(_product);
    }

    void OnBtnCancel()
    {
        gameObject.SetActiveRecursively(false);
    }
}
