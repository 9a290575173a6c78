/*
 * Collect mission asset naming the material to gather; leaving it empty makes the mission count
 * coins.
 */
using UnityEngine;

/// <summary>
/// 回収ミッションの情報（回収する素材）を持つ
/// </summary>
public class CollectMissionData : BaseMissionData
{
    [SerializeField]
    private GameObject _material;     //回収する素材．何もいれないとお金

    public GameObject Material
    {
        get { return _material; }
    }
}
