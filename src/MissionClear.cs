/*
 * Rechecks the shown missions after build and level-up events, when the coin device is attached,
 * and when this object is enabled. For each mission it updates the progress text and the saved
 * Num, marks a newly finished mission with the ClearImage and TempClear, then saves and toggles
 * the attention mark. Build and level-up events call searchMissionsClear directly; enable and coin
 * events wait one frame in a coroutine and pass -1 as the kind. Each entry's asset is found from
 * its saved rank and index in _rankList and sent to the build, collect or level-up checker on this
 * same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ミッションをクリアしたか判定し，クリアしていたら演出を行う
/// </summary>
public class MissionClear : MonoBehaviour
{
    [SerializeField]
    private MissionRankList _rankList;                  //今のランクのミッションリスト
    [SerializeField]
    private GameObject _missionCompleteWindow;          //ミッションクリアウインドウ
    [SerializeField]
    private GameObject _missionWindow;                  //ミッションウインドウ
    [SerializeField]
    private BaseTempData _tempData;                     //ミッションプレハブのリスト
    [SerializeField]
    private GameObject _missionAttentionLabel;          //ミッションやったよマーク

    private VisibleGameObject _visible;                 //ミッションマークをアクティブにするか
    private BuildMissionClear _buildClear;              //建築クリア確認クラス
    private CollectMissionClear _collectClear;          //回収クリア確認クラス
    private LevelUpMissionClear _levelUpClear;          //レベルアップクリア確認クラス

    /// <summary>
    /// All three checkers must be components on this GameObject.
    /// </summary>
    private void Awake()
    {
        _visible = GetComponent<VisibleGameObject>();
        _buildClear = GetComponent<BuildMissionClear>();
        _collectClear = GetComponent<CollectMissionClear>();
        _levelUpClear = GetComponent<LevelUpMissionClear>();
    }
    // Use this for initialization
    private void OnEnable ()
    {
        // Starts the check one frame later with -1 as the kind and -1 as the level.
        StartCoroutine("searchMissionClear", -1);
    }

    /// <summary>
    /// 部屋の建築時に呼ばれる
    /// 建築ミッションクリアチェック
    /// </summary>
    /// <param name="kind">建築したデータ</param>
    /// <returns>クリアしていたらtrue、していなかったらfalse</returns>
    public bool updateBuildClear(ConstData.ROOM_KIND kind)
    {
        // newLevel stays -1, which is the value BuildMissionClear needs for a build.
        bool result = searchMissionsClear((int)kind);
        MissionSaveData.Instance.Save();

        _visible.changeVisible();
        return result;
    }

    /// <summary>
    /// 部屋のレベルアップ時に呼ばれる
    /// レベルアップミッションクリアチェック
    /// </summary>
    /// <param name="kind">レベルアップをした建物情報</param>
    /// <param name="level">レベルアップをした建物のレベル</param>
    /// <returns>クリアしていたらtrue、していなかったらfalse</returns>
    public bool updateLevelUpClear(ConstData.ROOM_KIND kind, int level)
    {
        // The real level is passed, so BuildMissionClear rejects this event and only level-up
        // missions can advance.
        bool result = searchMissionsClear((int)kind, level);
        MissionSaveData.Instance.Save();

        _visible.changeVisible();
        return result;
    }

    /// <summary>
    /// コインを付ける装置をつけた時に呼ばれる
    /// 回収クリアチェック
    /// </summary>
    public void updateCoinClear()
    {
        //コイン付ける装置機能がついたときにのみ実行させたいのでミッション処理をこっちに
        StartCoroutine("searchMissionClear", -1);
    }


    /// <summary>
    /// 建築と回収ミッションを実行するときはコルーチンから呼ばれる
    /// </summary>
    /// <param name="kind">ここには詳しく建築したものの情報がはいる　</param>
    private IEnumerator searchMissionClear(int kind)
    {
        // The loop runs once: it waits a frame, checks, saves and breaks.
        while (true)
        {
            yield return null;
            searchMissionsClear(kind);
            MissionSaveData.Instance.Save();

            _visible.changeVisible();
            break;
        }
    }

    /// <summary>
    /// _rankListのミッションを仕事ごとに調べる
    /// クリアしていたらクリア画像を表示
    /// </summary>
    /// <param name="detailKind"></param>
    /// <returns></returns>
    private bool searchMissionsClear(int detailKind,int newLevel = -1)
    {
        MissionTempData temp = (MissionTempData)_tempData;
        var tempList = temp.TempDataList;
        // Set when an earlier clear is still waiting for its OK press; it is returned if nothing
        // new clears.
        bool waitClear = false;

        for(int loop = 0; loop < tempList.Count; loop++)
        {
            MissionRealData data = tempList[loop].GetComponent<MissionRealData>();

            bool clear = data.MissionData.Clear;
            bool tempClear = data.MissionData.TempClear;

            //一見クリアしてないように見えるけど，クリアしてるよ
            if (!clear && tempClear)
            {
                // Finished but not yet confirmed: the ClearImage is shown again and the mission is
                // not checked any further.
                missionClear(tempList[loop]);
                waitClear = true;
                continue;
            }
            else if (clear || tempClear)
            {
                // Confirmed missions are skipped.
                continue;
            }

            int rank = data.MissionData.Rank;
            int index =  data.MissionData.Index;
            // The asset is looked up by the saved rank and index, the same pair MissionCreator
            // used to create the save record.
            BaseMissionData missionData = (BaseMissionData)_rankList.getMission(rank).MissionList[index];
            bool allClear = false;

            //建築ミッションならば
            if (missionData.MissionKind == BaseMissionData.MISSION_KIND.BUILD)
            {
                bool isOneClear = _buildClear.isMissionClear(missionData, detailKind, newLevel);
                if (isOneClear)
                {
                    // Each matching event adds one, so a MaxNum of 3 needs three matching events.
                    data.MissionData.Num += 1;

                    if (data.MissionData.MaxNum <= data.MissionData.Num)
                    {
                        allClear = true;
                        Debug.Log("Max:" + data.MissionData.MaxNum + " Num:" + data.MissionData.Num);
                    }
                }

                Text missionNumText = tempList[loop].transform.Find("MissionNumText").gameObject.GetComponent<Text>();
                missionNumText.text = data.MissionData.Num + "/" + data.MissionData.MaxNum;


                // One event advances at most one unfinished build mission: the search stops at the
                // first match that is not yet complete.
                if (isOneClear && !allClear)
                {
                    break;
                }
            }
            else if (missionData.MissionKind == BaseMissionData.MISSION_KIND.COLLECT)
            {
                // Collect progress is recounted from the bag or the coins, not incremented. Num is
                // written only once the target is reached.
                int num = _collectClear.getMaterialNum(missionData);

                Debug.Log("ミッション情報:" + missionData.Info);

                if (data.MissionData.MaxNum <= num)
                {
                    data.MissionData.Num = data.MissionData.MaxNum;
                    allClear = true;
                    Debug.Log("Collect Max:" + data.MissionData.MaxNum + " Num:" + data.MissionData.Num);
                }

                // The shown count is capped, so 150 coins against a target of 100 shows 100/100.
                num = num >= data.MissionData.MaxNum ? data.MissionData.MaxNum : num;
                Text missionNumText = tempList[loop].transform.Find("MissionNumText").gameObject.GetComponent<Text>();
                missionNumText.text = num + "/" + data.MissionData.MaxNum;
            }
            else if (missionData.MissionKind == BaseMissionData.MISSION_KIND.LEVELUP)
            {
                bool isOneClear = _levelUpClear.isMissionClear(missionData, detailKind, newLevel);
                if (isOneClear)
                {
                    data.MissionData.Num += 1;

                    if (data.MissionData.MaxNum <= data.MissionData.Num)
                    {
                        allClear = true;
                        Debug.Log("Max:" + data.MissionData.MaxNum + " Num:" + data.MissionData.Num);
                    }
                }
                Text missionNumText = tempList[loop].transform.Find("MissionNumText").gameObject.GetComponent<Text>();
                missionNumText.text = data.MissionData.Num + "/" + data.MissionData.MaxNum;

                // As with builds, one event advances only the first matching unfinished level-up
                // mission.
                if (isOneClear && !allClear)
                {
                    break;
                }
            }

            // A finished mission gets the ClearImage and TempClear here. The confirmed Clear flag
            // is set later, by MissionClearImageAccessor, when its effect starts.
            if(allClear)
            {
                Debug.Log("ミッションクリアResult:" + loop);
                missionClear(tempList[loop]);

                //ミッションクリアを覚えておく
                data.MissionData.TempClear = true;

                //回収ミッションは複数達成する可能性もあるため
                //_missionWindowを開いて続けて調べる
                if (missionData.MissionKind == BaseMissionData.MISSION_KIND.COLLECT)
                {
                    _missionWindow.SetActive(true);
                    _missionAttentionLabel.SetActive(false);
                }
                else
                {
                    // A build or level-up clear ends the search at once. A collect clear keeps
                    // checking the remaining missions.
                    return true;
                }
            }
        }
        return waitClear;
    }

    private void missionClear(GameObject prefab)
    {
        // The ClearImage child carries the OK button and MissionClearImageAccessor.
        GameObject okButton = prefab.transform.Find("ClearImage").gameObject;
        okButton.SetActive(true);
    }

}
