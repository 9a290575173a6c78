/*
 * Abstract ScriptableObject base for mission assets. It holds the description text, the mission
 * kind and the target count, all set in the inspector and exposed read-only. Subclasses add what
 * must be built, collected or levelled up.
 */
using UnityEngine;

/// <summary>
/// ミッションの情報を持つクラスの継承元
/// 同じ情報が複数ある場合などは1つにまとめて管理するので
/// プレハブは持てないので，プレハブの情報と実際のミッションの情報をわける
/// </summary>
public abstract class BaseMissionData : ScriptableObject
{
    public enum MISSION_KIND
    {
        NONE = 0x00,
        BUILD = 0x01,
        COLLECT = 0x02,
        LEVELUP = 0x03,
    }

    [Multiline]
    [SerializeField]
    private string _info;                           //ミッションの内容

    [SerializeField]
    private MISSION_KIND _missionKind;              //種類

    [SerializeField]
    private int _maxNum = 0;

    public string Info
    {
        get{ return _info; }
    }

    public MISSION_KIND MissionKind
    {
        get { return _missionKind; }
    }

    public int MaxNum
    {
        get { return _maxNum; }
    }

}
