/*
 * Keeps the achievement save data as a lazily created singleton. The first Instance access loads
 * JSON text through SaveDataAssistant, taking the cached string first and the file second, and
 * parses it into the list, or falls back to an empty object. Callers look entries up by their
 * stored Index, add new ones with createAchievement, and persist through the inherited Save, which
 * serializes into the static text before writing the file.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class AchievementSaveData : BaseSaveData
{
    /// <summary>
    /// Also the base name of the save file, returned by getFileName and passed to SaveDataAssistant
    /// when loading.
    /// </summary>
    private static string FILE_NAME = "AchievementSaveData";

    // セーブデータのインスタンス
    private static AchievementSaveData _instance = null;

    [System.Serializable]
    public class AchievementData
    {
        [SerializeField]
        private int _index;         // 実績の番号
        [SerializeField]
        private bool _clear;        // クリアか
        [SerializeField]
        private bool _getPresent;   // プレゼントを受け取ったか
        
        public AchievementData(int index, bool clear, bool getPresent)
        {
            _index = index;
            Clear = clear;
            _getPresent = getPresent;
        }

        #region "getter setter"
        public int Index { get { return _index; } }
        public bool Clear { get { return _clear; } set { _clear = value; } }
        public bool GetPresent { get { return _getPresent; } set { _getPresent = value; } }
        #endregion

    }

    // JsonUtilityでシリアライズできるように配列ではなくリスト型を使う
    // 実績
    [SerializeField]
    private List<AchievementData> _achieveList = new List<AchievementData>();

    // ロードしたjsonが入る
    private static string _jsonText = string.Empty;

    /// <summary>
    /// インスタンスへのアクセスを作成
    /// </summary>
    public static AchievementSaveData Instance
    {
        get {
            // Loading happens only on the first access; every later access returns the same
            // object, since nothing in this class sets _instance back to null.
            if (_instance == null)
            {
                loadJson();
            }
            return _instance;
        }
    }

    /// <summary>
    /// リストの数を返す
    /// </summary>
    public int getAchievementCount()
    {
        return _achieveList.Count;
    }

    /// <summary>
    /// 実績リストのデータを返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public AchievementData getAchievementData(int index)
    {
        // Matches on the stored Index, not the list position. With duplicate Index values the
        // first one wins, and a missing one logs an error and returns null, so callers must check
        // the result.
        for (int i = 0; i < _achieveList.Count; i++)
        {
            if (_achieveList[i].Index == index)
            {
                return _achieveList[i];
            }
        }
        Debug.LogError("Achievementの同じIndexがない!");
        return null;
    }

    /// <summary>
    /// 実績リストにデータを作成して返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public AchievementData createAchievement(int index)
    {
        // New entries start not cleared and with no present taken; nothing stops a second entry
        // with the same index from being added.
        AchievementData achievement = new AchievementData(index, false, false);
        _achieveList.Add(achievement);
        return achievement;
    }

    /// <summary>
    /// セーブデータをロードする
    /// </summary>
    private static void loadJson()
    {
        _jsonText = SaveDataAssistant.GetJson(_jsonText, FILE_NAME);

        //jsonを変換
        _instance = JsonUtility.FromJson<AchievementSaveData>(_jsonText);

        //セーブデータがなければ初期化
        if (_instance == null)
        {
            _instance = new AchievementSaveData();
        }
    }

    /// <summary>
    /// Only refreshes the static text; the base Save writes that text to disk afterwards.
    /// </summary>
    protected override void saveJson()
    {
        // jsonText文字を返す
        _jsonText = JsonUtility.ToJson(this);
    }

    protected override void reloadJson()
    {
        // Overwrites this same object from the current text; the base Delete calls this after
        // emptying the text and clearing the list.
        JsonUtility.FromJsonOverwrite(_jsonText, this);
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
        _achieveList.Clear();
    }
}
