/*
 * Builds the inventory UI from four bag objects. Start caches each bag's list. The tool and
 * material tab methods re-read and sort their list by the bag's item index, then spawn one button
 * node per entry, while the weapon and armor methods spawn nodes carrying power or defence,
 * durability and element. Every tab method first broadcasts DeleteSelef to clear the shared
 * content area and marks its tab button. RemoveItem reads a position from the cached tool list, so
 * that list's order must match the order the buttons were built in.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerInventory : MonoBehaviour
{
	public WeaponBagList	 _weaponBag;
	public ArmorBagList	 	 _armorBag;
	public ToolBagList	 	 _toolBag;
	public MaterialBagList	 _materialBag;

	/// <summary>
	/// Cached bag contents: the tool and material lists are re-read with getBag whenever their tab
	/// is built, and the weapon and armor lists only in Start.
	/// </summary>
	public	List<MultipleItemBagList.MultipleItem> 			_toolList;
	public List<MultipleItemBagList.MultipleItem>			_materialList;
	public List<EquipmentBagList.DurableItem> 				_weaponList;
	public List<EquipmentBagList.DurableItem> 				_armorList;

	//アイテム欄のコンテント
	public GameObject _toolContent;
	public GameObject _toolNode;
	public GameObject _materialNode;

	//装備欄のコンテント
	public GameObject _equipContent;
	public GameObject _equipNode;
	
	//施設損傷リペア中Panel
	public GameObject _serviceWeapon;
	public GameObject _serviceArmor;

	public GameObject _testItem;

	private void Start()
	{
		//所持品切り替え用に格納
		_toolList = _toolBag.getBag();
		_weaponList = _weaponBag.getBag();
		_armorList = _armorBag.getBag();
		_materialList = _materialBag.getBag();
	}

	#region UIからの受付

	/// <summary>
	/// IndexNum is read against _toolList in the sorted order SetToolBagNode left it in when it
	/// assigned each button's _indexNum.
	/// </summary>
	public void RemoveItem(int IndexNum, int RemoveNum)
	{
		Debug.Log("RemoveItem");
		_toolBag.removeMultipleItem( _toolList[ IndexNum ].ItemObject, RemoveNum, ConstData.ITEM_KIND.TOOL );
	}

	#endregion

	#region インベントリ分閲覧

	//道具タブの中身を読み込み
	public void SetToolBagNode()
	{
		//格納している道具を更新
		_toolList = _toolBag.getBag();

		//コンテントの中身をすべて破棄
		_toolContent.transform.BroadcastMessage("DeleteSelef", SendMessageOptions.DontRequireReceiver);
		// Walks three parents up from the content to reach the Button_Tool tab, so this path fixes
		// the UI hierarchy depth.
		_toolContent.transform.parent.parent.parent.Find("Button_Tool").GetComponent<SelectTab>().SelectButton(true);

		//アイテムインデックス順にソートする
		Debug.Log( _toolList );
		Debug.Log( "どうぐのソートを行う" );
		// Subtraction orders entries by their position in the bag's item list; for example,
		// indexes 5 and 2 give 3, which places the second entry first.
		_toolList.Sort
		(
			( MultipleItemBagList.MultipleItem a, MultipleItemBagList.MultipleItem b )=>
			{
				return _toolBag.searchItemListIndex( a.ItemObject ) - _toolBag.searchItemListIndex( b.ItemObject );
			}
		);

		//ツールの所持品分を読み込む
		for(int i = 0; i < _toolList.Count; i++)
		{
			//Cont内にボタン作成
			GameObject ToolNode = Instantiate(_toolNode, _toolContent.transform);

			//生成したボタンのパラメーターをセット
			ToolItemButton ItemButton = ToolNode.GetComponent<ToolItemButton>();
			//ボタンに内容物を関連付ける
			ItemButton._indexNum = i;
			ItemButton._tool = _toolList[i].ItemObject;
			ItemButton._itemNum = _toolList[i].Num;
			// Only tools with a HealToolStats or RepairItem component are flagged usable in the
			// choice phase; the checks use UnityEngine.Object's conversion to bool for a missing
			// component.
			if(_toolList[i].ItemObject.GetComponent<HealToolStats>() || _toolList[i].ItemObject.GetComponent<RepairItem>())
			{
				ItemButton._enableUseInChoisePhase = true;
			}
		}

		//ツール欄ヘッドに位置調整
		_toolContent.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
	}
	
	//素材タブ
	public void SetMaterialBagNode()
	{
		// Shares the tool content area and the Button_Tool tab with SetToolBagNode and differs in
		// passing false to SelectButton.
		_materialList = _materialBag.getBag();
		//コンテントの中身をすべて破棄
		_toolContent.transform.BroadcastMessage("DeleteSelef", SendMessageOptions.DontRequireReceiver);
		_toolContent.transform.parent.parent.parent.Find("Button_Tool").GetComponent<SelectTab>().SelectButton(false);
		Debug.Log( "そざいのソートを行う" );
		_materialList.Sort
		(
			( MultipleItemBagList.MultipleItem a, MultipleItemBagList.MultipleItem b )=>
			{
				return _materialBag.searchItemListIndex( a.ItemObject ) - _materialBag.searchItemListIndex( b.ItemObject );
			}
		);
		
		//ツールの所持品分を読み込む
		for(int i = 0; i < _materialList.Count; i++)
		{
			//Cont内にボタン作成
			GameObject ToolNode = Instantiate(_materialNode, _toolContent.transform);
			
			//生成したボタンのパラメーターをセット
			ToolItemButton ItemButton = ToolNode.GetComponent<ToolItemButton>();
			//ボタンに内容物を関連付ける
			ItemButton._indexNum = i;
			ItemButton._tool = _materialList[i].ItemObject;
			ItemButton._itemNum = _materialList[i].Num;
			// Material nodes are built non-interactable, so they list materials but cannot be
			// pressed.
			ToolNode.GetComponent<Button>().interactable = false;
		}
		//ツール欄ヘッドに位置調整
		_toolContent.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
	}

	//装備タブ
	public void SetWeaponBagNode()
	{
		// The weapon list is not re-read from the bag here; the tab shows whatever _weaponList
		// holds, which is set in Start.
		for( var i = 0 ; i < _weaponList.Count ; ++ i )
		{
			Debug.Log( _weaponList[i].ItemObject.name );
		}
		//コンテントの中身をすべて破棄
		_equipContent.transform.BroadcastMessage("DeleteSelef", SendMessageOptions.DontRequireReceiver);
		_equipContent.transform.parent.parent.parent.Find("Button_Weapon").GetComponent<SelectTab>().SelectButton(true);
		for(int i = 0; i < _weaponList.Count; i++)
		{
			//Cont内にボタン作成
			GameObject ItemNode = Instantiate(_equipNode, _equipContent.transform);
			
			//生成したボタンのパラメーターをセット
			EquipItemButton ItemButton = ItemNode.GetComponent<EquipItemButton>();
			//ボタンに内容物を関連付ける
			ItemButton._indexNum = i;
			ItemButton._tool = _weaponList[i].ItemObject;
			// Weapon nodes carry WeaponStats power and element, with the element enum stored as
			// its integer value.
			ItemButton._performanceNum = _weaponList[i].ItemObject.GetComponent<WeaponStats>()._power;
			ItemButton._durableNum = _weaponList[i].Durable;
			ItemButton._isWeapon = true;
			ItemButton._elementNum = (int)_weaponList[i].ItemObject.GetComponent<WeaponStats>()._elementType;
		}
	}
	public void SetArmorBagNode()
	{
		//コンテントの中身をすべて破棄
		_equipContent.transform.BroadcastMessage("DeleteSelef", SendMessageOptions.DontRequireReceiver);
		_equipContent.transform.parent.parent.parent.Find("Button_Armor").GetComponent<SelectTab>().SelectButton(false);
		for(int i = 0; i < _armorList.Count; i++)
		{
			//Cont内にボタン作成
			GameObject ItemNode = Instantiate(_equipNode, _equipContent.transform);
			
			//生成したボタンのパラメーターをセット
			EquipItemButton ItemButton = ItemNode.GetComponent<EquipItemButton>();
			//ボタンに内容物を関連付ける
			ItemButton._indexNum = i;
			ItemButton._tool = _armorList[i].ItemObject;
			// Armor nodes mirror the weapon nodes, using ArmorStats defence and setting _isWeapon
			// to false.
			ItemButton._performanceNum = _armorList[i].ItemObject.GetComponent<ArmorStats>()._defence;
			ItemButton._durableNum = _armorList[i].Durable;
			ItemButton._isWeapon = false;
			ItemButton._elementNum = (int)_armorList[i].ItemObject.GetComponent<ArmorStats>()._elementType;
		}
	}
	#endregion
}
