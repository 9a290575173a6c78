/*
 * Fills a shop window with every item of one kind, each offered for free. createProducts picks the
 * weapon, armor, tool or material list from the first ItemList in _productInfo. It then builds one
 * toggle per item under the parent, joins it to the parent's ToggleGroup and wires it to the
 * shared ProductTempData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FreeProductWindowCreator : BaseProductWindowCreator 
{
	public override void createProducts()
	{
		List<GameObject> itemList = getItemList(_productInfo.ItemKind);
		if(itemList == null)
		{
			Debug.LogError("アイテムリストがない!");
			return;
		}

		for(int i=0; i < itemList.Count; i++)
		{
			BaseItemStats item = itemList[i].GetComponent<BaseItemStats>();
			createProductPrefab(item.Name, itemList[i]);
		}
	}

	private List<GameObject> getItemList(ConstData.ITEM_KIND kind)
	{
		ItemList itemList = _productInfo.ItemLists[0] as ItemList;

		if(kind == ConstData.ITEM_KIND.WEAPON)
		{
			return itemList.WeaponList;
		}
		else if(kind == ConstData.ITEM_KIND.ARMOR)
		{
			return itemList.ArmorList;
		}
		else if(kind == ConstData.ITEM_KIND.TOOL)
		{
			return itemList.ToolList;
		}
		else
		{
			// Any kind other than weapon, armor or tool falls through to the material list.
			return itemList.MaterialList;
		}
	}

	private void createProductPrefab(string name, GameObject productData)
	{
		GameObject parent = _productInfo.Parent;
		GameObject product = _productInfo.Product;

		ToggleGroup tg = parent.GetComponent<ToggleGroup>();

		// プレハブ生成
        GameObject prod = GameObject.Instantiate(product, parent.transform);
		
		Text[] productText= prod.GetComponentsInChildren<Text>();
		// The product prefab needs at least two Text children: the first in hierarchy order gets
		// the name, and the second gets the price, shown as 0.
		productText[0].text = name;
		productText[1].text = "0"; //売値

		Toggle toggle = prod.GetComponent<Toggle>();
		toggle.group = tg;

		SaleProductToggleButton but = prod.GetComponent<SaleProductToggleButton>();
		but.TempData = _productInfo.TempData.GetComponent<ProductTempData>();
		but.Owner = _productInfo.OwnerSerif;
        but.ProductKind = _productInfo.ItemKind; 
        but.ProductData = productData;

		// 無料販売用ボタン
		FreeSaleProductToggleButton free = prod.GetComponent<FreeSaleProductToggleButton>();
		free.TempData = _productInfo.TempData.GetComponent<ProductTempData>();

		// フロアに入れる
		prod.transform.SetParent(parent.transform);
	}
}
