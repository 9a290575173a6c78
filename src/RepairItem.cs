/*
 * A repair item that passes its weapon-repair flag, its effect object and the given slot index to
 * the scene's DungeonCtrl.RepairTool.
 */
using UnityEngine;

/**
 * 個々の修復素材の管理
 */
public class RepairItem : BaseShopItemStats {
    public bool _isWeaponRepair;        //武器の修理に使えるか
    public GameObject Effect;           //修理するときのエフェクト
	
    /**
     * アイテム使用
     */
    public void UseTool(int IndexNum) {
        DungeonCtrl Ctrl = FindObjectOfType<DungeonCtrl>();
        Ctrl.RepairTool(_isWeaponRepair, Effect,IndexNum);
    }
}
