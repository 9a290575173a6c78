using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Confirm for selling one piece of equipment, removed at its row in the bag.
/// </summary>
public class ShopConfirmSingleSellButton : BaseShopConfirmOKButton
{
    [SerializeField]
    private List<ShopProductKindTabButton> _tabList;
    [SerializeField]
    private DurableProductTempData _pawnTemp;
    [SerializeField]
    private ProductWindowInfo _windowInfo;

    public void clickSellButton()
    {
        if( !isClearButton( null ) )
        {
            return;
        }

        int durable = -1;
        if( _pawnTemp )
        {
            durable = _pawnTemp.Durable;
            // Runs before removal so the saved equip slot index still refers to the old bag order.
            if( _windowInfo )
            {
                changeEquipInventory( _windowInfo.ItemKind, _pawnTemp.SelectIndex );
            }
        }

        updatePayment( false );

        // A piece of equipment is removed at its chosen row, not the first one of its durability.
        if( _pawnTemp && _pawnTemp.SelectIndex >= 0 )
        {
            _bagHandler.removeDurableItem( _pawnTemp.SelectIndex, _tempData.ProductKind );
        }
        else
        {
            _bagHandler.removeItem( _tempData.ProductData, _tempData.ProductKind, 1, durable );
        }
        
        _tabList[(int)_tempData.ProductKind].Select = false;
        _tabList[(int)_tempData.ProductKind].changeProductKindTab( true );
        
        _visible.changeVisible();
    }
}
