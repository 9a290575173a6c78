/*
 * Defines bag storage as ScriptableObject lists. The equipment subclass keeps one entry per owned
 * piece with its current durability. The stack subclass keeps one entry per item with a count.
 * Each entry stores the item's catalog index from the subclass's searchItemListIndex. Every add,
 * remove or durability change is mirrored into EquipmentSaveData or ToolItemSaveData and saved.
 * Both cap holdings at 99: equipment by total entries, stacks by count per item.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BagList : ScriptableObject
{
    /// <summary>
    /// Catalog that subclasses search to turn an item object into its index.
    /// </summary>
    [SerializeField]
    // アイテムリスト
    protected ItemList _itemList;
    [SerializeField]
    // アイテムの種類
    private ITEM_KIND _kind;

    // リストの初期化
    public abstract void initBagList();

    //リストの要素を調べる(インデックス)
    public abstract int searchItemListIndex(GameObject obj);

    //所持数最大値を超えないか
    public abstract bool isAddItem(GameObject item, int num);

    // アイテムの種類を返す
    public ITEM_KIND Kind
    {
        get
        {
            return _kind;
        }
    }

    public class BaseItem
    {
    }

    // アイテムの種類
    public enum ITEM_KIND
    {
        WEAPON = 0,
        ARMOR = 1,
        TOOL = 2,
        MATERIAL = 3,
    }
}

/// <summary>
/// Identical pieces are separate entries, so two copies of one sword can hold different
/// durabilities.
/// </summary>
public abstract class EquipmentBagList : BagList
{
    //耐久力の同じアイテムを調べる(インデックス)
    public abstract int searchDurableItemIndex(GameObject item, int durable);
    // リストの最大値 　装備の場合今は99
    private static int MAX_EQUIPMENT_NUM = 99;

    [System.Serializable]
    // 耐久力を持つ場合
    public class DurableItem : BaseItem
    {
        [SerializeField]
        //オブジェクト
        private GameObject _itemObject;
        [SerializeField]
        //アイテムのリストのインデックス
        private int _itemIndex;
        [SerializeField]
        //現在の耐久力
        private int _durable;

        public GameObject ItemObject
        {
            get
            {
                return _itemObject;
            }
            set
            {
                _itemObject = value;
            }
        }

        public int ItemIndex
        {
            get
            {
                return _itemIndex;
            }
            set
            {
                _itemIndex = value;
                // Negative values, including -1 from a failed search, are stored as 0, the first
                // catalog entry.
                if (_itemIndex <= 0)
                {
                    _itemIndex = 0;
                }

            }
        }

        public int Durable
        {
            get
            {
                return _durable;
            }
            set
            {
                _durable = value;
                // Durability is floored at 0 (setting -5 stores 0) and has no upper bound here.
                if (_durable <= 0)
                {
                    _durable = 0;
                }
            }
        }
    }

    [SerializeField]
    //装備のリスト
    protected List<DurableItem> _list = new List<DurableItem>();

    public override void initBagList()
    {
        _list.Clear();
    }

    //アイテムが持っても問題ないかどうか
    public override bool isAddItem(GameObject item, int num)
    {
        var count = _list.Count;

        // Counts entries, not distinct items: with 98 held, adding 1 passes (99) and adding 2
        // fails (100 > 99).
        if (MAX_EQUIPMENT_NUM < count + num)
        {
            return false;
        }

        return true;
    }

    //耐久力アイテムのリスト取得
    public List<DurableItem> getBag()
    {
        return _list;
    }

    public void addDurableItem(GameObject itemObject, int durable, ConstData.ITEM_KIND kind, bool save)
    {
        // Runs before the catalog lookup, so a full bag drops the piece without any log.
        if (isAddItem(itemObject, 1) == false)
        {
            return;
        }

        var index = searchItemListIndex(itemObject);

        // An item missing from the catalog is not added, because its save record needs a catalog
        // index.
        if (index == -1)
        {
            return;
        }
        var obj = new DurableItem();
        obj.ItemObject = itemObject;
        obj.ItemIndex = index;
        obj.Durable = durable;

        _list.Add(obj);

        // With save false, only the in-memory list changes and no save record is created.
        if (save == true)
        {
            EquipmentSaveData.Instance.createEquipmentData(index, durable, kind);
            EquipmentSaveData.Instance.Save();
        }
    }

    /// <summary>
    /// The save record is found from the bag position and kind. Then the entry and that record are
    /// removed together and saved. An out-of-range position, including -1, leaves both unchanged.
    /// </summary>
    public void removeDurableItem(int listIndex, ConstData.ITEM_KIND kind)
    {
        var saveIndex = EquipmentSaveData.Instance.searchEquipmentIndex(listIndex, kind);

        if (saveIndex == -1)
        {
            Debug.LogError("削除する同じ装備アイテムがセーブにない!");
            return;
        }

        if (_list.Count <= listIndex)
        {
            return;
        }

        if (listIndex < 0)
        {
            return;
        }

        _list.RemoveAt(listIndex);

        //セーブ
        EquipmentSaveData.Instance.removeEquipmentData(saveIndex);
        EquipmentSaveData.Instance.Save();
    }

    /// <summary>
    /// Same steps as removeDurableItem, used by BagHandler.removeDurableItem when the caller
    /// already holds the position.
    /// </summary>
    public void removeDurableItemInBagIndex(int bagIndex, ConstData.ITEM_KIND kind)
    {
        var saveIndex = EquipmentSaveData.Instance.searchEquipmentIndex(bagIndex, kind);

        if (saveIndex == -1)
        {
            Debug.LogError("削除する同じ装備アイテムがセーブにない!");
            return;
        }

        if (_list.Count <= bagIndex)
        {
            return;
        }

        if (bagIndex < 0)
        {
            return;
        }

        _list.RemoveAt(bagIndex);

        //セーブ
        EquipmentSaveData.Instance.removeEquipmentData(saveIndex);
        EquipmentSaveData.Instance.Save();
    }


    public void updateDurableItem(int bagIndex, int oldDurable, int nowDurable, ConstData.ITEM_KIND kind)
    {
        // -1 is the no-match position that removal reports, so it is logged and nothing changes.
        if (bagIndex == -1)
        {
            Debug.LogError("更新する同じ装備アイテムがない!");
            return;
        }

        //更新装備保存
        var saveIndex = EquipmentSaveData.Instance.searchEquipmentIndex(bagIndex, kind);

        if (saveIndex == -1)
        {
            Debug.LogError("更新する同じ装備アイテムがセーブにない!");
            return;
        }

        //場合によってはすでに合成済みで無い時もあるので配列が足りるかは常に確認する。
        var bag = getBag();

        if (bag.Count <= bagIndex)
        {
            return;
        }

        if (bagIndex < 0)
        {
            return;
        }

        var item = bag[bagIndex];

        // The bag entry and its save record both receive nowDurable before the save is written.
        item.Durable = nowDurable;

        //更新
        var saveItem = EquipmentSaveData.Instance.getEquipmentData(saveIndex);

        saveItem.Durable = nowDurable;

        EquipmentSaveData.Instance.Save();
    }
}

/// <summary>
/// Keeps at most one MultipleItem per catalog item, so repeated adds merge into one entry's Num.
/// </summary>
public abstract class MultipleItemBagList : BagList
{
    //鞄のリストの要素を調べる(インデックス)
    public abstract int searchBagListIndex(GameObject obj);

    [System.Serializable]
    //複数持ち物のクラス
    public class MultipleItem : BaseItem
    {
        [SerializeField]
        //オブジェクト
        private GameObject _itemObject;
        [SerializeField]
        //アイテムのリストのインデックス
        private int _itemIndex;
        [SerializeField]
        //個数
        private int _num;

        public GameObject ItemObject
        {
            get
            {
                return _itemObject;
            }
            set
            {
                _itemObject = value;
            }
        }

        public int ItemIndex
        {
            get
            {
                return _itemIndex;
            }
            set
            {
                _itemIndex = value;
                if (_itemIndex <= 0)
                {
                    _itemIndex = 0;
                }

            }
        }

        public int Num
        {
            get
            {
                return _num;
            }
            set
            {
                _num = value;
                // Clamps to 0..99: setting 120 stores 99, and setting -3 stores 0.
                if (_num <= 0)
                {
                    _num = 0;
                }
                else if (_num >= MAX_MULTIPLE_NUM)
                {
                    _num = MAX_MULTIPLE_NUM;
                }
            }
        }
    }

    // リストの最大値 　複数持ちの場合今は99
    private static int MAX_MULTIPLE_NUM = 99;
    [SerializeField]
    // 複数持っておけるアイテムのリスト
    protected List<MultipleItem> _list = new List<MultipleItem>();

    public override void initBagList()
    {
        _list.Clear();
    }

    //アイテムが持っても問題ないかどうか
    public override bool isAddItem(GameObject item, int num)
    {
        // A null or uncatalogued item can never be added.
        if (item == null)
        {
            return false;
        }

        var index = searchItemListIndex(item);

        if (index == -1)
        {
            return false;
        }

        var existIndex = searchBagIndex(index);

        var heldNum = 0;
        //存在しているならその分の数をプラスして保たれた値を取得
        if (existIndex != -1)
        {
            heldNum = _list[existIndex].Num;
        }

        // The limit applies per item: holding 95, adding 4 passes (99) and adding 5 fails (100 >
        // 99).
        if (MAX_MULTIPLE_NUM < heldNum + num)
        {
            return false;
        }

        return true;
    }

    //複数アイテムのリスト取得
    public List<MultipleItem> getBag()
    {
        return _list;
    }

    public void addMultipleItem(GameObject itemObject, int num, ConstData.ITEM_KIND kind, bool save = true)
    {
        // A failed capacity check returns before any list or save change.
        if (isAddItem(itemObject, num) == false)
        {
            return;
        }

        var index = searchItemListIndex(itemObject);
        if (index == -1)
        {
            return;
        }

        Debug.Log("addMultipleItem:itemIndex:" + index);

        var existIndex = searchBagIndex(index);

        Debug.Log("addMultipleItem:existIndex:" + existIndex);

        //初めてなら
        if (existIndex == -1)
        {
            // First copy of this item: it gets a new entry, and a new save record when save is
            // true.
            var obj = new MultipleItem();

            obj.ItemObject = itemObject;
            obj.ItemIndex = index;
            obj.Num = num;

            _list.Add(obj);

            //新しくセーブデータを作る
            if (save == true)
            {
                ToolItemSaveData.Instance.createMultipleData(index, num, kind);
            }
        }
        else//存在しているならその分の数をプラスする
        {
            // An existing stack finds its save record by catalog index and kind and copies the new
            // count into it, whatever save is.
            var item = _list[existIndex];

            item.Num += num;

            //セーブデータの更新
            var data = ToolItemSaveData.Instance.searchMultipleDatas(index, kind);

            data.Num = item.Num;
        }


        // Runs after either branch, including when save is false.
        ToolItemSaveData.Instance.Save();
    }

    public void removeMultipleItem(GameObject itemObject, int num, ConstData.ITEM_KIND kind)
    {
        // Negative amounts are rejected, and removing 0 rewrites the same count.
        if (num < 0)
        {
            return;
        }

        //アイテムリストのインデックス
        var index = searchItemListIndex(itemObject);
        if (index == -1)
        {
            return;
        }

        //現在の鞄のアイテムのインデックス
        var bagIndex = searchBagIndex(index);
        if (bagIndex == -1)
        {
            return;
        }

        var saveIndex = ToolItemSaveData.Instance.searchToolIndex(index, kind);

        if (saveIndex == -1)
        {
            Debug.LogError("道具セーブの中にない!");
            return;
        }

        if (_list.Count <= bagIndex)
        {
            return;
        }

        if (bagIndex < 0)
        {
            return;
        }

        var item = _list[bagIndex];

        //今あるのから引く
        var subNum = item.Num - num;

        //0以下なら
        if (subNum <= 0)
        {
            // Removing at least the held amount deletes the entry and its save record. For
            // example, holding 3 and removing 5 gives -2, so the stack is removed instead of going
            // negative.
            _list.RemoveAt(bagIndex);

            //セーブ
            ToolItemSaveData.Instance.removeMultipleData(saveIndex);
            ToolItemSaveData.Instance.Save();
        }
        else//0より大きいなら
        {
            item.Num = subNum;

            //更新
            var save = ToolItemSaveData.Instance.getToolData(saveIndex);
            save.Num = item.Num;

            ToolItemSaveData.Instance.Save();
        }
    }

    /// <summary>
    /// Linear scan returning the first entry with this catalog index, or -1.
    /// </summary>
    private int searchBagIndex(int itemIndex)
    {
        for (int i = 0; i < _list.Count; i++)
        {
            if (_list[i].ItemIndex == itemIndex)
            {
                return i;
            }
        }

        return -1;
    }
}
