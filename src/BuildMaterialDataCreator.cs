/*
 * Fills the material window for the build chosen in BuildTempData. It waits a frame at a time
 * until BuildData is set, then shows the coin cost and one row per material. It sets _create only
 * when the coins and every material suffice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildMaterialDataCreator : BaseMaterialDataCreator
{
	#region 関数
	protected override IEnumerator createMaterialDatas()
	{
		BuildTempData temp = _tempData as BuildTempData;

		while(true)
		{
			if(temp.BuildData == null)
			{
				yield return null;
				continue;
			}

			// Cleared before the checks so that a true value from an earlier listing does not
			// remain.
			_create = false;
			int size = temp.BuildData.MaterialList.Count;
			// コインの数更新
			bool coinResult = updateCoinInfo(temp.BuildData.Money);
			bool materialResult = createMaterialDataPrefab(size, temp.BuildData.MaterialList);

			if(coinResult && materialResult) _create = true;
			break;
		}
	}

	private bool createMaterialDataPrefab
	(int size, List<BuildData.BuildMaterialData> list)
	{
		bool result = true;
		for(int i = 0; i < size; i++)
		{
			BuildData.BuildMaterialData data = list[i];

			int useNum = data.NeedNum;

			// アイテムの名前取ってくる
			BaseItemStats stats = data.Material.GetComponent<BaseItemStats>();
			string name = stats.Name;

			// アイテムの所持数取ってくる
			ConstData.ITEM_KIND kind = getDataKind(data.Material);
			int haveNum = _bagHandler.getBagItemNum(data.Material, kind);

			// 生成
			GameObject materialPrefab = GameObject.Instantiate(_materialPrefab, _materialParent.transform);
			Vector2 pos = materialPrefab.transform.localPosition;
			// Each material row is placed 40 units below the previous one.
			pos.y = pos.y - i * 40;
			materialPrefab.transform.localPosition = pos;

			// Combined with &= so every row is still created and marked even after an earlier
			// shortfall.
			result &= setInfoToPrefab(materialPrefab, name, useNum, haveNum);
		}
		return result;
	}
	#endregion 関数
}
