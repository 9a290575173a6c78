/*
 * Rebuilds the mission window each time it is enabled. It reads the player rank from PlayerPrefs,
 * destroys the previous entries in MissionTempData and spawns one prefab per mission asset of that
 * rank. Each entry is linked to its save record through MissionRealData; a record is created when
 * none exists. Each entry shows the mission text and its capped progress and is registered in
 * MissionTempData, where MissionClear and MissionAllClear read it. When the rank has no mission
 * group, the last-rank message is shown and the list stays empty.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ミッションウインドウ　を開くと呼ばれる
/// 今のランクのミッションを生成する
/// 今のランクのミッションが無い場合はランクを更新してないか，ゲームバグ
/// </summary>
public class MissionCreator : MonoBehaviour
{
    [SerializeField]
    private MissionRankList _rankList;          //ミッションリスト
    [SerializeField]
    private GameObject _missionPrefab;          //ミッションのプレハブ
    [SerializeField]
    private GameObject _missionParent;          //ミッションのプレハブを入れるウインドウ
    [SerializeField]
    private BaseTempData _tempData;             //ミッションのプレハブ情報をいれる
    [SerializeField]
    private GameObject _lastMessage;            //最後のランクのメッセージ
    [SerializeField]
    private GameObject _animeParent;            //アニメーションコールクラスに持たせる
    [SerializeField]
    private MissionClear _missionClear;         //ミッションクリア

    //現在のランク
    private int _rank = 0;                      

    private VisibleGameObject _visible;

    private void Awake()
    {
        _visible = GetComponent<VisibleGameObject>();
    }
    // Use this for initialization
    private void OnEnable ()
    {
        createMission();

        Debug.Log("ミッション生成");
        _visible.changeVisible();
    }

    /// <summary>
    /// 今のランクのミッションを生成する
    /// 今のランクのミッションが無い場合はランクを更新してないか，ゲームバグ（またはこれが最後のランク）
    /// </summary>
    public void createMission()
    {
        // A missing rank key reads as 0.
        _rank = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK);
        Debug.Log("現在のランク:" + _rank);
        MissionTempData temp = (MissionTempData)_tempData;
        MissionRankList.MissionListData listData = _rankList.getMission(_rank);

        // getMission logs an error and returns null when no group has this rank; here that means
        // the last rank was passed.
        if (listData == null)
        {
            temp.clearMissionTemp();
            _lastMessage.SetActive(true);
            return;
        }
        _lastMessage.SetActive(false);

        // The old entries are destroyed first, so reopening the window does not stack duplicates.
        temp.clearMissionTemp();

        createMissionPrefabs(listData);
    }

    /// <summary>
    /// 今のランクのミッションをミッションのプレハブを入れるウインドウに生成する
    /// multipleItemTemp.csを使っているクラスと動作は同じ
    /// </summary>
    /// <param name="data">今のランクのミッションリストデータ</param>
    private void createMissionPrefabs(MissionRankList.MissionListData data)
    {
        MissionTempData temp = (MissionTempData)_tempData;

        for (int loop = 0; loop < data.MissionList.Count; loop++)
        {
            BaseMissionData missionData = (BaseMissionData)data.MissionList[loop];

            GameObject itemObj = GameObject.Instantiate(_missionPrefab, _missionParent.transform);
            itemObj.transform.SetParent(_missionParent.transform);

            //アニメーション用の親を参照
            GameObject okButton = itemObj.transform.Find("ClearImage").gameObject;
            MissionClearImageAccessor accesor = okButton.GetComponent<MissionClearImageAccessor>();
            // Every entry shares the same _animeParent, the object MissionCloseButton checks for
            // children.
            accesor.AnimeParent = _animeParent;

            Vector2 buildingPos = itemObj.transform.localPosition;
            // Entries are stacked 120 units apart, so the third one (loop 2) sits 240 below the
            // prefab's position.
            buildingPos.y -= loop * 120f;
            itemObj.transform.localPosition = buildingPos;


            //ここで_missionDataは作成し，MissionRealDataクラスに代入する
            MissionSaveData.MissionData saveData = addSaveMissionDataToClear(itemObj, _rank, loop, missionData);


            //Instantiateしたオブジェクのセーブデータからミッションやミッションの進捗状態を表示
            updateMissionText(itemObj, missionData, saveData.Num);

            temp.createMissionTemp(itemObj);

            // Saved progress already at MaxNum, for example a collect mission saved at its target,
            // is flagged TempClear so the stamp and OK flow can start.
            if (!saveData.TempClear && !saveData.Clear && saveData.Num >= missionData.MaxNum)
            {
                saveData.TempClear = true;
            }

            // Confirmed missions show the ClearImage right away.
            if (saveData.Clear)
            {
                viewMissionClear(itemObj);
            }
        }
    }

    /// <summary>
    /// ミッションの情報とセーブしているデータを取得または生成し，データを紐付ける
    /// </summary>
    /// <param name="prefab">ミッションのプレハブ</param>
    /// <param name="rank">今のランク情報</param>
    /// <param name="index">今のランク何番目にミッションプレハブを生成しているか</param>
    /// <param name="mData">ミッション情報を参照するため</param>
    /// <returns></returns>
    private MissionSaveData.MissionData addSaveMissionDataToClear(GameObject prefab, int rank, int index, BaseMissionData mData)
    {
        Debug.Log("ミッション数:" + MissionSaveData.Instance.getMissionCount());

        // Progress is keyed by rank and position within the rank, so reordering a rank's asset
        // list attaches the saved progress to a different mission.
        MissionSaveData.MissionData saveData = MissionSaveData.Instance.searchMissionData(rank, index);
        if (saveData == null)
        {
            // A new record is created with the asset's MaxNum.
            saveData = MissionSaveData.Instance.createMission(rank, index, mData.MaxNum);
        }

        MissionRealData real = prefab.GetComponent<MissionRealData>();
        real.MissionData = saveData;

        return saveData;
    }


    /// <summary>
    /// ミッションウインドウにミッションの情報を表示
    /// </summary>
    /// <param name="prefab">生成したミッションプレハブオブジェクト</param>
    /// <param name="missionData">ミッションの情報</param>
    /// <param name="num">セーブデータから参照した進捗状態</param>
    private void updateMissionText(GameObject prefab, BaseMissionData missionData, int num)
    {
        //ミッション内容表示
        Text missionInfoText = prefab.transform.Find("MissionText").gameObject.GetComponent<Text>();
        missionInfoText.text = missionData.Info;

        // This only affects the display: a saved Num of 5 with MaxNum 3 shows 3/3.
        num = num >= missionData.MaxNum ? missionData.MaxNum : num;

        //達成数表示
        Text missionNumText = prefab.transform.Find("MissionNumText").gameObject.GetComponent<Text>();
        missionNumText.text = num + "/" + missionData.MaxNum;
    }

    /// <summary>
    /// 生成したミッションプレハブオブジェクトのクリアを表示
    /// </summary>
    /// <param name="prefab">生成したミッションプレハブオブジェクト</param> 
    private void viewMissionClear(GameObject prefab)
    {
        GameObject okButton = prefab.transform.Find("ClearImage").gameObject;
        okButton.SetActive(true);
    }

}
