/*
 * Asset holding the materials and counts and the money a room level-up costs.
 * changeCompositionList copies each entry, in order, into a new CompositionList.MaterialData list,
 * so the cost can be handled in the composition format.
 */
using UnityEngine;
using System.Collections.Generic;

public class MansionRoomLevelUpInfo : ScriptableObject {

	[SerializeField]
	List<MaterialData> _materialList;
	[SerializeField]
	int _money;

	public List<MaterialData> MaterialList {get{return _materialList;}}
	public int Money {get{return _money;}}


	[System.Serializable]
	public class MaterialData{
		[SerializeField]
		GameObject _material;
		[SerializeField]
		int _needNum;

		public GameObject Material{get{return _material;}}
		public int NeedNum{get{return _needNum;}}
	}

	/// <summary>
	/// CompositionListのClassのMaterialDataに変更して戻す
	/// </summary>
	/// <returns>The composition list.</returns>
	public List<CompositionList.MaterialData> changeCompositionList(){
		// A fresh list is built on each call, and an empty material list yields an empty result.
		List<CompositionList.MaterialData> list = new List<CompositionList.MaterialData>();
		for(int i=0;i < _materialList.Count;i++){
			MaterialData md = _materialList[i];
			CompositionList.MaterialData rm = new CompositionList.MaterialData(md.Material,md.NeedNum);
			list.Add(rm);
		}
		return list;
	}
}
