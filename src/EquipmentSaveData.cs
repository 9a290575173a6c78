/*
 * Stores owned weapons and armor in one mixed list, each entry holding an item number, remaining
 * durability and kind, behind the same lazily loaded singleton as the other save classes. Callers
 * pass ConstData.ITEM_KIND, which changeConstKind maps to the local enum. searchEquipmentIndex
 * turns a position counted within one kind into a position in the mixed list, which is the form
 * that getEquipmentData and removeEquipmentData take.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class EquipmentSaveData : BaseSaveData
{
    private static string FILE_NAME = "EquipmentSaveData";

    // セーブデータのインスタンス
    private static EquipmentSaveData _instance = null;

    [System.Serializable]
    public class EquipmentData
    {
        public enum EQUIPMENT_KIND
        {
            /// <summary>
            /// The kind is saved as its number, so reordering these values changes how existing
            /// files are read.
            /// </summary>
            KIND_WEAPON = 0,
            KIND_ARMOR
        }

        [SerializeField]
        private int _index;
        [SerializeField]
        private int _durable; //耐久力
        [SerializeField]
        private EQUIPMENT_KIND _kind; //エクィップタイプ
        
        public EquipmentData(int index, int durable, EQUIPMENT_KIND kind)
        {
            _index = index;
            Durable = durable;
            _kind = kind;
        }

        #region "getter setter"
        public int Index { get { return _index; } }
        public int Durable { get { return _durable; } set { _durable = value; } }
        public EQUIPMENT_KIND Kind { get { return _kind; } }
        #endregion

    }

    // JsonUtilityでシリアライズできるように配列ではなくリスト型を使う
    // 装備データ(武器か防具)
    [SerializeField]
    private List<EquipmentData> _equipmentList = new List<EquipmentData>();

    // ロードしたjsonが入る
    private static string _jsonText = string.Empty;

    /// <summary>
    /// インスタンスへのアクセスを作成
    /// </summary>
    public static EquipmentSaveData Instance
    {
        get {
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
    public int getEquipmentCount()
    {
        return _equipmentList.Count;
    }

    /// <summary>
    /// 装備リストのデータを返す
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public EquipmentData getEquipmentData(int index)
    {
        // Takes a position in the list, not the item number; out-of-range positions log an error
        // and return null.
        if (index < 0 || index >= _equipmentList.Count)
        {
            Debug.LogError("EquipmentSaveData.jsonのIndex範囲外!");
            return null;
        }
        return _equipmentList[index];
    }

    /// <summary>
    /// 装備リストのindexとkindからデータをリスト化して返す
    /// </summary>
    /// <param name="index"></param>
    /// <param name="kind"></param>
    /// <returns></returns>
    public List<EquipmentData> searchEquipmentDatas(int index, ConstData.ITEM_KIND kind)
    {
        // Collects every entry with this item number and kind, since nothing prevents the same
        // item from being stored more than once; an empty list means none.
        List<EquipmentData> list = new List<EquipmentData>();

        for (int i = 0; i < _equipmentList.Count; i++)
        {
            EquipmentData equip = _equipmentList[i];
            if (equip == null) continue;
            if (equip.Index == index && equip.Kind == changeConstKind(kind))
            {
                list.Add(equip);
            }
        }
        return list;
    }

    /// <summary>
    /// Counts only entries of the requested kind and returns the list position of the bagIndex-th
    /// one. For the list [weapon, armor, weapon] with bagIndex 1 and WEAPON, it skips position 0
    /// (the count becomes 1), ignores the armor, and returns 2. Returns -1 when bagIndex is past
    /// that kind's entries or the kind is neither weapon nor armor.
    /// </summary>
    public int searchEquipmentIndex(int bagIndex, ConstData.ITEM_KIND kind)
    {
        int weaponIndex = 0;
        int armorIndex = 0;
        for (int i = 0; i < _equipmentList.Count; i++)
        {
            EquipmentData equip = _equipmentList[i];
            if (equip == null) continue;
            if (kind == ConstData.ITEM_KIND.WEAPON && equip.Kind == EquipmentData.EQUIPMENT_KIND.KIND_WEAPON)
            {
                if (bagIndex == weaponIndex)
                {
                    return i;
                }
                weaponIndex++;
            }
            else if (kind == ConstData.ITEM_KIND.ARMOR && equip.Kind == EquipmentData.EQUIPMENT_KIND.KIND_ARMOR)
            {
                if (bagIndex == armorIndex)
                {
                    return i;
                }
                armorIndex++;
            }
        }
        return -1;
    }

    /// <summary>
    /// 装備リストにデータを作成して返す
    /// </summary>
    /// <param name="index"></param>
    /// <param name="durable"></param>
    /// <param name="kind"></param>
    /// <returns></returns>
    public EquipmentData createEquipmentData(int index, int durable,ConstData.ITEM_KIND kind)
    {
        // The kind is converted before storing, so a TOOL or MATERIAL kind would be saved as
        // armor.
        EquipmentData equip = new EquipmentData(index, durable, changeConstKind(kind));
        _equipmentList.Add(equip);
        return equip;
    }

    public void removeEquipmentData(int index)
    {
        // Out-of-range positions are ignored silently. Removing an entry shifts later entries down
        // by one, so positions found before the call no longer point at the same entries.
        if (index < 0 || index >= _equipmentList.Count) return;
        _equipmentList.RemoveAt(index);
    }

    private EquipmentData.EQUIPMENT_KIND changeConstKind(ConstData.ITEM_KIND kind)
    {
        // Any kind other than WEAPON maps to KIND_ARMOR.
        EquipmentData.EQUIPMENT_KIND returnKind = EquipmentData.EQUIPMENT_KIND.KIND_ARMOR;
        if (kind == ConstData.ITEM_KIND.WEAPON) returnKind = EquipmentData.EQUIPMENT_KIND.KIND_WEAPON;

        return returnKind;
    }

    /// <summary>
    /// セーブデータをロードする
    /// </summary>
    private static void loadJson()
    {
        _jsonText = SaveDataAssistant.GetJson(_jsonText, FILE_NAME);

        //jsonを変換
        _instance = JsonUtility.FromJson<EquipmentSaveData>(_jsonText);

        //セーブデータがなければ初期化
        if (_instance == null)
        {
            _instance = new EquipmentSaveData();
        }
    }

    protected override void saveJson()
    {
        // jsonText文字を返す
        _jsonText = JsonUtility.ToJson(this);
    }

    /// <summary>
    /// Unlike BuildSaveData, this does not clear the list first; the base Delete clears it through
    /// allDelete just before calling this.
    /// </summary>
    protected override void reloadJson()
    {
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
        _equipmentList.Clear();
    }

}
