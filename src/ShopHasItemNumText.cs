/*
 * Each time this object is enabled, it shows how many of the chosen product the bag holds; the
 * count is not updated while the object stays active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopHasItemNumText : MonoBehaviour {
	[SerializeField]
	BagHandler _bagHandler;
	[SerializeField]
	ProductTempData _tempData;

	Text _text;

	void Awake(){
		_text = this.GetComponent<Text>();
	}
	void OnEnable(){
		int num = _bagHandler.getBagItemNum(_tempData.ProductData,_tempData.ProductKind);
		_text.text = num.ToString();
	}
}
