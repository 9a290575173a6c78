/*
 * Decides whether one build event satisfies a build mission. It casts the asset to
 * BuildMissionData and compares its room kind with the kind just built.
 */
using UnityEngine;


/// <summary>
/// 建築ミッションが達成できてるかを調べる
/// </summary>
public class BuildMissionClear : MonoBehaviour
{
    /// <summary>
    /// 建築ミッションクリアか調べる
    /// レベルアップミッションと同じ引数にしている
    /// </summary>
    /// <param name="missionData">ミッションデータ</param>
    /// <param name="kind">最後に建築した建物の種類</param>
    /// <param name="level">建築時は-1</param>
    /// <returns>達成していればtrue、していなければfalse</returns>
    public bool isMissionClear(BaseMissionData missionData, int kind, int level)
    {
        // MissionClear only routes assets whose MissionKind is BUILD here; an asset of another
        // class would make this cast throw.
        BuildMissionData data = (BuildMissionData)missionData;
        
        // A level of -1 marks a build event. A level-up call passes its real level, so it never
        // counts here even when the kind matches.
        if ((int)data.DetailKind == kind && level == -1)
        {
            Debug.Log("同じ種類:ミッション" + data.DetailKind + "" +
            " 建築:" + kind);
            return true;
        }
        return false;
    }
}
