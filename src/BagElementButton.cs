/*
 * Forwards the OK click to ShopOKButton on the same object, but only when the selected item is a
 * weapon or armor.
 */
using UnityEngine;

/// <summary>
//　装備品の場合のみOKボタンの処理を行う
/// </summary>
public class BagElementButton : MonoBehaviour
{
    [SerializeField] private BaseTempData       _tempData;      // バッグのTempDataを借りる

    private ShopOKButton             _okButton;      // ボタンのOKに関連付き＋ボタンの確定は装備だけ

    void Awake()
    {
        _okButton = GetComponent<ShopOKButton>();
    }

    /// <summary>
    //　装備OKボタンをクリック
    /// </summary>
    public void clickEquipmentButton()
    {
        // The cast throws if the temp data is not a ProductTempData.
        ProductTempData prod = (ProductTempData)_tempData;

        if( prod.ProductKind != ConstData.ITEM_KIND.WEAPON &&
            prod.ProductKind != ConstData.ITEM_KIND.ARMOR  )
        {
            return;
        }

        _okButton.clickOKButton();
    }
}
