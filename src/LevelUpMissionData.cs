/*
 * Level-up mission asset: the room kind to upgrade and the level it must reach, both checked by
 * LevelUpMissionClear.
 */
using UnityEngine;

/// <summary>
/// レベルアップミッションの情報（部屋の種類と目標レベル）を持つ
/// </summary>
public class LevelUpMissionData : BaseMissionData
{
    [SerializeField]
    private int _targetLevel;
    [SerializeField]
    private ConstData.ROOM_KIND _detailKind;

    public int TargetLevel
    {
        get { return _targetLevel; }
    }

    public ConstData.ROOM_KIND DetailKind
    {
        get { return _detailKind; }
    }
}
