/*
 * Shop owner's speech for a window that sells several item kinds. changeOwnerSerif fills in the
 * "this item" line and the chosen product's stats, then shows only the speech bubble and stat
 * panel that fit the kind. Tools and materials show their info text. Weapons and armor show power
 * or defence, durability and element, and durability comes from the pawn component when one is
 * present.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class MultiProductOwnerSerif : BaseOwnerSerif {

	[SerializeField]
	ProductWindowInfo _productInfo;

	[SerializeField]
	List<Text>		_thisProductText;
	[SerializeField]
	List<Text>		_equipmentStatusList;

	[SerializeField]
	string			_tone;

	[SerializeField]
	string			_lastTone;

	PawnProductOwnerSerif _pawnSerif;

	void Awake(){
		_pawnSerif = this.GetComponent<PawnProductOwnerSerif>();
	}

	public override void changeOwnerSerif(){
		// _tempData must be a ProductTempData or this cast throws.
		ProductTempData temp = (ProductTempData)_tempData;
		GameObject product = temp.ProductData;
		// The first product text is the kind-specific line with the tone suffix, and the second is
		// the closing tone.
		_thisProductText[0].text = getThisProduct(_productInfo.ItemKind);

		_thisProductText[1].text = _lastTone;
		changeStatusSerif(product,_productInfo.ItemKind);
		viewOwnerSerif(true);
	}

	//必要なオブジェクトのみ表示する　多くのテキストがあるのでオーバーロード　引数のみでテキストの数制御は不可
	protected override void viewOwnerSerif(bool view){
		// Bubble 1 is for tools and materials and bubble 0 for weapons and armor. Status panel 0
		// is for weapons and panel 1 for everything else that is not a tool or material. When view
		// is false both stay -1, so nothing matches.
		int num = -1;
		int statusNum = -1;
		if(view){
			if(_productInfo.ItemKind == ConstData.ITEM_KIND.TOOL || _productInfo.ItemKind == ConstData.ITEM_KIND.MATERIAL){
				num = 1;
			}else{//武器か防具
				if(_productInfo.ItemKind == ConstData.ITEM_KIND.WEAPON){
					statusNum = 0;
				}else{
					statusNum = 1;
				}
				num = 0;
			}
		}
		for(int i=0;i < _serifList.Count;i++){
			bool isVisible = false;
			// The last bubble is visible in every case, shown or not.
			if(i == num || i == _serifList.Count - 1){
				isVisible = true;
			}
			_serifList[i].SetActive(isVisible);		//別の会話は消す
		}
		for(int i=0;i < _equipmentStatusList.Count;i++){
			bool isVisible = false;
			if(statusNum == i){
				isVisible = true;
			}
			_equipmentStatusList[i].gameObject.SetActive(isVisible);
		}

		for(int i=0;i < _thisProductText.Count;i++){
			_thisProductText[i].gameObject.SetActive(view);					//商品セリフの表示を切り替える
		}
		// The start text is the inverse of the product texts.
		_startText.SetActive(!view);
	}
		
	/// <summary>
	/// Kinds not listed get the fallback mystery-item line.
	/// </summary>
	private string getThisProduct(ConstData.ITEM_KIND kind){
		if(kind == ConstData.ITEM_KIND.WEAPON){
			return "このブキ"+_tone;
		}else if(kind == ConstData.ITEM_KIND.ARMOR){
			return "このボウグ"+_tone;
		}else if(kind == ConstData.ITEM_KIND.TOOL){
			return "このドウグ"+_tone;
		}else if(kind == ConstData.ITEM_KIND.MATERIAL){
			return "このソザイ"+_tone;
		}
		return "このなぞのもの"+_tone;
	}

	/// <summary>
	/// 選択した物のステータスセリフに変更
	/// </summary>
	/// <param name="product">Product.</param>
	/// <param name="kind">Kind.</param>
	private void changeStatusSerif(GameObject product,ConstData.ITEM_KIND kind){
		if(_productInfo.ItemKind == ConstData.ITEM_KIND.TOOL || _productInfo.ItemKind == ConstData.ITEM_KIND.MATERIAL){
			BaseItemStats stats = product.GetComponent<BaseItemStats>();
			_textList[3].text = stats.Info;
		}else if(_productInfo.ItemKind == ConstData.ITEM_KIND.WEAPON){
			WeaponStats stats = product.GetComponent<WeaponStats>();
			int maxDura = stats.MaxDurable;
			int pawnDura = maxDura;
			// Without a pawn component, current durability equals the maximum, so a maximum of 50
			// shows as "50/50".
			if(_pawnSerif){
				pawnDura = _pawnSerif.getPawnDurable();
			}
			_textList[0].text = stats._power.ToString();
			_textList[1].text = pawnDura.ToString()+"/"+maxDura.ToString();
			_textList[2].text = changeElementName(stats._elementType.ToString());
		}else if(_productInfo.ItemKind == ConstData.ITEM_KIND.ARMOR){
			ArmorStats stats = product.GetComponent<ArmorStats>();
			int maxDura = stats.MaxDurable;
			int pawnDura = maxDura;
			if(_pawnSerif){
				pawnDura = _pawnSerif.getPawnDurable();
			}
			_textList[0].text = stats._defence.ToString();
			_textList[1].text = pawnDura.ToString()+"/"+maxDura.ToString();
			_textList[2].text = changeElementName(stats._elementType.ToString());
		}
	}

}
