/*
 * Each frame, scans the pending missions in the temp data for uncleared level-up missions. A
 * mission counts as met when enough non-house rooms of its kind reach its target level. When one
 * is met, the mission-clear object is activated and updated, and the mission window opens if that
 * update returns true.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildLevelUpMissionObserver : MonoBehaviour {

    [SerializeField]private BaseTempData _tempData;
    [SerializeField]private MissionRankList _rankList;
    [SerializeField]private MissionClear _missionClear;
    [SerializeField]private GameObject _missionWindow;
    private void Update(){
        MissionTempData tempData = _tempData.GetComponent<MissionTempData>();
        List<GameObject> tempList = tempData.TempDataList;
        if(tempList.Count <= 0){
            return;
        }
        for(int i = 0; i < tempList.Count;i++){
            MissionRealData realData = tempList[i].GetComponent<MissionRealData>();
            MissionSaveData.MissionData data = realData.MissionData;
            // Cleared and temporarily cleared missions are skipped, so a mission is not reported
            // twice.
            if(data.Clear || data.TempClear){
                continue;
            }
            int rank = data.Rank;
            int index = data.Index;
            // Rank picks the mission list and Index the entry in it; the cast requires the entry
            // to be a BaseMissionData.
            BaseMissionData mission = (BaseMissionData)_rankList.getMission(rank).MissionList[index];
            if(mission.MissionKind != BaseMissionData.MISSION_KIND.LEVELUP){
                continue;
            }
            LevelUpMissionData levelUpMission = (LevelUpMissionData)mission;
            // data.Num is passed as the number of qualifying rooms to pass over before one counts.
            int level = getClearLevel(levelUpMission.DetailKind,levelUpMission.TargetLevel,data.Num);
            if(level != -1){
                _missionClear.gameObject.SetActive(true);
                bool isEvolve = _missionClear.updateLevelUpClear(levelUpMission.DetailKind,level);
                if(isEvolve){
                    _missionWindow.SetActive(true);
                }
            }
        }
    }
    //部屋の種類を条件に目標のレベルを達成しているかの判定
    private int getClearLevel(ConstData.ROOM_KIND roomKind,int level,int counted){
        // Floors are read 1-based, so loop index 0 asks RoomSaveData for floor 1.
        int floorCount = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_FLOOR);
        for(int floor = 0; floor < floorCount; floor++){
            List<RoomSaveData.RoomData> roomDatas = RoomSaveData.Instance.getRoomDatas(floor + 1);
            for(int j = 0; j < roomDatas.Count; j++){
                // House rooms never count toward a level-up mission here.
                if(roomDatas[j].Kind == ConstData.ROOM_KIND.NORMAL_HOUSE ||
                   roomDatas[j].Kind == ConstData.ROOM_KIND.BIG_HOUSE ||
                    roomDatas[j].Kind == ConstData.ROOM_KIND.CELEB_HOUSE){
                    continue;
                }
                // Rooms already counted are passed over, so each room adds one only once.
                if(roomDatas[j].Kind == roomKind && roomDatas[j].Level >= level && counted-- <= 0){
                    // Example: counted 1, target level 2, matching rooms at levels 3 and 4. The
                    // first sees 1, drops it to 0 and fails. The second sees 0 and returns 4.
                    return roomDatas[j].Level;
                }
            }
        }
        // -1 tells the caller the target is not met.
        return -1;
    }
}
