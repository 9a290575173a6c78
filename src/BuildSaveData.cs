/*
 * Keeps which blueprints, identified by rank and number, have been built, in the same lazily
 * loaded JSON singleton form as the other save classes. Entries can be read by list position or
 * found by rank and number, and new ones are added unbuilt. Saving goes through the inherited
 * Save. reloadJson clears the list before overwriting it, so a Delete leaves it holding only what
 * the emptied text restores.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class BuildSaveData : BaseSaveData
{
    private static string FILE_NAME = "BuildSaveData";

    // セーブデータのインスタンス
    private static BuildSaveData _instance = null;

    [System.Serializable]
    public class BuildData
    {
        [SerializeField]
        private int _rank; // ランク
        [SerializeField]
        private int _index; // 設計図の番号
        [SerializeField]
        private bool _build; // 建築したか
        
        public BuildData(int rank, int index, bool build)
        {
            _rank = rank;
            _index = index;
            Build = build;
        }
        #region "getter setter"
        public int Rank
        {
            get { return _rank; }
        }
        public int Index
        {
            get { return _index; }
        }
        public bool Build { get { return _build; } set { _build = value; } }
        #endregion
    }

    // JsonUtilityでシリアライズできるように配列ではなくリスト型を使う
    // 設計図
    [SerializeField]
    private List<BuildData> _buildList = new List<BuildData>();

    // ロードしたjsonが入る
    private static string _jsonText = string.Empty;

    /// <summary>
    /// インスタンスへのアクセスを作成
    /// </summary>
    public static BuildSaveData Instance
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
    public int getBuildCount()
    {
        return _buildList.Count;
    }

    /// <summary>
    /// 設計図リストのデータを返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public BuildData getBuildData(int index)
    {
        // Looks up by list position, unlike searchBuildData, which matches rank and index;
        // out-of-range positions log an error and return null.
        if (index < 0 || index >= _buildList.Count)
        {
            Debug.LogError("BuildSaveData.jsonのIndex範囲外!");
            return null;
        }
        return _buildList[index];
    }

    /// <summary>
    /// rank index から設計図リストのデータを返す
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public BuildData searchBuildData(int rank, int index)
    {
        // Returns the first entry whose rank and index both match, or null when none does.
        for (int i = 0; i < _buildList.Count; i++)
        {
            BuildData build = _buildList[i];
            if (build.Rank == rank && build.Index == index)
            {
                return build;
            }
        }
        return null;
    }

    /// <summary>
    /// 設計図リストにデータを作成して返す
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public BuildData createBuildData(int rank, int index)
    {
        // Starts unbuilt and is appended without checking for an existing rank and index pair;
        // searchBuildData would then find only the first one.
        BuildData build = new BuildData(rank, index, false);
        _buildList.Add(build);
        return build;
    }

    /// <summary>
    /// セーブデータをロードする
    /// </summary>
    private static void loadJson()
    {
        _jsonText = SaveDataAssistant.GetJson(_jsonText, FILE_NAME);

        //jsonを変換
        _instance = JsonUtility.FromJson<BuildSaveData>(_jsonText);

        //セーブデータがなければ初期化
        if (_instance == null)
        {
            // A null parse result is replaced with an empty instance, so Instance never returns
            // null.
            _instance = new BuildSaveData();
        }
    }

    protected override void saveJson()
    {
        // jsonText文字を返す
        _jsonText = JsonUtility.ToJson(this);
    }

    protected override void reloadJson()
    {
        // Clearing first leaves the list holding only what the text restores, which matters when
        // Delete has just emptied the text.
        _buildList.Clear();
        JsonUtility.FromJsonOverwrite(_jsonText, this);
        // Logs the text and resulting count so a reload can be checked in the console.
        Debug.Log("BuildSave JSONTEXT:" + _jsonText + " 数:" + _buildList.Count);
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
        _buildList.Clear();
    }

}
