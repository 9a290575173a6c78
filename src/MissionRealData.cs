/*
 * Component on each mission entry that holds its save record. MissionCreator assigns it, and
 * MissionClear, MissionAllClear and MissionClearImageAccessor read and update it.
 */
using UnityEngine;

//オブジェクトにセットして実情報を読み取れるようにする
//ミッションプレハブのコネクタ。

public class MissionRealData : MonoBehaviour 
{
    [SerializeField]
    private MissionSaveData.MissionData _missionData;

    public MissionSaveData.MissionData MissionData
    {
        get
        {
            return _missionData;
        }

        set
        {
            _missionData = value;
        }
    }


}
