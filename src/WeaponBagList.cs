/*
 * Weapon bag that identifies weapons by the Name on WeaponStats. searchItemListIndex gives the
 * position among the item list's weapon entries. searchDurableItemIndex gives the first bag entry
 * with that name and an exact durability. Both return -1 for null objects, objects without
 * WeaponStats, or no match.
 */
using UnityEngine;

public class WeaponBagList : EquipmentBagList
{
    //リストの要素を調べる
    public override int searchItemListIndex(GameObject obj)
    {
        if (obj == null)
        {
            return -1;
        }

        var info = obj.GetComponent<WeaponStats>();

        if (info == null)
        {
            return -1;
        }
        var checkName = info.Name;

        // Only the weapon list is searched, so an object without WeaponStats never resolves here.
        var list = _itemList.WeaponList;

        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];

            if (item == null)
            {
                continue;
            }

            var itemInfo = item.GetComponent<WeaponStats>();

            if (itemInfo == null)
            {
                continue;
            }

            if (itemInfo.Name == checkName)
            {
                return i;
            }

        }

        return -1;
    }

    public override int searchDurableItemIndex(GameObject item, int durable)
    {
        if (item == null)
        {
            return -1;
        }

        var info = item.GetComponent<WeaponStats>();
        if (info == null)
        {
            return -1;
        }
        var checkName = info.Name;

        var list = getBag();

        for (int i = 0; i < list.Count; i++)
        {
            var bagItem = list[i];

            if (bagItem == null)
            {
                continue;
            }

            var obj = bagItem.ItemObject;

            if (obj == null)
            {
                continue;
            }

            var itemInfo = obj.GetComponent<WeaponStats>();

            if (itemInfo == null)
            {
                continue;
            }

            // Name and durability must both match, and the first such entry wins. For example,
            // with durabilities 20, 35, 20 for one sword, asking for 20 returns 0.
            if (itemInfo.Name == checkName && bagItem.Durable == durable)
            {
                return i;
            }
        }

        return -1;
    }
}
