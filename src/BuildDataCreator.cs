/*
 * Builds the list of entries that can be constructed each time the window is enabled. It reads the
 * player rank and asks BuildDataListScript for every rank group up to that rank. For each
 * BuildData not yet marked as built in BuildSaveData, it instantiates a row, stacks it downward,
 * hooks up tutorial handling and hands the data to the row's BuildDataKeeper. All rows share one
 * BuildTempData and one button list, so the row the player taps decides what the confirm window
 * shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BuildDataCreator : MonoBehaviour
{
	#region フィールド変数
	[SerializeField]
	private BuildDataListScript _buildList;

	[SerializeField]
	private GameObject _buildPrefab;
	[SerializeField]
	private GameObject _buildParent;

	[SerializeField]
	private BaseTempData _tempData;

	[SerializeField]
	private List<GameObject> _buildButtonList;

	[SerializeField]
	private List<GameObject> _buildSetList;

	[SerializeField]
	private GameTutorialBuildActor _tutorialBuild;

	private int _rank;
	#endregion フィールド変数

	#region 関数
	private void OnEnable()
	{
		_rank = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK);

		List<BuildDataListScript.BuildRankData> list = _buildList.getBuildDataList(_rank);
		if(list.Count <= 0) return;
		createBuildPrefabs(list);
	}

	private void createBuildPrefabs(List<BuildDataListScript.BuildRankData> list)
	{
		int offset = 0;
		for(int i = 0; i < list.Count; i++)
		{
			BuildDataListScript.BuildRankData data = list[i];
			int rank = data.Rank;
			for(int j = 0; j < data.BuildList.Count; j++)
			{
				BuildData bData = data.BuildList[j] as BuildData;
				// Save records are keyed by rank and by the index j within that rank's list. A
				// missing record is created here, so every listed build gets one.
				BuildSaveData.BuildData buildData = searchBuildSaveData(rank, j);

				if(buildData.Build) continue;
				// 建築されていなければ//

				int timeSpace = 0;
				// Rooms with a MansionHouseRoom carry its update time span; other builds keep 0.
				MansionHouseRoom house = bData.RoomObject.GetComponent<MansionHouseRoom>();
				if(house) timeSpace = house.UpdateTimeSpace;

				GameObject buildPrefab = GameObject.Instantiate(_buildPrefab, _buildParent.transform);
				buildPrefab.transform.SetParent(_buildParent.transform);

				setTutorialData(buildPrefab);

				Vector2 pos = buildPrefab.transform.localPosition;
				// offset counts only the rows actually shown, so built entries leave no gaps. For
				// example, the third shown row sits 240 units below the first.
				pos.y = pos.y - offset * 120;
				buildPrefab.transform.localPosition = pos;

				setWindowData(buildPrefab, bData, rank, j, timeSpace);
				updateBuildText(buildPrefab, bData);

				offset++;
			}
		}
	}

	private BuildSaveData.BuildData searchBuildSaveData(int rank, int index)
	{
		BuildSaveData.BuildData data = BuildSaveData.Instance.searchBuildData(rank, index);
		if(data == null) data = BuildSaveData.Instance.createBuildData(rank, index);
		return data;
	}

	private void setWindowData(GameObject prefab, BuildData buildData, int rank, int index, int timeSpace)
	{
		BuildDataKeeper keeper = prefab.GetComponent<BuildDataKeeper>();
		keeper.BuildData = buildData;
		keeper.TempData = _tempData as BuildTempData;
		keeper.ButtonList = _buildButtonList;

		keeper.Index = index;
		keeper.Rank = rank;
		keeper.TimeSpace = timeSpace;

		VisibleGameObject visible = prefab.GetComponent<VisibleGameObject>();
		// Tapping a row shows _buildSetList[1] and hides _buildSetList[0].
		visible.addVisibleObject(_buildSetList[1]);
		visible.addDisableObject(_buildSetList[0]);
	}

	private void updateBuildText(GameObject prefab, BuildData buildData)
	{
		Text buildText = prefab.transform.Find("BuildText").gameObject.GetComponent<Text>();
		buildText.text = buildData.Info;

		BuildDataKeeper keeper = prefab.GetComponent<BuildDataKeeper>();
		keeper.BuildName = buildData.Info;
	}

	private void setTutorialData(GameObject prefab)
	{
		int tutorial = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_TUTORIAL_BASE);
		// Until the tutorial passes the build step, each row's button is registered with the
		// tutorial actor. With several rows, BuildHouseButton ends up holding the last row
		// created.
		if(tutorial <= (int)ConstData.TUTORIAL_BASE.BUILD)
		{
			Button button = prefab.GetComponent<Button>();
			_tutorialBuild.BuildHouseButton = button;
			button.onClick.AddListener(_tutorialBuild.nextTutorial);
		}
	}
	#endregion 関数
}
