/*
 * Debug buttons that add or subtract the coin amount typed in _paymentText; int.Parse throws on
 * non-numeric text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyChangeButton : MonoBehaviour
{
	// 数値が入る
	[SerializeField]
	private Text _paymentText = null;
	
	public void clickUpButton()
	{
        PlayerStats.InstancePlayerStats.addCoin(int.Parse(_paymentText.text));
	}

	public void clickDownButton()
	{
        PlayerStats.InstancePlayerStats.addCoin(-(int.Parse(_paymentText.text)));
	}
}
