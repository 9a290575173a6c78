/*
 * Confirms selling a counted stack once isClearButton passes. It pays the shown price to the
 * player, removes the counted items, resets the tab for the item's kind and then calls
 * changeVisible.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopConfirmMultiSellButton : BaseShopConfirmOKButton
{
    [SerializeField]
    private ShopConfirmCounterOver _counterOver;
    [SerializeField]
    private List<ShopProductKindTabButton> _tabList;

    public void clickSellButton()
    {
        if( !isClearButton( _counterOver ) )
        {
            return;
        }

        updatePayment( false );

        _bagHandler.removeItem( _tempData.ProductData, _tempData.ProductKind, _counterOver.getCounterNum(), -1 );

        // _tabList is indexed by ITEM_KIND value, so its order must follow that enum.
        _tabList[(int)_tempData.ProductKind].Select = false;
        _tabList[(int)_tempData.ProductKind].changeProductKindTab( true );

        _visible.changeVisible();
    }
}
