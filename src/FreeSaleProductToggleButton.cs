/*
 * Free-sale toggle: it forwards each change to SaleProductToggleButton, then forces the product
 * value to 0 while the toggle is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeSaleProductToggleButton : MonoBehaviour 
{
	[SerializeField] ProductTempData _tempData = null;
	public ProductTempData TempData
	{
		set{ _tempData = value;}
	}

	private Toggle _toggle = null;
	private SaleProductToggleButton _saleButton= null;

	private void Awake()
	{
		_toggle = GetComponent<Toggle>();
		_saleButton = GetComponent<SaleProductToggleButton>();
	}

	public void changeFreeProduct(bool on)
	{
		// 0の場合もあるので
		_saleButton.changeSaleProduct(on);
		if(false == _toggle.isOn)
		{
			return;
		}
		// This is written after the forwarded call, so 0 is the last value this handler leaves.
		_tempData.ProductValue = 0;
	}
}
