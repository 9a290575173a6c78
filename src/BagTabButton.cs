/*
 * Tab button for one bag item kind. On click it shows the equipment button only for the weapon and
 * armor tabs, then switches tabs through the ShopProductKindTabButton on the same object, which is
 * fetched in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagTabButton : MonoBehaviour
{
	#region フィールド変数
	[SerializeField]
	private ConstData.ITEM_KIND _itemKind;
	[SerializeField]
	private GameObject _equipmentButton;

	private ShopProductKindTabButton _shopTabButton;
	#endregion フィールド変数

	#region 関数
	private void Awake()
	{
		_shopTabButton = GetComponent<ShopProductKindTabButton>();
	}

	public void clickBagTabButton()
	{
		if(_itemKind == ConstData.ITEM_KIND.WEAPON ||
		   _itemKind == ConstData.ITEM_KIND.ARMOR)
			_equipmentButton.SetActive(true);
		else
			_equipmentButton.SetActive(false);

		_shopTabButton.changeProductKindTab(true);
	}
	#endregion 関数
}
