/*
 * Keeps the enter button handed in through EnterButton and forwards a shop window to it;
 * EnterButton must be set before enterMansion is called.
 */
using UnityEngine;

public class MansionEnterAccessor : MonoBehaviour {

	//shop_calc_windowの入室ボタンに呼び出しアクセサを設定
	MansionEnterButton _enterButton;
	public MansionEnterButton EnterButton{
		set{ _enterButton = value;	}
	}
	//shop_calc_windowの入室関数
	public void enterMansion(GameObject window){
		_enterButton.ShopWindow = window;
	}
}
