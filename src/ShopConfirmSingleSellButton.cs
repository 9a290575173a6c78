using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Confirm for selling one piece of equipment, removed by its durability.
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
            changeEquipInventory();
        }

        updatePayment( false );

        _bagHandler.removeItem( _tempData.ProductData, _tempData.ProductKind, 1, durable );
        
        _tabList[(int)_tempData.ProductKind].Select = false;
        _tabList[(int)_tempData.ProductKind].changeProductKindTab( true );
        
        _visible.changeVisible();
    }

    /// <summary>
    /// Keeps the saved equip slot in line with the bag after a sold slot is removed.
    /// </summary>
    private void changeEquipInventory()
    {
        if( !_windowInfo )
        {
            return;
        }

        if( _windowInfo.ItemKind == ConstData.ITEM_KIND.WEAPON )
        {
            int iNum = PlayerPrefs.GetInt( "EquipWeaponInventoryNum" );
            if( _pawnTemp.SelectIndex == iNum )
            {
                // 999 marks the equipped item as sold and nothing as equipped.
                PlayerPrefs.SetInt( "EquipWeaponInventoryNum", 999 );
            }

            // Slots after the sold one shift down by one, so a later equipped index moves down
            // too; 999 (nothing equipped) stays.
            if( _pawnTemp.SelectIndex < iNum && iNum != 999 )
            {
                PlayerPrefs.SetInt( "EquipWeaponInventoryNum", iNum - 1 );
            }
        }
        else if( _windowInfo.ItemKind == ConstData.ITEM_KIND.ARMOR )
        {
            int iNum = PlayerPrefs.GetInt( "EquipArmorInventoryNum" );
            if( _pawnTemp.SelectIndex == iNum )
            {
                PlayerPrefs.SetInt( "EquipArmorInventoryNum", 999 );
            }

            if( _pawnTemp.SelectIndex < iNum && iNum != 999 )
            {
                PlayerPrefs.SetInt( "EquipArmorInventoryNum", iNum - 1 );
            }
        }
    }
}
