/*
 * Confirms a repair. After isClearButton passes it charges the price and writes the durability
 * values from the durable temp data into the selected bag slot. It then resets the tab for the
 * item kind and calls changeVisible.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopConfirmSmithButton : BaseShopConfirmOKButton
{
    [SerializeField]
    private List<ShopProductKindTabButton> _tabList;
    [SerializeField]
    private DurableProductTempData _durableTemp;

    public void clickSmithButton()
    {
        if( !isClearButton( null ) )
        {
            return;
        }

        updatePayment( true );

        // SelectIndex is the bag slot recorded when the row was selected, so the update targets
        // that exact item.
        _bagHandler.updateDurableItem( _durableTemp.SelectIndex, _tempData.ProductKind, _durableTemp.Durable, _durableTemp.MaxDurable );

        _tabList[(int)_tempData.ProductKind].Select = false;
        _tabList[(int)_tempData.ProductKind].changeProductKindTab( true );
        
        _visible.changeVisible();
    }
}
