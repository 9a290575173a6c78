/*
 * Handles the buy click in a composition shop. With a product chosen, it asks the bag whether the
 * chosen composition quantity would overflow it. If it would, it opens the full-bag window;
 * otherwise it passes the click to the sibling ShopOKButton.
 */
using UnityEngine;

public class CompositionBuyButton : MonoBehaviour {

	//鍛冶屋のBagHandlerにアクセスイベントを送る
	[SerializeField]
	BagHandler _bagHandler;
	[SerializeField]
	ProductTempData _tempData;
	[SerializeField]
	GameObject _fullWindow;

	ShopOKButton _okButton;
	CompositionProductTempData _compTempData;
	void Awake(){
		_okButton = this.GetComponent<ShopOKButton>();
		_compTempData = _tempData.GetComponent<CompositionProductTempData>();
	}

	public void clickCompositionBuyButton(){
		if(!_tempData.ProductData)return;
		bool isOverBag = _bagHandler.isOverBag(_tempData.ProductData,_tempData.ProductKind,_compTempData.CompositionNum);
		if(isOverBag){
			_fullWindow.SetActive(true);
			return;
		}
		_okButton.clickOKButton();
	}
}
