/*
 * Build mission asset that adds the room kind to build; BuildMissionClear compares it with the
 * built kind.
 */
using UnityEngine;

/// <summary>
/// 建築ミッションの情報（建築する部屋の種類）を持つ
/// </summary>
public class BuildMissionData : BaseMissionData
{
    [SerializeField]
    private ConstData.ROOM_KIND _detailKind;


    public ConstData.ROOM_KIND DetailKind
    {
        get { return _detailKind; }
    }
}
