/*
 * Holds the product picked in a shop window: its prefab, kind, name and price. Setting ProductData
 * copies the name and cost from its BaseItemStats when it has one, and otherwise keeps the
 * previous name and value. removeTempData clears everything but the kind.
 */
using UnityEngine;

public class ProductTempData : BaseTempData {

	[SerializeField]
	string	_productName;

	[SerializeField]
	int		_productValue;

	[SerializeField]
	GameObject _productData;

	[SerializeField]
	ConstData.ITEM_KIND _productKind;

	public string ProductName{get{return _productName;}}
	public int ProductValue{
		get{return _productValue;}
		set{_productValue = value;}
	}
	public GameObject ProductData{
		get{return _productData;}
		set{
			_productData = value;
			// ProductValue can be overwritten after this, so a price set before choosing the
			// product is replaced by the item's cost.
			BaseItemStats it = _productData.GetComponent<BaseItemStats>();
			if(it){
				_productName = it.Name;
				_productValue = it.Cost;
			}
		}
	}

	public ConstData.ITEM_KIND ProductKind{
		get{return _productKind;}
		set{
			_productKind = value;
		}
	}

	public void removeTempData(){
		_productName = string.Empty;
		_productValue = 0;
		_productData = null;
	}
}
