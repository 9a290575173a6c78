/*
 * Confirms a counted trade once isClearButton passes. With _payment true it takes the price and
 * adds the counted items to the bag; with false it pays the price out and removes them instead.
 * Either way it then calls changeVisible.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopConfirmMultiBuyButton : BaseShopConfirmOKButton
{
    [SerializeField]
    private ShopConfirmCounterOver _counterOver;
    [SerializeField]
    private bool _payment = true;

    public void clickBuyButton()
    {
        if( !isClearButton( _counterOver ) )
        {
            return;
        }

        updatePayment( _payment );
        if( _payment )
        {
            _bagHandler.addItem( _tempData.ProductData, _tempData.ProductKind, _counterOver.getCounterNum() );
        }
        else
        {
            _bagHandler.removeItem( _tempData.ProductData, _tempData.ProductKind, _counterOver.getCounterNum(), -1 );
        }

        _visible.changeVisible();
    }
}
