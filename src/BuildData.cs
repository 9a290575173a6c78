/*
 * Asset describing one buildable item: its description text, the materials and coin cost it needs,
 * the room prefab to place and its room kind. BuildMaterialData pairs a material prefab with the
 * count used up when building.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildData : ScriptableObject
{
	#region フィールド変数
	[MultilineAttribute, SerializeField]
	private string _info;

	[SerializeField]
	private List<BuildMaterialData> _materialList;

	[SerializeField]
	private int _money;

	[SerializeField]
	private GameObject _roomObject;

	[SerializeField]
	private ConstData.ROOM_KIND _detailKind;

	[System.Serializable]
	public class BuildMaterialData
	{
		[SerializeField]
		private GameObject _material;
		[SerializeField]
		private int _needNum;

		public GameObject Material { get { return _material; } }
		public int NeedNum { get { return _needNum; } }
	}
	#endregion フィールド変数

	#region プロパティ
	public string Info { get { return _info; } }
	public List<BuildMaterialData> MaterialList { get { return _materialList; } }
	public int Money { get { return _money; } }
	public GameObject RoomObject { get { return _roomObject; } }
	public ConstData.ROOM_KIND DetailKind { get { return _detailKind; } }
	#endregion プロパティ
}
