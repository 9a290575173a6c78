/*
 * Fills the composition shop's product panel for the item kind in _productInfo. It picks the
 * weapon, armor or tool recipe list from the first asset in ItemLists, filters that list, and
 * creates one toggle panel per recipe the player's level allows. Tools are grouped by ToolKind,
 * while equipment is walked in reverse list order. Each panel's toggle components are given the
 * recipe's materials, yield count, shared temp data and the material window creator. The sale
 * toggle later uses these to fill the temp data and draw the material list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompositionProductWindowCreator :BaseProductWindowCreator {
    [SerializeField]
    private CompositionMaterialWindowCreator _materialCreator;

    public override void createProducts() {
        // Kinds other than weapon, armor or tool get an empty list, so no panels are created.
        List<CompositionList.CompositionData> compList = getCompositionList(_productInfo.ItemKind);
        if(_productInfo.ItemKind == ConstData.ITEM_KIND.TOOL) {
            sortToolList(compList);
        }
        else {
            sortEquipmentList(compList);
        }
    }

    private void sortEquipmentList(List<CompositionList.CompositionData> compList) {
        int level = _productInfo.Level;
        // Walks from the end of the list, so panels appear in reverse asset order.
        for(int i = compList.Count - 1; i >= 0; i--) {
            if(compList[i] == null) {
                continue;
            }

            CompositionItemStats data = compList[i].CompositionObject;
            int num = compList[i].CompositionNum;

            // Entries without a product object or without shop stats are skipped rather than
            // throwing.
            if(!data)
                continue;

            BaseShopItemStats stats = compList[i].CompositionObject.gameObject.GetComponent<BaseShopItemStats>();
            if(!stats)
                continue;

            // A recipe appears only when its CompositionRank is no higher than the shop level. For
            // example, at level 3 a rank-4 recipe is hidden.
            if(level < data.CompositionRank) {
                continue;
            }

            createProductPrefab(compList[i], stats.Name);
        }
    }

    private void sortToolList(List<CompositionList.CompositionData> compList) {
        int level = _productInfo.Level;

        // The outer loop orders tools by ToolKind values 0 through 4. All kind-0 tools come first
        // in list order, then kind 1, and so on. A tool whose kind casts to 5 or more is never
        // shown.
        int size = 5;
        for(int i = 0; i < size; i++) {
            for(int j = 0; j < compList.Count; j++) {
                if(compList[j] == null) {
                    continue;
                }

                CompositionItemStats baseData = compList[j].CompositionObject;
                // An unassigned or destroyed CompositionObject is skipped by the check below.
                ToolStats data = baseData ? baseData.gameObject.GetComponent<ToolStats>() : null;

                if(!baseData || !data)
                    continue;

                BaseShopItemStats stats = compList[j].CompositionObject.gameObject.GetComponent<BaseShopItemStats>();
                if(!stats)
                    continue;

                if(level < baseData.CompositionRank) {
                    continue;
                }

                if(data.ToolKind != (ToolStats.ToolStatsKind)i) {
                    continue;
                }

                createProductPrefab(compList[j], stats.Name);
            }
        }
    }

    /// <summary>
    /// The product prefab must carry a Toggle, SaleProductToggleButton and
    /// CompositionSaleProductToggleButton, and at least one Text. The parent must carry a
    /// ToggleGroup so that only one recipe can be selected at a time.
    /// </summary>
    private void createProductPrefab(CompositionList.CompositionData compData, string name) {
        GameObject parent = _productInfo.Parent;
        GameObject product = _productInfo.Product;
        ToggleGroup group = parent.GetComponent<ToggleGroup>();

        int num = compData.CompositionNum;

        //商品パネルを生成
        GameObject panel = GameObject.Instantiate(product, parent.transform);
        Text[] texts = panel.GetComponentsInChildren<Text>();
        texts[0].text = name;
        // Appends the yield when it is above one. For example, a count of 3 appends "3個", while a
        // single-copy recipe shows only the name.
        if(num > 1) texts[0].text += num + "個";

        Toggle toggle = panel.GetComponent<Toggle>();
        toggle.group = group;

        SaleProductToggleButton saleProduct = panel.GetComponent<SaleProductToggleButton>();
        saleProduct.ProductData = compData.CompositionObject.gameObject;
        saleProduct.TempData = (ProductTempData)_productInfo.TempData;
        saleProduct.Owner = _productInfo.OwnerSerif;
        saleProduct.ProductKind = _productInfo.ItemKind;

        CompositionSaleProductToggleButton cSaleProduct = panel.GetComponent<CompositionSaleProductToggleButton>();
        cSaleProduct.MaterialCreator = _materialCreator;
        cSaleProduct.MaterialList = compData.NeedMaterialList;
        // Every panel shares the same temp data component, which holds whichever recipe was
        // toggled on last.
        cSaleProduct.TempData = _productInfo.TempData.GetComponent<CompositionProductTempData>();
        cSaleProduct.CompositionNum = num;

        panel.transform.SetParent(parent.transform);
    }



    private List<CompositionList.CompositionData> getCompositionList(ConstData.ITEM_KIND kind) {
        // Only the first entry of ItemLists is read, and it is assumed to be a CompositionList.
        CompositionList list = _productInfo.ItemLists[0] as CompositionList;
        if(kind == ConstData.ITEM_KIND.WEAPON) {
            return list.WeaponList;
        }
        else if(kind == ConstData.ITEM_KIND.ARMOR) {
            return list.ArmorList;
        }
        else if(kind == ConstData.ITEM_KIND.TOOL) {
            return list.ToolList;
        }

        return new List<CompositionList.CompositionData>();
    }
}
