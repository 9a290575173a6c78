/*
 * Confirms a room level-up once the material check passes. It pauses the BGM, calls
 * updatePayment(true), removes the listed materials and replaces the old room with a new instance
 * of the product prefab. It then raises the saved level and updates level-up missions. The room
 * swap also starts the build effect, which resumes the BGM when it finishes. The material list,
 * product prefab and room to replace all come from the temp data filled earlier.
 */
using UnityEngine;

public class MansionLevelUpConfirmButton : BaseShopConfirmOKButton {

    [SerializeField]private MansionRoomCreator _roomCreator;
    [SerializeField]private MissionClear _missionClear;
    [SerializeField]private BuildLevelUpEffect _buildUpEffect;
    [SerializeField]private BuildCompleteOKButton _buildCompOKButton;
    private MaterialCheckButton _materialCheck;
    private CompositionProductTempData _compTempData;
    
    void Awake(){
        _materialCheck = GetComponent<MaterialCheckButton>();
        _compTempData = _tempData.GetComponent<CompositionProductTempData>();
    }
    public void clickLevelUpButton(){
        _materialCheck.clickMaterialCheckButton();
        // A failed check stops before any payment, material or room change.
        if(!_materialCheck.Check){
            return;
        }
        BGMManager.InstanceBGMManager.PauseBGM(true); //BGM停止
        updatePayment(true);
        updateMaterial();
        int levelUpNum = levelUpRoom();
        updateMission(levelUpNum);
        _materialCheck.changeCheckVisible();
    }
    //素材減らす
    private void updateMaterial(){
        for(int i = 0; i < _compTempData.MaterialList.Count; i++){
            CompositionList.MaterialData data = _compTempData.MaterialList[i];
            // Removes each entry's Num from the bag as a material item.
            _bagHandler.removeItem(data.Material,ConstData.ITEM_KIND.MATERIAL,data.Num,-1);
        }
    }
    //部屋レベルアップ処理
    private int levelUpRoom(){
        BuildLevelUpTempData buildTempData = _tempData.GetComponent<BuildLevelUpTempData>();
        GameObject baseRoom = buildTempData.BaseRoom;
        // The new room is placed at the old room's center, then moved up to the old room's parent,
        // so destroying the old room leaves it intact.
        GameObject levelup = Instantiate(_tempData.ProductData,baseRoom.transform);
        levelup.transform.parent = baseRoom.transform;
        levelup.transform.localPosition = new Vector2(0,0);
        levelup.transform.parent = baseRoom.transform.parent;
        BaseMansionRoom roomData = baseRoom.GetComponent<BaseMansionRoom>();
        BaseMansionRoom newRoom = levelup.GetComponent<BaseMansionRoom>();
        // Registered with the old room's kind, floor and number; the accessor entry uses the new
        // room's kind.
        _roomCreator.addRoomData(levelup.GetComponent<BaseMansionRoom>(),roomData.Kind,roomData.Floor,roomData.Number);
        _roomCreator.addAccessorData(levelup,newRoom.Kind,roomData.Floor,roomData.Number);
        // Raises the saved level by one for the record at the new room's floor and number.
        updateRoomSaveData(newRoom.Floor,newRoom.Number);
        DestroyObject(baseRoom);
        
        _buildUpEffect.startBuildEffect(newRoom);

        // The new instance's level is what missions are checked against.
        return newRoom.Level;
    }
    private void updateRoomSaveData(int floor,int number){
        RoomSaveData.RoomData data = RoomSaveData.Instance.searchRoomData(floor,number);
        data.Level ++;
        RoomSaveData.Instance.Save();
    }
    private void updateMission(int level){
        // Uses the product prefab's kind; a prefab without BaseMansionRoom skips the mission
        // update.
        BaseMansionRoom room = _tempData.ProductData.GetComponent<BaseMansionRoom>();
        if(!room){
            return;
        }
        Debug.Log("UpdateMission(LevelUp):" + level);
        // The result is stored on the completion OK button.
        _buildCompOKButton.MissionResult = _missionClear.updateLevelUpClear(room.Kind,level);
    }
}
