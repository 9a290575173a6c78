/*
 * When shown, displays the weapon-only or armor-only attribute text according to the selected
 * item's kind.
 */
using UnityEngine;

/// <summary>
//　ボタンで装備属性テキストの表示非表示
/// </summary>
public class BagConfirmElementText : MonoBehaviour
{
	[SerializeField]private BaseTempData    	_tempData;	    // データの一時的な格納場所

    [SerializeField]private UnityEngine.UI.Text     _attackElement;  // 武器専用属性

    [SerializeField]private UnityEngine.UI.Text     _defenceElement; // 防具専用属性

    void OnEnable()
    {
        // The cast throws if the temp data is not a ProductTempData.
        ProductTempData prod = (ProductTempData)_tempData;

        // 武器専用属性
        if( prod.ProductKind == ConstData.ITEM_KIND.WEAPON )
        {
            _attackElement.gameObject.SetActive( true );
            _defenceElement.gameObject.SetActive( false );
        }
        // 防具専用属性
        else if( prod.ProductKind == ConstData.ITEM_KIND.ARMOR )
        {
            _attackElement.gameObject.SetActive( false );
            _defenceElement.gameObject.SetActive( true );
        }
    }
}
