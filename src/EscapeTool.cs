/*
 * Shop tool that hands its inventory index to DungeonCtrl's escape routine.
 */
using UnityEngine;

/// <summary>脱出ツールスタッツ</summary>
public class EscapeTool : BaseShopItemStats {


	/// <summary>脱出ツールを使用</summary>
	public void UseTool(int IndexNum) {
		
		DungeonCtrl.FindObjectOfType<DungeonCtrl>().EscapeTool(IndexNum);
	}
}
