/*
 * Finds a material by name in the master material list and in this bag's multiple-item entries.
 * Each search returns the first matching index, or -1 on a null object, missing MaterialStatus or
 * no match.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialBagList : MultipleItemBagList 
{
    public override int searchItemListIndex(GameObject obj)
    {
		if(obj == null)
		{
			return -1;
		}

		MaterialStatus mate = obj.GetComponent<MaterialStatus>();
		if(mate == null)
		{
			Debug.Log("資材情報なし");
			return -1;
		}

        string name = mate.Name;


        List<GameObject> materialList = _itemList.MaterialList;
        for (int i = 0 ; i < materialList.Count ; i++)
        {
 			if(materialList[i] == null )
			{
				Debug.Log("i:"+i+" マテリアルリストなし");
				continue;
			}

			MaterialStatus itemMate = materialList[i].GetComponent<MaterialStatus>();
	        // Master-list slots without MaterialStatus are skipped rather than matched.
	        if(itemMate != null && itemMate.Name==name)
	        {
	            return i;
	        }
        }

        return -1;
    }

	public override int searchBagListIndex(GameObject obj)
    {
		if(obj == null)
		{
			return -1;
		}

		MaterialStatus mate = obj.GetComponent<MaterialStatus>();
		if(mate == null)
		{
			return -1;
		}

        // This search compares the Unity object name of the MaterialStatus component, while
        // searchItemListIndex compares its Name property.
        string name = mate.name;

        List<MultipleItem> bag = getBag();
        for (int i = 0 ; i < bag.Count ; i++)
        {

			// ヌルチェック
			MultipleItem bagItem = bag[i];

			
            // Null entries, entries without an object and objects without MaterialStatus are all
            // skipped.
            if(bag[i] == null)
			{
				continue;
			}

			GameObject itemObj =bagItem.ItemObject;
			if(itemObj == null )
			{
				continue;
			}

			MaterialStatus itemMate = itemObj.GetComponent<MaterialStatus>();
			if(itemMate == null)
			{
				continue;
			}

	        if(itemMate.name==name)
	        {
	            return i;
	        }
        }

        return -1;
    }
}
