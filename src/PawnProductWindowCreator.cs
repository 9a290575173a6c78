/*
 * Builds the pawn shop's sell list from the player's bag for the window's item kind.
 * createProducts picks a bag list by kind. Weapons and armor then get one row per bag slot,
 * carrying that slot's durability and index, while tools and materials go through a sorted pass
 * that carries stack counts. Each row is a clone of the window's product prefab placed under its
 * parent and joined to that parent's ToggleGroup. It is wired to the window's temp data and owner
 * dialogue and priced at half the item's cost.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PawnProductWindowCreator : BaseProductWindowCreator
{
    public override void createProducts()
    {
        BagList bagList = getBagList(_productInfo.ItemKind);

        if(!bagList)
        {
            Debug.LogError("鞄の種類がない!");
            return;
        }

        // Weapon and armor bags hold one durable item per slot, so they are cast to
        // EquipmentBagList; every other kind is treated as a stacked MultipleItemBagList.
        if( _productInfo.ItemKind == ConstData.ITEM_KIND.WEAPON ||
            _productInfo.ItemKind == ConstData.ITEM_KIND.ARMOR )
        {
            createEquipmentProduct( ( EquipmentBagList )bagList );
        }
        else
        {
            createMultipleProduct( ( MultipleItemBagList )bagList );
        }
    }

    /// <summary>
    /// Maps item kind to a fixed slot in ItemLists: weapon 0, armor 1, tool 2, material 3. Any
    /// other kind gives null, and createProducts then logs and stops; the as cast also gives null
    /// if that slot does not hold a BagList.
    /// </summary>
    private BagList getBagList( ConstData.ITEM_KIND kind )
    {
        if( kind == ConstData.ITEM_KIND.WEAPON )
        {
            return _productInfo.ItemLists[0] as BagList;
        }
        else if( kind == ConstData.ITEM_KIND.ARMOR )
        {
            return _productInfo.ItemLists[1] as BagList;
        }
        else if( kind == ConstData.ITEM_KIND.TOOL )
        {
            return _productInfo.ItemLists[2] as BagList;
        }
        else if( kind == ConstData.ITEM_KIND.MATERIAL )
        {
            return _productInfo.ItemLists[3] as BagList;
        }

        return null;
    }

    /// <summary>
    /// One row per non-null slot with stats. The slot number num is passed as selectIndex so that a
    /// sale can remove that exact slot. Durability is passed too, while the count stays -1 so no
    /// count is shown.
    /// </summary>
    private void createEquipmentProduct( EquipmentBagList bag )
    {
        List<EquipmentBagList.DurableItem> bagList = bag.getBag();
        for( int num = 0; num < bagList.Count; num++ )
        {
            EquipmentBagList.DurableItem d_item = bagList[num];
            if( d_item == null )
            {
                continue;
            }

            BaseItemStats item_stats = d_item.ItemObject.GetComponent<BaseItemStats>();
            if( !item_stats )
            {
                continue;
            }

            // Sell price is half the cost, truncated: a cost of 15 gives 7.
            createProductPrefab( item_stats.Name, (int)( item_stats.Cost / 2f ), item_stats.gameObject, -1, d_item.Durable, num );
        }
    }

    /// <summary>
    /// Emits the stacks in ascending ItemIndex order by a repeated minimum search. Each outer pass
    /// picks the smallest ItemIndex that is greater than the one emitted before it. Example:
    /// indices 5, 2, 9 are emitted as 2, then 5, then 9.
    /// </summary>
    private void createMultipleProduct( MultipleItemBagList bag )
    {
        List<MultipleItemBagList.MultipleItem> bagList = bag.getBag();
        // prevnum holds the last emitted ItemIndex; starting at -1 lets the first pass accept any
        // index of 0 or more.
        int prevnum = -1;
        MultipleItemBagList.MultipleItem lastitem = null;
        for( int n = 0; n < bagList.Count; n++ )
        {
            // 999 starts above the indices being searched, so any index below 999 replaces it.
            int min_index = 999;
            for( int i = 0; i < bagList.Count; i++ )
            {
                MultipleItemBagList.MultipleItem m_item = bagList[i];
                if( m_item == null )
                {
                    continue;
                }

                if( min_index > m_item.ItemIndex &&
                    prevnum < m_item.ItemIndex )
                {
                    min_index = m_item.ItemIndex;
                    lastitem = m_item;
                }
            }
            prevnum = min_index;
        
            BaseItemStats item_stats = lastitem.ItemObject.GetComponent<BaseItemStats>();
            if( !item_stats )
            {
                continue;
            }
            
            // Stacks pass their count so that the price label shows both price and count;
            // durability and selectIndex keep their -1 defaults.
            createProductPrefab( item_stats.Name, (int)( item_stats.Cost / 2f ), item_stats.gameObject, lastitem.Num );
        }
    }

    /// <summary>
    /// Clones the row prefab under the parent and fills it in. The prefab needs at least two Text
    /// children, name first and price second, plus Toggle, SaleProductToggleButton and
    /// PawnSaleProductToggleButton components. The window's temp data object also needs a
    /// DurableProductTempData.
    /// </summary>
    private void createProductPrefab( string name, int money, GameObject productData, int num = -1, int durable = -1, int selectIndex = -1 )
    {
        GameObject parent = _productInfo.Parent;
        GameObject product = _productInfo.Product;

        ToggleGroup group = parent.GetComponent<ToggleGroup>();

        GameObject instPrefab = Instantiate( product, parent.transform );

        Text[] texts = instPrefab.GetComponentsInChildren<Text>();
        texts[0].text = name;
        texts[1].text = money.ToString() + "G";
        // num is -1 for equipment, so only stacked items get "/count" after the price: money 7 and
        // num 3 read "7G/3" followed by the counter suffix.
        if( num >= 0 )
        {
            texts[1].text += "/" + num.ToString() + "コ";
        }
        
        Toggle toggleButton = instPrefab.GetComponent<Toggle>();
        toggleButton.group = group;
        
        SaleProductToggleButton saleToggleButton = instPrefab.GetComponent<SaleProductToggleButton>();
        saleToggleButton.ProductData = productData;
        saleToggleButton.TempData = ( ProductTempData )_productInfo.TempData;
        saleToggleButton.Owner = _productInfo.OwnerSerif;
        saleToggleButton.ProductKind = _productInfo.ItemKind;

        PawnSaleProductToggleButton pawnSaleToggleButton = instPrefab.GetComponent<PawnSaleProductToggleButton>();
        // Durability and slot index go into the DurableProductTempData on the same object as the
        // window's temp data, where the row writes them when it is selected.
        pawnSaleToggleButton.TempData = _productInfo.TempData.GetComponent<DurableProductTempData>();
        pawnSaleToggleButton.Durable = durable;
        pawnSaleToggleButton.SelectIndex = selectIndex;
        
        instPrefab.transform.SetParent( parent.transform );
    }

}
