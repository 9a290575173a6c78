/*
 * ScriptableObject that groups mission assets by rank. Each MissionListData pairs a rank number
 * with its list of mission assets, and getMission returns the group for a given rank.
 */
using System.Collections.Generic;

using UnityEngine;

public class MissionRankList : ScriptableObject
{
    [System.Serializable]
    public class MissionListData
    {
        [SerializeField]
        private int _rank;
        [SerializeField]
        private List<ScriptableObject> _missionList;

        public int Rank
        {
            get{ return _rank; }
        }

        public List<ScriptableObject> MissionList
        {
            get { return _missionList; }
        }
    }

    [SerializeField]
    private List<MissionListData> _missionRankList = new List<MissionListData>();

    /// <summary>
    /// Counts rank groups, not individual missions.
    /// </summary>
    public int getMissionCount()
    {
        return _missionRankList.Count;
    }

    /// <summary>
    /// ランク毎にミッションリストを取得する
    /// </summary>
    /// <param name="rank">取得するランク</param>
    /// <returns></returns>
    public MissionListData getMission(int rank)
    {
        int max = _missionRankList.Count;
        for (int loop = 0; loop < max; loop++)
        {
            // Groups are searched in list order, so if two groups share a rank, the first one
            // wins.
            if (_missionRankList[loop].Rank == rank)
            {
                return _missionRankList[loop];
            }
        }
        Debug.LogError("ミッションランクが同じものがない!");
        // MissionCreator treats this null as the last rank and shows its final message.
        return null;
    }
}
