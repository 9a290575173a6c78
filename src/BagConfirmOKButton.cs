/*
 * Equip button in the bag confirm dialog. It stores the chosen inventory index as the equipped
 * weapon or armor, reloads the tab for that kind and toggles the dialog's visibility. _tempData
 * and _visible come from the base class.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BagConfirmOKButton : BaseShopConfirmOKButton
{
	[SerializeField] private List<ShopProductKindTabButton>  	_tabList;		//　アイテムの列挙型

	[SerializeField] private BagTempData					_bagTemp;		//　バッグの一時データ

	/// <summary>
	//  装備するボタンを押したときの処理
	/// </summary>
	public void clickEquipmentButton()
	{
		int index  = _bagTemp.NewIndex;

		if( _tempData.ProductKind == ConstData.ITEM_KIND.WEAPON )
		{
			// BagItemToggleButton reads this key to decide which row shows the equipped mark.
			PlayerPrefs.SetInt( "EquipWeaponInventoryNum" , index );
		}

		if( _tempData.ProductKind == ConstData.ITEM_KIND.ARMOR )
		{
			PlayerPrefs.SetInt( "EquipArmorInventoryNum" , index );
		}

		// タブを読み込み直す
		_tabList[(int)_tempData.ProductKind].Select = false;
		// Clearing Select first lets changeProductKindTab run again on the tab that is already
		// selected. The tab list is indexed by ITEM_KIND's value.
		_tabList[(int)_tempData.ProductKind].changeProductKindTab( true );

		_visible.changeVisible();
	}
}
