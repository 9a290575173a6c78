/*
 * Shared holder for the recipe that is currently selected. The sale toggle writes it, and both the
 * material window and the buy button read the material list and yield count from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CompositionProductTempData :BaseTempData {
    [SerializeField]
    private List<CompositionList.MaterialData> _materialList;

    [SerializeField]
    private int _compositionNum;

    public List<CompositionList.MaterialData> MaterialList {
        get { return _materialList; }
        set { _materialList = value; }
    }

    public int CompositionNum {
        get { return _compositionNum; }
        set { _compositionNum = value; }
    }
}
