/*
 * Routes bag requests to the list for an item kind, indexing _bagList by the kind's enum value.
 * Weapons and armor go through EquipmentBagHandler, and tools and materials through
 * MultipleBagHandler. Every add, remove or durability update then writes the matching save data.
 * Awake looks up both handlers on this same GameObject, so they are expected to sit beside this
 * component.
 */
using System.Collections.Generic;
using UnityEngine;

public class BagHandler : MonoBehaviour
{
    /// <summary>
    /// Indexed by (int)ConstData.ITEM_KIND, so the element order must follow that enum's values.
    /// </summary>
    [SerializeField]
    //アイテムリスト
    private List<BagList> _bagList;
    //装備・複数リスト実行クラス
    private EquipmentBagHandler _hdlEqup;
    private MultipleBagHandler _hdlMulti;

    private void Awake()
    {
        _hdlEqup = GetComponent<EquipmentBagHandler>();
        _hdlMulti = GetComponent<MultipleBagHandler>();
    }

    //追加できるか?
    public bool isOverBag(GameObject item, ConstData.ITEM_KIND kind, int num)
    {
        // isAddItem reports whether the addition fits, so the result is inverted: true here means
        // the bag would overflow.
        var canAdd = _bagList[(int)kind].isAddItem(item, num);

        return !canAdd;
    }

    //現在の個数を返す
    public int getBagItemNum(GameObject item, ConstData.ITEM_KIND kind)
    {
        if (kind == ConstData.ITEM_KIND.WEAPON ||
            kind == ConstData.ITEM_KIND.ARMOR)
        {
            return _hdlEqup.getEquipmentItemNum(_bagList[(int)kind], item, kind);
        }
        else
        {
            return _hdlMulti.getMultipleItemNum(_bagList[(int)kind], item);
        }
    }

    //存在する装備アイテムの内、最小の耐久力を返す
    public int getMinDurableEquipmentItem(GameObject item, ConstData.ITEM_KIND kind)
    {
        if (kind == ConstData.ITEM_KIND.WEAPON ||
            kind == ConstData.ITEM_KIND.ARMOR)
        {
            return _hdlEqup.getMinDurable(_bagList[(int)kind], item, kind);
        }
        // Kinds other than weapon and armor always get -1.
        return -1;
    }

    //複数アイテムが足りているかを返す
    public bool isEnoughMultipleItem(GameObject item, ConstData.ITEM_KIND kind, int num)
    {
        if (kind == ConstData.ITEM_KIND.TOOL ||
            kind == ConstData.ITEM_KIND.MATERIAL)
        {
            return _hdlMulti.isEnoughMultipleItem(_bagList[(int)kind], item, num);
        }else
        {
            return false;
        }
    }

    // アイテムを追加
    public void addItem(GameObject item, ConstData.ITEM_KIND kind, int num)
    {
        //装備
        if (kind == ConstData.ITEM_KIND.WEAPON ||
            kind == ConstData.ITEM_KIND.ARMOR)
        {
            _hdlEqup.addEquipmentItem(_bagList[(int)kind], item, num , kind);
            //セーブ
            EquipmentSaveData.Instance.Save();
        }//複数
        else if (kind == ConstData.ITEM_KIND.TOOL ||
            kind == ConstData.ITEM_KIND.MATERIAL)
        {
            _hdlMulti.addMultipleItem(_bagList[(int)kind], item, num, kind);
            //セーブ
            ToolItemSaveData.Instance.Save();
        }
    }

    // アイテムを削除(装備は削除した鞄の位置を返す。それ以外は-1)
    public int removeItem(GameObject item, ConstData.ITEM_KIND kind, int num, int durable = -1)
    {
        //装備
        if (kind == ConstData.ITEM_KIND.WEAPON ||
            kind == ConstData.ITEM_KIND.ARMOR)
        {
            // Removes the piece whose name and durability both match. The returned bag position
            // lets the caller address that slot later, and -1 means nothing matched.
            var bagIndex = _hdlEqup.removeEquipmentItem(_bagList[(int)kind], item,durable, kind);
            //セーブ
            EquipmentSaveData.Instance.Save();
            return bagIndex;
        }//複数
        else if (kind == ConstData.ITEM_KIND.TOOL ||
            kind == ConstData.ITEM_KIND.MATERIAL)
        {
            // Stack kinds use num and have no single slot to report, so they fall through to -1.
            _hdlMulti.removeMultipleItem(_bagList[(int)kind], item, num, kind);
            //セーブ
            ToolItemSaveData.Instance.Save();
        }
        return -1;
    }

    // 鞄の位置を指定して装備アイテムを削除
    public void removeDurableItem(int bagIndex, ConstData.ITEM_KIND kind)
    {
        (_bagList[(int)kind] as EquipmentBagList).removeDurableItemInBagIndex(bagIndex, kind);
    }

    // 現在耐久力を更新
    public void updateDurableItem(int bagIndex , ConstData.ITEM_KIND kind, int oldDurable, int nowDurable)
    {
        // Only weapons and armor carry durability; any other kind is ignored and nothing is saved.
        if (kind == ConstData.ITEM_KIND.WEAPON ||
            kind == ConstData.ITEM_KIND.ARMOR)
        {
            _hdlEqup.updateEquipmentItem(_bagList[(int)kind], bagIndex , kind, oldDurable, nowDurable);
            //セーブ
            EquipmentSaveData.Instance.Save();
        }
    }
}
