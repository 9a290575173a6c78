/*
 * Asset that groups build data by the player rank that unlocks them.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildDataListScript : ScriptableObject
{
	#region フィールド変数
	[SerializeField]
	private List<BuildRankData> _buildDataList;
	#endregion フィールド変数

	#region 関数
	/// <summary>
	/// ランクに応じた建築データのリストを取得する
	/// </summary>
	public List<BuildRankData> getBuildDataList(int rank)
	{
		// Returns every group whose Rank is less than or equal to rank, in stored order. For
		// example, groups of rank 0, 1 and 3 with rank 2 give the first two. A negative rank logs
		// an error and returns the empty list.
		List<BuildRankData> list = new List<BuildRankData>();
		int size = _buildDataList.Count;
		if(rank < 0)
		{
			Debug.LogError("建築データランクのIndex範囲外!");
			return list;
		}

		for(int i = 0; i < size; i++)
		{
			if(_buildDataList[i].Rank <= rank) list.Add(_buildDataList[i]);
		}
		return list;
	}
	#endregion 関数
	
	#region クラス
	[System.Serializable]
	public class BuildRankData
	{
		[SerializeField]
		private int _rank;

		[SerializeField]
		private List<ScriptableObject> _buildList;

		public List<ScriptableObject> BuildList { get { return _buildList; } }
		public int Rank { get { return _rank; } }
	}
	#endregion クラス
}
