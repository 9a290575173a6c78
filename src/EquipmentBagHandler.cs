/*
 * Carries out BagHandler's weapon and armor work on an EquipmentBagList. It adds one
 * full-durability entry per requested piece and removes the piece matching a name and durability.
 * It also updates durability at a bag position, and returns counts and the lowest durability by
 * comparing item names.
 */
using UnityEngine;

public class EquipmentBagHandler : MonoBehaviour
{
    //装備を追加する
    public void addEquipmentItem(BagList list , GameObject item , int num, ConstData.ITEM_KIND kind)
    {
        var equpList = list as EquipmentBagList;

        // New pieces start at MaxDurable from WeaponStats or ArmorStats; -1 means neither
        // component is present.
        var durable = getDurable(item);

        if (durable == -1)
        {
            Debug.LogError("AddEquipmentBag;アイテムが装備でない!");
            return;
        }

        Debug.Log("装備アイテムの追加 Item:" + item + " :Num" + num);

        // Each piece is added and saved separately, and addDurableItem stops at 99 entries. For
        // example, adding 3 with 98 held stores only 1.
        for (int i = 0; i < num; i++)
        {
            equpList.addDurableItem(item, durable, kind, true);
        }
    }
    //装備を削除する(削除した鞄の位置を返す)
    public int removeEquipmentItem(BagList list , GameObject item, int durable, ConstData.ITEM_KIND kind)
    {
        var equpList = list as EquipmentBagList;

        //削除する耐久力アイテムのインデックスを調べる
        var bagIndex = equpList.searchDurableItemIndex(item, durable);
        equpList.removeDurableItem(bagIndex,kind);
        return bagIndex;
    }

    //耐久力を更新
    public void updateEquipmentItem(BagList list , int bagIndex ,  ConstData.ITEM_KIND kind, int oldDurable, int nowDurable)
    {
        var equpList = list as EquipmentBagList;

        equpList.updateDurableItem(bagIndex, oldDurable, nowDurable, kind);
    }

    //装備アイテムの個数を返す
    //具体的な番号は分からないので、持ってるアイテムのステータスから考える
    //注意：アイテムが無い場合は０を返すようにしてある
    public int getEquipmentItemNum(BagList list, GameObject item, ConstData.ITEM_KIND kind)
    {
        if (!item)
        {
            return 0;
        }

        var equpList = list as EquipmentBagList;

        // Any entry whose BaseShopItemStats Name equals the target's is counted, whichever object
        // it references.
        var target = item.GetComponent<BaseShopItemStats>();

        var bagList = equpList.getBag();

        var num = 0;

        for (int i = 0; i < bagList.Count; i++)
        {
            var checkItem = bagList[i].ItemObject.GetComponent<BaseShopItemStats>();

            if (!checkItem)
            {
                continue;
            }

            if (checkItem.Name == target.Name)
            {
                num++;
            }
        }

        return num;
    }


    //アイテムの中で一番小さい値を返す
    public int getMinDurable(BagList list, GameObject item, ConstData.ITEM_KIND kind)
    {
        var equpList = list as EquipmentBagList;

        var target = item.GetComponent<BaseShopItemStats>();

        var bagList = equpList.getBag();

        var minDurable = -1;

        for (int i = 0; i < bagList.Count; i++)
        {
            var checkItem = bagList[i].ItemObject.GetComponent<BaseShopItemStats>();

            if (!checkItem)
            {
                continue;
            }
            var checkDurable = bagList[i].Durable;

            if (checkItem.Name == target.Name)
            {
                //一番小さい耐久力を残す
                if (minDurable > checkDurable || minDurable == -1)
                {
                    // -1 means both "none yet" and the no-match result. For example, matching
                    // pieces at 30, 12 and 45 give 12.
                    minDurable = checkDurable;
                }
            }
        }

        return minDurable;
    }

    //装備品の耐久力を返す
    private int getDurable(GameObject item)
    {
        //武器かどうか
        var weapon = item.GetComponent<WeaponStats>();
        // Weapon stats are checked first, so an object with both components uses the weapon's
        // MaxDurable.
        if (weapon)
        {
            return weapon.MaxDurable;
        }

        //防具かどうか
        var armor = item.GetComponent<ArmorStats>();

        if (armor)
        {
            return armor.MaxDurable;
        }

        //装備でないなら
        return -1;
    }
}
