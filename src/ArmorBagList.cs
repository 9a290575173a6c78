/*
 * Finds armor by name in two places: the master armor list in _itemList, and this bag's durable
 * entries, where durability must also match. Both searches return the first matching index, or -1
 * when the object is null, lacks ArmorStats, or nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmorBagList : EquipmentBagList 
{
	public override int searchItemListIndex(GameObject obj)
    {
		if(obj == null)
		{
			return -1;
		}

		ArmorStats arm = obj.GetComponent<ArmorStats>();
		if(arm==null)
		{
			return -1;
		}

        string name = arm.Name;

        List<GameObject> armorList = _itemList.ArmorList;
        for (int i = 0 ; i < armorList.Count ; i++)
        {
			GameObject itemObj = armorList[i];
        	if(itemObj == null )
			{
				continue;
			}

			// Null slots are skipped, but every non-null slot of the master list is expected to
			// carry ArmorStats.
			ArmorStats itemArm = itemObj.GetComponent<ArmorStats>();
	        if(itemArm.Name==name)
	        {
	            return i;
	        }
        }

        return -1;
    }

	public override int searchDurableItemIndex(GameObject item,int durable)
    {
		if(item == null)
		{
			return -1;
		}

		ArmorStats arm = item.GetComponent<ArmorStats>();
		if(arm == null)
		{
			return -1;
		}

        string name = arm.Name;

        List<DurableItem> bag = getBag();
        for (int i = 0 ; i < bag.Count ; i++)
        {
			DurableItem bagItem = bag[i];
            if(bagItem == null)
			{
				continue;
			}

			GameObject itemObj =bag[i].ItemObject;
			if(itemObj == null )
			{
				continue;
			}

			ArmorStats itemArm = itemObj.GetComponent<ArmorStats>();
			if(itemArm == null)
			{
				continue;
			}

	        // Two bag entries holding the same armor with different durability stay distinct,
	        // because a match needs both Name and Durable to be equal.
	        if(itemArm.Name==name && bagItem.Durable==durable)
	        {
	            return i;
	        }
        }

        return -1;
    }
}
