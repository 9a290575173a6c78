/*
 * On click, adds 20 of each listed object to the bag as a material through BagHandler, which saves
 * after each add.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugItemAddButton : MonoBehaviour
{
    [SerializeField]
    private BagHandler _bagHandler;
    [SerializeField]
   private List<GameObject> _materialList;
    public void clickItemAddButton()
    {
        for (int i = 0; i < _materialList.Count; i++)
        {
            _bagHandler.addItem(_materialList[i], ConstData.ITEM_KIND.MATERIAL, 20);
        }
    }
}
