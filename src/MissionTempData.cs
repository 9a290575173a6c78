/*
 * Keeps the mission entry objects currently shown. MissionCreator clears and refills the list, and
 * MissionClear and MissionAllClear walk it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ミッションウインドウに表示されている情報を格納する
/// MissionCreator.csでセットする
/// </summary>
public class MissionTempData : BaseTempData
{
    [SerializeField]
    private List<GameObject> _tempDataList = new List<GameObject>();
    public List<GameObject> TempDataList
    {
        get { return _tempDataList; }
    }

    /// <summary>
    /// multipleItemTemp.cs(ランクアップウインドウが開くたびに新規生成するため)とかと動作が同じ
    /// ゲームオブジェクト削除
    /// </summary>
    public void clearMissionTemp()
    {
        for (int loop = 0, max = _tempDataList.Count; loop < max; loop++)
        {
            // Each entry object is destroyed before the list is emptied.
            DestroyObject(_tempDataList[loop]);
        }
        _tempDataList.Clear();
    }

    /// <summary>
    /// multipleItemTemp.cs(ランクアップウインドウが開くたびに新規生成するため)とかと動作が同じ
    /// ゲームオブジェクトに格納
    /// </summary>
    /// <param name="obj">生成するゲームオブジェクト</param>
    public void createMissionTemp(GameObject obj)
    {
        _tempDataList.Add(obj);
    }

}
