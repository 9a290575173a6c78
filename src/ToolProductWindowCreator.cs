/*
 * Fills the tool shop list from the tools of the ItemList in the first slot, grouped by tool kind.
 * The outer loop walks kinds from 0 up to TOOL_MAX, and each pass adds only tools of that kind, so
 * rows appear kind by kind and in list order within a kind. A tool is listed only if it has both
 * BaseShopItemStats and ToolStats, a Rank at or below the shop level, and ShopBuy set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ToolProductWindowCreator : BaseProductWindowCreator
{
    public override void createProducts()
    {
        GameObject parent = _productInfo.Parent;
        GameObject product = _productInfo.Product;

        ToggleGroup group = parent.GetComponent<ToggleGroup>();

        ItemList itemList = _productInfo.ItemLists[0] as ItemList;
        List<GameObject> gobjList = itemList.ToolList;
        int level = _productInfo.Level;

        int toolKindMax = (int)ToolStats.ToolStatsKind.TOOL_MAX;
        // Scans the full list once per kind: 3 kinds and 10 tools make 30 checks.
        for( int t = 0; t < toolKindMax; t++ )
        {
            for( int i = 0; i < gobjList.Count; i++ )
            {
                if( !gobjList[i] )
                {
                    continue;
                }

                BaseShopItemStats itemStats = gobjList[i].GetComponent<BaseShopItemStats>();
                ToolStats toolStats = gobjList[i].GetComponent<ToolStats>();
                if( !itemStats || !toolStats )
                {
                    continue;
                }

                if( level < itemStats.Rank )
                {
                    continue;
                }

                if( !itemStats.ShopBuy )
                {
                    continue;
                }

                if( t != (int)toolStats.ToolKind )
                {
                    continue;
                }

                GameObject instPrefab = Instantiate( product, parent.transform );

                Text[] texts = instPrefab.GetComponentsInChildren<Text>();
                texts[0].text = itemStats.Name;
                // Unlike the pawn and smith rows, this price has no currency suffix.
                texts[1].text = itemStats.Cost.ToString();
                
                Toggle toggleButton = instPrefab.GetComponent<Toggle>();
                toggleButton.group = group;

                SaleProductToggleButton saleToggleButton = instPrefab.GetComponent<SaleProductToggleButton>();
                saleToggleButton.ProductData = gobjList[i];
                saleToggleButton.TempData = ( ProductTempData )_productInfo.TempData;
                saleToggleButton.Owner = _productInfo.OwnerSerif;
                saleToggleButton.ProductKind = _productInfo.ItemKind;

                instPrefab.transform.SetParent( parent.transform );
            }
        }
    }
}
