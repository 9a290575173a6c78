/*
 * Decides whether one level-up event satisfies a level-up mission. The room kind must match, and
 * the new level must reach the mission's target level.
 */
using UnityEngine;

/// <summary>
/// レベルアップミッションが達成できてるかを調べる
/// </summary>
public class LevelUpMissionClear : MonoBehaviour
{
    /// <summary>
    /// レベルアップミッションクリアか調べる
    /// </summary>
    /// <param name="missionData">ミッションデータ</param>
    /// <param name="kind">最後にレベルアップした建物の種類</param>
    /// <param name="level">最後にレベルアップした建物のレベル</param>
    /// <returns>達成していればtrue、していなければfalse</returns>
    public bool isMissionClear(BaseMissionData missionData, int kind, int level)
    {
        LevelUpMissionData data = (LevelUpMissionData)missionData;

        // Reaching or passing the target counts: target 3 clears at level 3 or 4. A build event
        // passes -1, which fails any target of 0 or more.
        if ((int)data.DetailKind == kind && data.TargetLevel <= level)
        {
            Debug.Log("同じ種類:ミッション" + data.DetailKind + "" +
            " レベルアップ:" + kind);
            Debug.Log("TargetLevelUp" + data.TargetLevel +
            " レベル:" + level);
            return true;
        }
        return false;
    }
}
