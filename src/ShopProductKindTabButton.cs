/*
 * Switches a shop window to this tab's item kind when its toggle turns on. It clears the listed
 * product items, rebuilds them through the creator, resets the owner's speech to the start line
 * and clears the chosen product. _select stops a rebuild from repeating while the toggle stays on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopProductKindTabButton : MonoBehaviour {

	[SerializeField]
	ProductWindowInfo	_productInfo;
	[SerializeField]
	ConstData.ITEM_KIND	_productKind;
	[SerializeField]
	List<GameObject> _prefabParentList;
	[SerializeField]
	BaseProductWindowCreator _creator;

	[SerializeField]
	List<GameObject> _serifList;
	[SerializeField]
	GameObject _startSerif;

	[SerializeField]
	ProductTempData _tempData;

	[SerializeField]
	bool _select;
	public bool Select{
		set{_select = value;}
	}

	Toggle _toggle;

	void Awake () {
		_toggle = this.GetComponent<Toggle>();
	}

	public void changeProductKindTab(bool on){

		//オンで選択されていない時：販売物が変更されるとき
		if(_toggle.isOn && !_select){
			//表示する販売物ウィンドウを変更
			_productInfo.ItemKind = _productKind;
			//表示している物を一旦消す
			allDeletePrefab();
			//再度表示する
			_creator.createProducts();
			//店番の会話を消す
			disableSerif();
			//選択後に販売物の種類を変更すると不具合が起きるため一時データを削除
			_tempData.removeTempData();
			// The kind is set after removeTempData, which leaves the kind alone, so the temp data
			// matches the new tab.
			_tempData.ProductKind = _productKind;
			_select = true;
		}
		//未選択の時は変更フラグを立たせる
		if(!_toggle.isOn){
			_select = false;
		}
	}
	/// <summary>
	/// 指定したプレハブ親以下をすべて削除
	/// </summary>
	private void allDeletePrefab(){
		for(int i=0;i < _prefabParentList.Count;i++){
			foreach(Transform child in  _prefabParentList[i].transform){
				Destroy(child.gameObject);
			}
		}
	}
	/// <summary>
	/// 店番の会話を無効にして、最初の会話を有効にする
	/// </summary>
	private void disableSerif(){
		for(int i=0;i<_serifList.Count;i++){
			_serifList[i].SetActive(false);
		}
		_startSerif.SetActive(true);
	}
}
