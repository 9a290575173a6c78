/*
 * Per-row holder, filled by AchievementCreator, that keeps the achievement definition and its
 * index for the row's claim button.
 */
using UnityEngine;

/// <summary>
//　アチーブメントの一時データ
/// </summary>
public class AchievementTempData : MonoBehaviour
{
    [SerializeField] private AchievementList.AchievementData    _achieveData;       // アチーブメント

    [SerializeField] private int                                _index;             // インデックス

    /// <summary>
    //　一時的に保存しているアチーブメント
    /// </summary>
    public AchievementList.AchievementData AchieveData
    {
        get { return _achieveData; }
        set { _achieveData = value; }
    }

    /// <summary>
    //　プレゼントリストにあるインデックス
    /// </summary>
    public int Index
    {
        get { return _index; }
        set { _index = value; }
    }
}
