/*
 * Each frame, while none of the three windows is open, checks whether every mission entry in
 * MissionTempData is marked Clear, and if so opens the rank-up window.
 */
using UnityEngine;

/// <summary>
/// 全ミッションをクリアしてるかを調べる
/// </summary>
public class MissionAllClear : MonoBehaviour
{
    [SerializeField]
    private GameObject _missionClear;       //ミッションクリアしたと言うウィンドウ

    [SerializeField]
    private GameObject _missionWindow;      //ミッション詳細ウィンドウ

    [SerializeField]
    private GameObject _rankUpWindow;       //ランクアップウィンドウ

    [SerializeField]
    private BaseTempData _tempData;         //表示しているミッションリスト

    // Update is called once per frame
    void Update ()
    {
        //ほかのウィンドウが開いている間は調べない
        if (_missionClear.activeSelf || _missionWindow.activeSelf || _rankUpWindow.activeSelf)
        {
            return;
        }

        // Once the rank-up window is open, the check above stops on later frames, so it opens only
        // once per full clear.
        if (isAllMissionClear())
        {
            _rankUpWindow.SetActive(true);
        }

    }

    private bool isAllMissionClear()
    {
        MissionTempData temp = (MissionTempData)_tempData;
        var tempList = temp.TempDataList;
        // An empty list counts as not cleared, so with no missions the rank-up window never opens.
        if (tempList.Count <= 0)
        {
            return false;
        }
        for (int loop = 0; loop < tempList.Count; loop++)
        {
           MissionRealData data =  tempList[loop].GetComponent<MissionRealData>();

           // Only Clear counts. A mission that is TempClear but still waiting for its OK press
           // holds back the rank-up.
           if(!data.MissionData.Clear)
            {
                return false;
            }
        }
        return true;
    }
}
