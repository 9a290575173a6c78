/*
 * Saves the layout of rooms, each with its floor, position on that floor, level, kind and build
 * minutes, behind the same lazily loaded JSON singleton as the other save classes. Rooms are
 * fetched per floor or by floor and number, added with createRoomData, and persisted through the
 * inherited Save. Delete clears the list and reloads from empty text.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class RoomSaveData : BaseSaveData
{
    private static string FILE_NAME = "RoomSaveData";

    // セーブデータのインスタンス
    private static RoomSaveData _instance = null;

    [System.Serializable]
    public class RoomData
    {
        [SerializeField]
        private int _floor; // 何回層か(1,2,3)
        [SerializeField]
        private int _number; // 同じ階層の何部屋目か
        [SerializeField]
        private int _level; // 部屋のレベル(最大5)
        [SerializeField]
        private ConstData.ROOM_KIND _kind; // 部屋の種類
        [SerializeField]
        private int _updateTime; // 建築分数
        
        public RoomData(int floor, int number, int level, ConstData.ROOM_KIND kind, int updateTime)
        {
            // All fields go through setters, and none of them checks ranges, so a value such as a
            // level above 5 is stored as given.
            Floor = floor;
            Number = number;
            Level = level;
            Kind = kind;
            UpdateTime = updateTime;
        }
        #region "getter setter"
        public int Floor{ get{ return _floor; } set{ _floor = value; } }
        public int Number { get { return _number; } set { _number = value; } }
        public int Level { get { return _level; } set { _level = value; } }
        public ConstData.ROOM_KIND Kind { get { return _kind; } set { _kind = value; } }
        public int UpdateTime { get { return _updateTime; } set { _updateTime = value; } }
        #endregion
    }

    // JsonUtilityでシリアライズできるように配列ではなくリスト型を使う
    // 各部屋
    [SerializeField]
    private List<RoomData> _roomList = new List<RoomData>();

    // ロードしたjsonが入る
    private static string _jsonText = string.Empty;

    /// <summary>
    /// インスタンスへのアクセスを作成
    /// </summary>
    public static RoomSaveData Instance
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
    public int getRoomCount()
    {
        return _roomList.Count;
    }

    /// <summary>
    /// 部屋リストの各部屋のデータを返す(階数から検索)
    /// </summary>
    /// <param name="floor"></param>
    /// <returns></returns>
    public List<RoomData> getRoomDatas(int floor)
    {
        // Builds a new list on each call, but it holds the same RoomData objects, so changing an
        // entry changes the saved data; an unknown floor gives an empty list.
        List<RoomData> list = new List<RoomData>();

        for (int i = 0; i < _roomList.Count; i++)
        {
            if (_roomList[i].Floor == floor) { 
                list.Add(_roomList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// 部屋リストの部屋データを返す
    /// </summary>
    /// <param name="floor"></param>
    /// <param name="number"></param>
    /// <returns></returns>
    public RoomData searchRoomData(int floor, int number)
    {
        // Returns the first room matching both floor and number, or null.
        for (int i = 0; i < _roomList.Count; i++)
        {
            RoomData room = _roomList[i];
            if (room.Floor == floor && room.Number == number)
            {
                return room;
            }
        }
        return null;
    }

    /// <summary>
    /// 部屋リストにデータを作成して返す
    /// </summary>
    /// <param name="floor"></param>
    /// <param name="number"></param>
    /// <param name="level"></param>
    /// <param name="kind"></param>
    /// <returns></returns>
    public RoomData createRoomData(int floor, int number, int level, ConstData.ROOM_KIND kind, int time)
    {
        // The room is appended without checking whether that floor and number already exist;
        // searchRoomData would then find only the first one.
        RoomData room = new RoomData(floor, number, level, kind, time);
        _roomList.Add(room);
        return room;
    }

    /// <summary>
    /// セーブデータをロードする
    /// </summary>
    private static void loadJson()
    {
        _jsonText = SaveDataAssistant.GetJson(_jsonText, FILE_NAME);

        //jsonを変換
        _instance = JsonUtility.FromJson<RoomSaveData>(_jsonText);

        //セーブデータがなければ初期化
        if (_instance == null)
        {
            // A null parse result is replaced with an empty instance, so Instance never returns
            // null.
            _instance = new RoomSaveData();
        }
    }

    protected override void saveJson()
    {
        // jsonText文字を返す
        _jsonText = JsonUtility.ToJson(this);
    }

    protected override void reloadJson()
    {
        // Clearing first leaves only the rooms the text restores; the log shows that text and the
        // resulting count.
        _roomList.Clear();
        JsonUtility.FromJsonOverwrite(_jsonText, this);
        Debug.Log("RoomSave JSONTEXT:" + _jsonText + " 数:" + _roomList.Count);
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
        _roomList.Clear();
    }

}
