/*
 * On OK, it toggles the sibling VisibleGameObject, but only while a product is chosen.
 */
using UnityEngine;

public class ShopOKButton : MonoBehaviour {

	[SerializeField]
	ProductTempData _tempData;

	VisibleGameObject _visible;

	void Awake () {
		_visible = this.GetComponent<VisibleGameObject>();
	}

	public void clickOKButton(){
		if(!_tempData.ProductData)return;
		_visible.changeVisible();
	}
}
