/*
 * Tracks each mission's rank, number, required count, current count and clear flags in the same
 * lazily loaded JSON singleton form as the other save classes. Entries are found by list position
 * or by rank and number, are created with zero progress, and are saved through the base Save.
 * reloadJson clears the list before overwriting it from the stored text.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class MissionSaveData : BaseSaveData
{
    private static string FILE_NAME = "MissionSaveData";

    // セーブデータのインスタンス
    private static MissionSaveData _instance = null;

    [System.Serializable]
    public class MissionData
    {
        [SerializeField]
        private int _rank;      // ランク
        [SerializeField]
        private int _index;     // 依頼の番号
        [SerializeField]
        private int _maxNum;    // 依頼を達成させるのに必要な数
        [SerializeField]
        private int _num;       // クリアへの現在の達成状況
        [SerializeField]
        private bool _clear;    // クリアか
        /// <summary>
        /// Set from the clear argument in the constructor, kept separate from _clear, and saved
        /// along with it.
        /// </summary>
        [SerializeField]
        private bool _tempClear; // 一時的に保存するクリアフラグ
        
        public MissionData(int rank, int index, int maxNum, int num, bool clear)
        {
            _rank = rank;
            _index = index;
            _maxNum = maxNum;
            Num = num;
            Clear = clear;
            TempClear = clear;
        }

        #region "getter setter"
        public int Rank { get { return _rank;} }
        public int Index { get { return _index;} }
        public int MaxNum { get { return _maxNum;} }
        /// <summary>
        /// Negative values are clamped to 0, so setting -3 stores 0; there is no upper clamp
        /// against MaxNum, so the count can go past it.
        /// </summary>
        public int Num { get { return _num; } set { _num = value; if (_num <= 0) _num = 0; } }
        public bool Clear { get { return _clear; } set { _clear = value; } }
        public bool TempClear { get { return _tempClear; } set { _tempClear = value; } }
        #endregion
    }

    // JsonUtilityでシリアライズできるように配列ではなくリスト型を使う
    // 依頼達成状況
    [SerializeField]
    private List<MissionData> _missionList = new List<MissionData>();

    // ロードしたjsonが入る
    private static string _jsonText = string.Empty;

    /// <summary>
    /// インスタンスへのアクセスを作成
    /// </summary>
    public static MissionSaveData Instance
    {
        get {
            if (_instance == null)
            {
                // Runs only on first access; every later access returns the same object.
                loadJson();
            }
            return _instance;
        }
    }

    /// <summary>
    /// リストの数を返す
    /// </summary>
    public int getMissionCount()
    {
        return _missionList.Count;
    }

    /// <summary>
    /// 依頼リストのデータを返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public MissionData getMissionData(int index)
    {
        // Position-based access; out-of-range positions log an error and return null.
        if (index < 0 || index >= _missionList.Count)
        {
            Debug.LogError("MissionSaveData.jsonのIndex範囲外!");
            return null;
        }
        return _missionList[index];
    }

    /// <summary>
    /// ランクと番号から依頼リストのデータを返す
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public MissionData searchMissionData(int rank, int index)
    {
        // Returns the first entry matching both rank and number, or null.
        for (int i = 0; i < _missionList.Count; i++)
        {
            MissionData mission = _missionList[i];
            if (mission.Rank == rank && mission.Index == index)
            {
                return mission;
            }
        }
        return null;
    }

    /// <summary>
    /// 依頼リストにデータを作成して返す
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public MissionData createMission(int rank, int index, int maxNum)
    {
        // Progress starts at 0 and both clear flags start false; there is no check for an existing
        // rank and number pair.
        MissionData mission = new MissionData(rank, index, maxNum, 0, false);
        _missionList.Add(mission);
        return mission;
    }

    /// <summary>
    /// セーブデータをロードする
    /// </summary>
    private static void loadJson()
    {
        // Uses the cached text if one is held, otherwise the file's contents or an empty string.
        _jsonText = SaveDataAssistant.GetJson(_jsonText, FILE_NAME);

        //jsonを変換
        _instance = JsonUtility.FromJson<MissionSaveData>(_jsonText);

        //セーブデータがなければ初期化
        if (_instance == null)
        {
            _instance = new MissionSaveData();
        }
    }

    protected override void saveJson()
    {
        // jsonText文字を返す
        _jsonText = JsonUtility.ToJson(this);
    }

    protected override void reloadJson()
    {
        // Clearing first makes the list hold only what the text restores; the log shows that text
        // and the resulting count.
        _missionList.Clear();
        JsonUtility.FromJsonOverwrite(_jsonText, this);
        Debug.Log("MissionSave JSONTEXT:" + _jsonText + " 数:" + _missionList.Count);
    }

    protected override string getFileName()
    {
        return FILE_NAME;
    }

    protected override string getJSONText()
    {
        return _jsonText;
    }

    protected override void setJSONText(string data)
    {
        _jsonText = data;
    }

    protected override void allDelete()
    {
        _missionList.Clear();
    }

}
