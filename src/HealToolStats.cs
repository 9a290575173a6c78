/*
 * Shop tool data for healing: an amount, which of poison, paralysis and confusion it clears, and
 * an effect. Using it passes itself and its inventory index to DungeonCtrl.ToolHeal.
 */
using UnityEngine;

/// <summary>回復ツールスタッツ</summary>
public class HealToolStats : BaseShopItemStats {

	/// <summary>回復量</summary>
	public int _healPoint;

	/// <summary>毒解除できるかどうか</summary>
	public bool _isPoisonVaccine;

	/// <summary>麻痺解除できるかどうか</summary>
	public bool _isParalyzeVaccine;

	/// <summary>混乱解除できるかどうか</summary>
	public bool _isConfusionVaccine;

	/// <summary>回復エフェクト</summary>
	public GameObject _healEffect;

	/// <summary>回復ツールを使用</summary>
	public void UseTool(int IndexNum) {
		DungeonCtrl.FindObjectOfType<DungeonCtrl>().ToolHeal(this, IndexNum);
	}
}
