/*
 * Each time this object is enabled, it shows the chosen product's name; _tempData must be a
 * ProductTempData.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProductTitleText : MonoBehaviour {

	[SerializeField]
	BaseTempData		_tempData;

	Text _productNameText;

	void Awake(){
		_productNameText = this.gameObject.GetComponent<Text>();

	}
	void OnEnable(){
		ProductTempData temp = (ProductTempData)_tempData;
		_productNameText.text = temp.ProductName;
	}
}
