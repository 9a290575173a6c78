/*
 * Per-row store filled in by BuildDataCreator. When tapped, it copies its build, name, rank, index
 * and time span into the shared BuildTempData, picks the button set for a floor or a room, and
 * toggles visibility.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildDataKeeper : MonoBehaviour
{
	#region フィールド変数
	[SerializeField]
	private BuildData _buildData;
	private string _buildName;
	private BuildTempData _tempData;
	
	private List<GameObject> _buttonList;

	private int _rank = 0;
	private int _index = 0;
	private int _timeSpace = 0;

	private VisibleGameObject _visible;
	#endregion フィールド変数
	
	#region プロパティ
	public BuildData BuildData { set { _buildData = value; } }
	public string BuildName { set { _buildName = value; } }
	public BuildTempData TempData { set { _tempData = value; } }
	public List<GameObject> ButtonList { set { _buttonList = value; } }
	public int Rank { set { _rank = value; } }
	public int Index { set { _index = value; } }
	public int TimeSpace { set { _timeSpace = value; } }
	#endregion プロパティ
	
	#region 関数
	private void Awake()
	{
		_visible = GetComponent<VisibleGameObject>();
	}

	public void clickBuildMaterialConfirm()
	{
		// 情報の引き渡し
		_tempData.BuildData = _buildData;
		_tempData.BuildName = _buildName;
		_tempData.Rank = _rank;
		_tempData.Index = _index;
		_tempData.TimeSpace = _timeSpace;

		// 床なら
		bool floor = _buildName.Contains("階");
		if (floor)
		{
			changeButtonActive(false);
		}
		else
		{
			changeButtonActive(true);
		}

		_visible.changeVisible();
	}

	private void changeButtonActive(bool visible)
	{
		// Exactly one button is active: _buttonList[0] for rooms and _buttonList[1] for floors.
		_buttonList[0].SetActive(visible);
		_buttonList[1].SetActive(!visible);
	}
	#endregion 関数
}
