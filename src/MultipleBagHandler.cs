/*
 * Casts a BagList to MultipleItemBagList to add, remove or count stacked items; passing any other
 * list type throws InvalidCastException.
 */
using UnityEngine;

public class MultipleBagHandler : MonoBehaviour {

	public void addMultipleItem(BagList list,GameObject item,int num,ConstData.ITEM_KIND kind){
		MultipleItemBagList multipleList = (MultipleItemBagList)list;
		multipleList.addMultipleItem(item,num,kind,true);
	}
	public void removeMultipleItem(BagList list,GameObject item,int num,ConstData.ITEM_KIND kind){
		MultipleItemBagList multipleList = (MultipleItemBagList)list;
		multipleList.removeMultipleItem(item,num,kind);
	}
	public int getMultipleItemNum(BagList list,GameObject item){
		MultipleItemBagList multipleList = (MultipleItemBagList)list;
		int index = multipleList.searchBagListIndex(item);
		// An item not in the bag counts as 0.
		if(index == -1)return 0;
		int itemNum = multipleList.getBag()[index].Num;
		return itemNum;
	}
	/// <summary>
	/// 指定されたアイテムの数が指定した数あるかどうか
	/// </summary>
	/// <returns><c>true</c>指定された数のアイテムがある<c>false</c> otherwise.</returns>
	/// <param name="list">List.</param>
	/// <param name="item">Item.</param>
	/// <param name="num">Num.</param>
	public bool isEnoughMultipleItem(BagList list,GameObject item,int num){
		int itemNum = getMultipleItemNum(list,item);
		Debug.Log("itemNum:"+itemNum+" Num:"+num+" item:"+item);
		// Having 3 and needing 5 returns false, and a request for 0 is always met.
		if(itemNum >= num){
			return true;
		}
		return false;
	}
}
