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

        if ((uint)TorchItemDef.ItemType.RANDOMBOX_GROWTH == product.items[0].itemType)
        {
        }

        gameObject.SetActiveRecursively(true);
    }

    void OnBtnBuy()
    {
    }

    void OnBtnCancel()
    {
        gameObject.SetActiveRecursively(false);
    }
}
