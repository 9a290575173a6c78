/*
 * Lists the player's damaged weapons or armor for repair. createProducts takes the bag at the item
 * kind's index in ItemLists, and each slot below its max durability becomes a row priced by its
 * missing durability. Rows carry durability, max durability, slot index and repair price, so
 * selecting one fills the durable temp data and overrides the confirm window's price.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SmithProductWindowCreator : BaseProductWindowCreator
{
    public override void createProducts()
    {
        // ItemLists must be ordered by ITEM_KIND value for this index to find the right bag.
        BagList bagList = ( BagList )_productInfo.ItemLists[(int)_productInfo.ItemKind];

        if(!bagList)
        {
            Debug.LogError("鞄の種類がない!");
            return;
        }
        createEquipmentProduct( ( EquipmentBagList )bagList );
    }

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

            int max_durable = -1;
            if( _productInfo.ItemKind == ConstData.ITEM_KIND.WEAPON )
            {
                WeaponStats w_stats = ( WeaponStats )item_stats;
                max_durable = w_stats.MaxDurable;
            }
            else if( _productInfo.ItemKind == ConstData.ITEM_KIND.ARMOR )
            {
                ArmorStats a_stats = ( ArmorStats )item_stats;
                max_durable = a_stats.MaxDurable;
            }

            // Fully repaired items are left out of the list.
            if( d_item.Durable >= max_durable )
            {
                continue;
            }

            int calc_money = calcSmithCost( item_stats.Cost / 2f, d_item.Durable, max_durable );
            
            createProductPrefab( item_stats.Name, calc_money, item_stats.gameObject, d_item.Durable, max_durable, num );
        }
    }

    /// <summary>
    /// Spreads half the cost over max durability, multiplies by the missing points and truncates,
    /// with a minimum of 1. Example: cost 100 gives a base of 50; with max 20 and current 15, that
    /// is 2.5 * 5 = 12.5, so 12. With cost 10, max 20 and current 19, 5 / 20 * 1 = 0.25, which is
    /// raised to 1.
    /// </summary>
    private int calcSmithCost( float baseCost, int nowDurable, int maxDurable )
    {
        float perDurable = baseCost / maxDurable;

        int minusDurable = maxDurable - nowDurable;

        float calcCost = minusDurable * perDurable;

        if( calcCost <= 1f )
        {
            calcCost = 1f;
        }

        return (int)calcCost;
    }

    /// <summary>
    /// Builds rows the same way as the pawn creator but with no count. It also passes max
    /// durability and the repair price to the durable toggle.
    /// </summary>
    private void createProductPrefab( string name, int money, GameObject productData, int durable, int maxDurable, int selectIndex )
    {
        GameObject parent = _productInfo.Parent;
        GameObject product = _productInfo.Product;

        ToggleGroup group = parent.GetComponent<ToggleGroup>();

        GameObject instPrefab = Instantiate( product, parent.transform );

        Text[] texts = instPrefab.GetComponentsInChildren<Text>();
        texts[0].text = name;
        texts[1].text = money.ToString() + "G";
        
        Toggle toggleButton = instPrefab.GetComponent<Toggle>();
        toggleButton.group = group;
        
        SaleProductToggleButton saleToggleButton = instPrefab.GetComponent<SaleProductToggleButton>();
        saleToggleButton.ProductData = productData;
        saleToggleButton.TempData = ( ProductTempData )_productInfo.TempData;
        saleToggleButton.Owner = _productInfo.OwnerSerif;
        saleToggleButton.ProductKind = _productInfo.ItemKind;

        PawnSaleProductToggleButton pawnSaleToggleButton = instPrefab.GetComponent<PawnSaleProductToggleButton>();
        pawnSaleToggleButton.TempData = _productInfo.TempData.GetComponent<DurableProductTempData>();
        pawnSaleToggleButton.Durable = durable;
        pawnSaleToggleButton.MaxDurable = maxDurable;
        pawnSaleToggleButton.SelectIndex = selectIndex;
        // On selection this overrides the product value, so the confirm window shows the repair
        // price rather than the item's price.
        pawnSaleToggleButton.Cost = money;

        instPrefab.transform.SetParent( parent.transform );
    }
}
