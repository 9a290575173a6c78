/*
 * Shared holder for the build being chosen and placed. BuildDataKeeper fills in the build, name,
 * rank, index and time span, and BuildConfirmYesButton also reads Floor and Number from it.
 */
using UnityEngine;

public class BuildTempData : BaseTempData
{
	#region フィールド変数
	[SerializeField]
	private BuildData _buildData;
	[SerializeField]
	private string _buildName;
	[SerializeField]
	private int _rank;
	[SerializeField]
	private int _index;
	[SerializeField]
	private int _floor;
	[SerializeField]
	private int _number;
	[SerializeField]
	private int _timeSpace;
	#endregion フィールド変数
	
	#region プロパティ
	public BuildData BuildData { get { return _buildData; } set { _buildData = value; } }
	public string BuildName { get { return _buildName; } set { _buildName = value; } }
	public int Rank { get { return _rank; } set { _rank = value; } }
	public int Index { get { return _index; } set { _index = value; } }
	public int Floor { get { return _floor; } set { _floor = value; } }
	public int Number { get { return _number; } set { _number = value; } }
	public int TimeSpace { get { return _timeSpace; } set { _timeSpace = value; } }
	#endregion プロパティ

	#region 関数
	/// <summary>
	/// Resets the build to null, the name to empty and the indices to -1. BuildMaterialDataCreator
	/// then waits until a new BuildData is set.
	/// </summary>
	public void deleteTempData()
	{
		_buildData = null;
		_buildName = string.Empty;
		_rank = -1;
		_index = -1;
		_floor = -1;
		_number = -1;
		_timeSpace = 0;
	}
	#endregion 関数
}
