using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared checks and coin update for the confirm dialogs of every shop kind.
/// </summary>
public class BaseShopConfirmOKButton : MonoBehaviour
{
    [SerializeField]
    protected Text _paymentText;
    [SerializeField]
    protected ProductTempData _tempData;
    [SerializeField]
    protected BagHandler _bagHandler;
    [SerializeField]
    private ConstData.SHOP_KIND _shopKind;

    protected VisibleGameObject _visible;

    public ConstData.SHOP_KIND ShopKind
    {
        get
        {
            return _shopKind;
        }
    }

    private void Awake()
    {
        _visible = GetComponent<VisibleGameObject>();
    }

    /// <summary>
    /// Returns false when the sale or purchase must be blocked: the counter is zero, there is too
    /// little bag space or too few items, or there are too few coins.
    /// </summary>
    protected bool isClearButton( ShopConfirmCounterOver counterOver )
    {
        ProductTempData p_temp = _tempData;

        int hasCoin = PlayerStats.InstancePlayerStats.getHasCoin();
        // The payment text must hold a plain integer or int.Parse throws.
        int useCoin = int.Parse( _paymentText.text );

        if( counterOver )
        {
            int counterResult = 0;
            if( _shopKind != ConstData.SHOP_KIND.PAWN )
            {
                counterResult = counterOver.isOverBag( p_temp.ProductKind );
            }
            else
            {
                counterResult = counterOver.isEnoughItem( p_temp.ProductKind );
            }

            // 1 means over the limit or too few items, and 2 means a count of zero; both block.
            if( counterResult >= 1 )
            {
                return false;
            }
        }
        else if( _bagHandler )
        {
            // A single sell with no counter needs no space or coin check.
            if( _shopKind == ConstData.SHOP_KIND.PAWN )
            {
                return true;
            }

            // A repair adds nothing to the bag, so the smith skips the space check.
            bool bagOver = _shopKind != ConstData.SHOP_KIND.SMITH && _bagHandler.isOverBag( p_temp.ProductData, p_temp.ProductKind, 1 );
            if(  bagOver )
            {
                return false;
            }
        }

        // Selling pays the player, so only buying and repairing need enough coins.
        if( _shopKind != ConstData.SHOP_KIND.PAWN &&
            hasCoin < useCoin )
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// minus true takes the shown amount away from the coins; false adds it.
    /// </summary>
    protected void updatePayment( bool minus )
    {
        int pay = int.Parse( _paymentText.text );

        pay = ( minus )? -pay: pay;

        PlayerStats.InstancePlayerStats.addCoin( pay );
    }

    /// <summary>
    /// Keeps the saved equip slot in line with the bag after the slot removeIndex is removed.
    /// </summary>
    protected void changeEquipInventory( ConstData.ITEM_KIND kind, int removeIndex )
    {
        if( kind == ConstData.ITEM_KIND.WEAPON )
        {
            int equipIndex = PlayerPrefs.GetInt( "EquipWeaponInventoryNum" );
            if( removeIndex == equipIndex )
            {
                // 999 marks the equipped item as sold or used up and nothing as equipped.
                PlayerPrefs.SetInt( "EquipWeaponInventoryNum", 999 );
            }

            // Slots after the sold one shift down by one, so a later equipped index moves down
            // too; 999 (nothing equipped) stays.
            if( removeIndex < equipIndex && equipIndex != 999 )
            {
                PlayerPrefs.SetInt( "EquipWeaponInventoryNum", equipIndex - 1 );
            }
        }
        else if( kind == ConstData.ITEM_KIND.ARMOR )
        {
            int equipIndex = PlayerPrefs.GetInt( "EquipArmorInventoryNum" );
            if( removeIndex == equipIndex )
            {
                PlayerPrefs.SetInt( "EquipArmorInventoryNum", 999 );
            }

            if( removeIndex < equipIndex && equipIndex != 999 )
            {
                PlayerPrefs.SetInt( "EquipArmorInventoryNum", equipIndex - 1 );
            }
        }
    }
}
