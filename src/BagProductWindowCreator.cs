/*
 * Fills a shop product window with one toggle entry for each item in the bag list that matches the
 * selected item kind. createProducts first clears the old-equipment pair in the shared
 * BagTempData, then picks the bag list for that kind. Weapons and armor go through a durability
 * path; tools and materials go through a count path ordered by ItemIndex. Both paths end in
 * createProductPrefab, which instantiates the product prefab under the configured parent and wires
 * up its toggle components.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BagProductWindowCreator : BaseProductWindowCreator
{
	#region フィールド変数
	[SerializeField]
	private BagTempData _bagTempData;
	#endregion フィールド変数

	#region メソッド
	public override void createProducts()
	{
		// Cleared before building so that the old equipment and durability of an earlier selection
		// do not carry over into this window.
		_bagTempData.OldEquipment = null;
		_bagTempData.OldDurable = 0;

		BagList bag = getBagList(_productInfo.ItemKind);
		if(! bag) { Debug.LogError("鞄の種類がない!"); return; }

		if(_productInfo.ItemKind == ConstData.ITEM_KIND.WEAPON ||
		   _productInfo.ItemKind == ConstData.ITEM_KIND.ARMOR)
		{
			createEquipmentProduct(bag as EquipmentBagList);
		}
		else
		{
			createMultipleProduct(bag as MultipleItemBagList);
		}
	}
	#endregion メソッド

	#region プライベート関数
	/// <summary>
	/// ItemLists is read in a fixed order by kind: 0 weapon, 1 armor, 2 tool, 3 material. Any other
	/// kind returns null, which createProducts logs before stopping.
	/// </summary>
	private BagList getBagList(ConstData.ITEM_KIND kind)
	{
		if(kind == ConstData.ITEM_KIND.WEAPON) return _productInfo.ItemLists[0] as BagList;
		if(kind == ConstData.ITEM_KIND.ARMOR) return _productInfo.ItemLists[1] as BagList;
		if(kind == ConstData.ITEM_KIND.TOOL) return _productInfo.ItemLists[2] as BagList;
		if(kind == ConstData.ITEM_KIND.MATERIAL) return _productInfo.ItemLists[3] as BagList;
		return null;
	}

	private void createEquipmentProduct(EquipmentBagList bag)
	{
		List<EquipmentBagList.DurableItem> list = bag.getBag();
		// The bag slot i becomes the entry's Index, so skipped null or statless slots still leave
		// each created entry's index matching its position in the bag.
		for(int i = 0; i < list.Count; i++)
		{
			EquipmentBagList.DurableItem data = list[i];
			if(data == null) continue;
			BaseItemStats item = data.ItemObject.GetComponent<BaseItemStats>();
			if(! item) continue;

			// -1 means there is no maximum; createProductPrefab then shows a plain count instead
			// of a durability fraction.
			int maxDurable = -1;
			if(_productInfo.ItemKind == ConstData.ITEM_KIND.WEAPON)
			{
				WeaponStats s = item.GetComponent<WeaponStats>();
				maxDurable = s.MaxDurable;
			}
			else if(_productInfo.ItemKind == ConstData.ITEM_KIND.ARMOR)
			{
				ArmorStats s = item.GetComponent<ArmorStats>();
				maxDurable = s.MaxDurable;
			}

			createProductPrefab(item.Name, item.gameObject, i, data.Durable, maxDurable);
		}
	}

	private void createMultipleProduct(MultipleItemBagList bag)
	{
		List<MultipleItemBagList.MultipleItem> list = bag.getBag();
		int beforeIndex = -1;
		MultipleItemBagList.MultipleItem searchData = null;
		// This is a selection by ItemIndex: each pass picks the smallest ItemIndex greater than
		// the previous pass's pick. For example, ItemIndex values 5, 2, 9 are picked as 2, 5, 9.
		// Because i advances only after an entry is created, it holds the rank in that order, not
		// the list position.
		for(int i = 0; i < list.Count; )
		{
			// This is the ceiling for the search, so an ItemIndex of 999 or more is never picked.
			int minIndex = 999;
			for(int j = 0; j < list.Count; j++)
			{
				MultipleItemBagList.MultipleItem data = list[j];
				if(data == null) continue;
				if(minIndex > data.ItemIndex && beforeIndex < data.ItemIndex)
				{
					minIndex = data.ItemIndex;
					searchData = data;
				}
			}
			beforeIndex = minIndex;
			BaseItemStats item = searchData.ItemObject.GetComponent<BaseItemStats>();
			if(! item) continue;

			createProductPrefab(item.Name, item.gameObject, i, searchData.Num);
			i++;
		}
	}

	private void createProductPrefab(string name, GameObject productData, int index, int durable = -1, int maxDurable = -1)
	{
		GameObject parent = _productInfo.Parent;
		GameObject prefab = _productInfo.Product;
		ToggleGroup group = parent.GetComponent<ToggleGroup>();

		GameObject product = Instantiate(prefab, parent.transform);
		// Relies on the order of the Text children in the prefab: the first holds the name, the
		// second the amount.
		Text[] texts = product.GetComponentsInChildren<Text>();
		texts[0].text = name;
		// Counts are shown with the suffix "コ", for example "3コ". Equipment is shown as
		// "durable/max", for example "12/30".
		if(maxDurable == -1)
			texts[1].text = durable.ToString() + "コ";
		else
			texts[1].text = durable + "/" + maxDurable;

		Toggle toggle = product.GetComponent<Toggle>();
		toggle.group = group;

		PawnSaleProductToggleButton button = product.GetComponent<PawnSaleProductToggleButton>();
		button.TempData = _productInfo.TempData.GetComponent<DurableProductTempData>();
		button.Durable = durable;
		button.MaxDurable = maxDurable;

		BagItemToggleButton bagToggle = product.GetComponent<BagItemToggleButton>();
		bagToggle.ProductData = productData;
		bagToggle.TempData = _productInfo.TempData as ProductTempData;
		bagToggle.Owner = _productInfo.OwnerSerif;
		bagToggle.ProductKind = _productInfo.ItemKind;
		bagToggle.Index = index;

		product.transform.SetParent(parent.transform);
	}
	#endregion プライベート関数
}
