/*
 * Tool bag that resolves items by name. searchItemListIndex finds the catalog position among the
 * item list's tool entries by BaseItemStats.Name. searchBagListIndex finds the bag entry by the
 * Unity object name. Null objects, objects without stats and unmatched names all give -1.
 */
using UnityEngine;

public class ToolBagList : MultipleItemBagList
{
    //リストの要素を調べる
    public override int searchItemListIndex(GameObject obj)
    {
        if (obj == null)
        {
            return -1;
        }

        var info = obj.GetComponent<BaseItemStats>();

        if (info == null)
        {
            return -1;
        }
        var checkName = info.Name;

        var list = _itemList.ToolList;

        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];

            if (item == null)
            {
                continue;
            }

            var itemInfo = item.GetComponent<BaseItemStats>();

            if (itemInfo == null)
            {
                continue;
            }

            // The first name match wins, so duplicate names in the catalog resolve to the lowest
            // index.
            if (itemInfo.Name == checkName)
            {
                return i;
            }

        }

        return -1;
    }

    public override int searchBagListIndex(GameObject obj)
    {
        if (obj == null)
        {
            return -1;
        }

        var info = obj.GetComponent<BaseItemStats>();

        if (info == null)
        {
            return -1;
        }
        var checkName = info.name;//目原が"itme0(clone)"の名前だったのでnameをつかってます。

        var list = getBag();

        for(int i=0;i< list.Count;i++)
        {
            var bagItem = list[i];

            if(bagItem==null)
            {
                continue;
            }

            var item = bagItem.ItemObject;

            if (item == null)
            {
                continue;
            }

            var itemInfo = item.GetComponent<BaseItemStats>();

            if (itemInfo == null)
            {
                continue;
            }

            // name is the Unity object name, not the Name stat, so entries match only when object
            // names are identical.
            if (itemInfo.name == checkName)
                return i;
        }

        return -1;
    }
}
