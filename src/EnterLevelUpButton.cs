/*
 * On click, copies the level-up data from the accessor into the shared temp data. This includes
 * the converted material list, the upgraded room prefab with its cost, and the room it will
 * replace. Visibility is then toggled through an optional VisibleGameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EnterLevelUpButton : MonoBehaviour {

    [SerializeField]private BaseTempData _tempData;
    [SerializeField]private MansionLevelUpAccessor _accessor;
    /// <summary>
    /// Write-only, so the accessor can be assigned from code as well as from the inspector.
    /// </summary>
    public MansionLevelUpAccessor Accessor{set{ _accessor = value;}}
    private VisibleGameObject _visible;
    [SerializeField]private Text _paymentText;

    private void Awake(){
        _visible = GetComponent<VisibleGameObject>();
    }
    public void clickLevelUpButton(){
        CompositionProductTempData compTempData = _tempData.GetComponent<CompositionProductTempData>();
        // The cast requires LevelUpInfo to be a MansionRoomLevelUpInfo.
        MansionRoomLevelUpInfo info = (MansionRoomLevelUpInfo)_accessor.LevelUpInfo;
        List<CompositionList.MaterialData> compList =  info.changeCompositionList();
        compTempData.MaterialList = compList;
        ProductTempData productTempData = _tempData.GetComponent<ProductTempData>();
        productTempData.ProductData = _accessor.LevelUpRoomObject;
        productTempData.ProductValue = info.Money;
        BuildLevelUpTempData buildTempData = _tempData.GetComponent<BuildLevelUpTempData>();
        buildTempData.BaseRoom = _accessor.BaseRoom;
        if(_visible){
            _visible.changeVisible();
        }
    }
}
