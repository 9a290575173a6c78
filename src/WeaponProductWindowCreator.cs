/*
 * Fills the weapon shop list from the ItemList at the WEAPON index, ordered by rank. The outer
 * loop walks ranks 1 up to the shop level, and each pass adds the buyable weapons of exactly that
 * rank. Weapons ranked above the level or below 1 are never listed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WeaponProductWindowCreator : BaseProductWindowCreator
{
    public override void createProducts()
    {
        GameObject parent = _productInfo.Parent;
        GameObject product = _productInfo.Product;

        ToggleGroup group = parent.GetComponent<ToggleGroup>();

        ItemList itemList = _productInfo.ItemLists[(int)ConstData.ITEM_KIND.WEAPON] as ItemList;
        List<GameObject> gobjList = itemList.WeaponList;
        int level = _productInfo.Level;

        // A level of 0 or less adds nothing; level 3 lists the rank 1 weapons, then rank 2, then
        // rank 3.
        for( int r = 1; r <= level; r++ )
        {
            for( int i = 0; i < gobjList.Count; i++ )
            {
                if( !gobjList[i] )
                {
                    continue;
                }

                WeaponStats wStats = gobjList[i].GetComponent<WeaponStats>();
                if( !wStats )
                {
                    continue;
                }

                if( r != wStats.Rank )
                {
                    continue;
                }

                if( !wStats.ShopBuy )
                {
                    continue;
                }

                GameObject instPrefab = Instantiate( product, parent.transform );

                Text[] texts = instPrefab.GetComponentsInChildren<Text>();
                texts[0].text = wStats.Name;
                texts[1].text = wStats.Cost.ToString();
                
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
