/*
 * Applies a rank chosen on the counter by rebuilding save data as if the game had reached that
 * rank. On click it rejects a zero or too-high counter, rewrites mission saves with every mission
 * of the lower ranks cleared, and rewrites build and room saves from the build lists. It then
 * stores the rank in PlayerStats and PlayerPrefs, toggles the panel's visibility, enables the
 * MissionCreator, clears _topImage's children and rebuilds the floors from the saved floor count.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankChangeOKButton : MonoBehaviour 
{
	[SerializeField] private RankChangeCounterOver _counterOver = null;
	[SerializeField] private MissionRankList _missionList =null;
	[SerializeField] private BuildDataListScript _buildList = null;
    [SerializeField] private MissionCreator _missionCreator = null;
    [SerializeField] private GameObject _topImage = null;
    [SerializeField] private MansionFloorCreator _floorCreator = null;

    // ランクを見える状態か
    private VisibleGameObject _visible = null;
	// ランク情報を保存する為の建物取得
	[SerializeField] private int _buildLevel = 1;

    public GameObject TopImage
    {
        set { _topImage = value; }
    }

    private void Awake()
	{
		_visible = GetComponent<VisibleGameObject>();
	}

	public void clickRankChangeButton()
	{
		// ランクアップ
		if(_counterOver.isRankOver() > 0)
		{
			return;
		}
		// カウンター取得
		int rank = _counterOver.getCounterNum();
		//　現在ランクからのミッションセーブデータを作成
		updateMissionSaveData(rank);
		// 建物のためのデータ取得
		int floorNum = updateBuildSaveData(rank);
		// ランク更新
		PlayerStats.InstancePlayerStats.rankReset(rank);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, rank);

		// ScrollViewから)進捗状況を出力してゲームを開始プロセス
		_visible.changeVisible();
        _missionCreator.gameObject.SetActive(true);

		// プレハブ消す
		foreach(Transform tr in _topImage.transform)
		{
			Destroy(tr.gameObject);
		}

		_floorCreator.createAllFloor(floorNum);
	}

	// ミッションセーブデータ作成
	private void updateMissionSaveData(int rank)
	{
		MissionSaveData.Instance.Delete();

		// Ranks below the chosen one are filled: rank 3 creates cleared missions for ranks 1 and
		// 2, and rank 1 creates none.
		for(int i=0; i<(rank-1); i++)
		{
			MissionRankList.MissionListData mission = _missionList.getMission(i+1);
			// 全ミッションをクリア状態にしたい
			for(int j=0; j<mission.MissionList.Count; j++)
			{
				BaseMissionData miss = mission.MissionList[j] as BaseMissionData;
				MissionSaveData.MissionData savedMission =MissionSaveData.Instance.createMission(i+1,j,miss.MaxNum);
				savedMission.Clear=true;
			}
		}
		MissionSaveData.Instance.Save();
	}

	// ランク情報を元に建物&セーブ作成  進行度になるように作る
	private int updateBuildSaveData(int rank)
	{
		// ※※Stackしちゃうから気を付ける
		BuildSaveData.Instance.Delete();
		RoomSaveData.Instance.Delete();

		int nowFloor = 1;
		int roomFloor = 1;
		int roomNumber = 1;
		
		// Rankを元に追加構築していく
		List<BuildDataListScript.BuildRankData> buildRanks= 
								_buildList.getBuildDataList(rank-1);

		for(int i=0; i<buildRanks.Count; i++)
		{
			List<ScriptableObject> buildlist = buildRanks[i].BuildList;
			for(int j=0; j < buildlist.Count; j++)
			{
				// 建築済みにセーブ
				BuildSaveData.BuildData data =BuildSaveData.Instance.createBuildData(i+1,j);
				data.Build=true;

				BuildData buildData = buildlist[j] as BuildData;
				ConstData.ROOM_KIND kind =buildData.DetailKind;
				BaseMansionRoom room = buildData.RoomObject.GetComponent<BaseMansionRoom>();

				// Floor entries are saved as built and raise the floor count, but place no room.
				if(kind == ConstData.ROOM_KIND.FLOOR)
				{
					nowFloor++;
					continue;
				}

				// 部屋・グレード上品を調整
				int maxLevel = getRoomMaxLevel(buildData.RoomObject , 1);
				// The saved level is the length of the room's level-up chain, capped at
				// _buildLevel.
				int hasLevel = maxLevel >=_buildLevel ? _buildLevel : maxLevel;

				// 空いてなかったら次の行へ行く
				if(roomNumber + room.Width > (ConstData.NUM_FLOOR_ROOM+1) )
				{
					roomNumber = 1;
					roomFloor++;
				}

				RoomSaveData.Instance.createRoomData
				(roomFloor,roomNumber,hasLevel, room.Kind, TimeTool.getNowUnixTime() );

				roomNumber+=room.Width;
				if(roomNumber > ConstData.NUM_FLOOR_ROOM)
				{
					roomNumber = 1;
					roomFloor++;
				}
			}
		}
		
		// nowFloor counts floor entries and roomFloor counts packed rows; only nowFloor is stored
		// and returned.
		UnityEngine.PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_FLOOR, nowFloor);
		BuildSaveData.Instance.Save();
		RoomSaveData.Instance.Save();

		return nowFloor;
	}
	// 建物の最大レベル情報取得
	private int getRoomMaxLevel(GameObject roomObj, int level)
	{
		MansionLevelUpAccessor room = roomObj.GetComponent<MansionLevelUpAccessor>();
		if(room == null)
		{
			return level;
		}
		if(room.LevelUpRoomObject == null)
		{
			return level;
		}

		// Counts objects along LevelUpRoomObject links: a room with two further level-up objects
		// returns 3 when started at 1.
		return getRoomMaxLevel(room.LevelUpRoomObject, level+1);
	}
}
