/*
 * Commits a room move when the touch area reports a valid exchange. The selected room and the
 * rooms it trades places with swap floor and number, both on their components and in the saved
 * room data, and the data is saved. They then swap floor parents and have their positions
 * recomputed from the new numbers. Finally the cancel button's handler restores the windows and
 * ends move mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class MansionMoveOKButton : MonoBehaviour {
    [SerializeField]
    private MoveTouchArea _touchArea;

    [SerializeField]
    private MansionMoveCancelButton _cancelButton;

    public void clickMoveOKButton() {
        if(!_touchArea.Exchange)
            return;

        swapRoomInfo(_touchArea.TargetRoom, _touchArea.ChangeRoomList, _touchArea.WindowFloor, _touchArea.WindowNumber);
        swapFloorParent(_touchArea.TargetRoom, _touchArea.ChangeRoomList);
        // Runs after swapRoomInfo, because positions are derived from the updated Number and
        // Width.
        calcRoomPosition(_touchArea.TargetRoom);

        for(int i = 0; i < _touchArea.ChangeRoomList.Count; i++)
            calcRoomPosition(_touchArea.ChangeRoomList[i]);

        _cancelButton.clickMoveCancelButton();
    }


    /// <summary>
    /// Each exchanged room keeps its offset but moves to the target's old slot. For example, with
    /// the target at number 2 and destination wNum 5, rooms 5 and 6 become 2 and 3 on the target's
    /// floor, and the target becomes number 5 on wFloor. Each save record is looked up by floor and
    /// number before those values are overwritten, since the lookup depends on them.
    /// </summary>
    private void swapRoomInfo(GameObject target, List<GameObject> change, int wFloor, int wNum) {
        BaseMansionRoom baseTarget = target.GetComponent<BaseMansionRoom>();
        RoomSaveData.RoomData saveTarget = RoomSaveData.Instance.searchRoomData(baseTarget.Floor, baseTarget.Number);

        for(int i = 0; i < change.Count; i++) {
            if(!isRoom(change[i]))
                continue;

            BaseMansionRoom baseChange = change[i].GetComponent<BaseMansionRoom>();
            RoomSaveData.RoomData saveChange = RoomSaveData.Instance.searchRoomData(baseChange.Floor, baseChange.Number);

            //変更する側の変数を入れ替え
            baseChange.Number = baseChange.Number - wNum + baseTarget.Number;
            baseChange.Floor = baseTarget.Floor;

            //セーブデータを更新
            saveChange.Number = baseChange.Number;
            saveChange.Floor = baseChange.Floor;
        }

        //移動対象の情報を、移動先の情報に更新
        baseTarget.Floor = wFloor;
        baseTarget.Number = wNum;

        //移動対象のセーブデータを更新
        saveTarget.Floor = baseTarget.Floor;
        saveTarget.Number = baseTarget.Number;

        RoomSaveData.Instance.Save();
    }

    /// <summary>
    /// change must hold at least one object. If its first entry is a floor rather than a room, the
    /// target just moves onto that floor. Otherwise the exchanged rooms move to the target's floor,
    /// and the target moves to the first exchanged room's floor.
    /// </summary>
    private void swapFloorParent(GameObject target, List<GameObject> change) {
        GameObject targetFloor = target.transform.parent.gameObject;
        GameObject changeFloor;
        if(!isRoom(change[0])) {
            changeFloor = change[0];
        }
        else {
            changeFloor = change[0].transform.parent.gameObject;

            for(int i = 0; i < change.Count; i++) {
                change[i].transform.SetParent(targetFloor.transform);
            }
        }

        target.transform.SetParent(changeFloor.transform);
    }

    /// <summary>
    /// Centres a room across the slots it spans. For example, Number 3 and Width 2 give index 2 and
    /// dPos 0.5, so x = POS_X_START_FLOOR + 2.5 × SIZE_WIDTH_FLOOR.
    /// </summary>
    private void calcRoomPosition(GameObject obj) {
        BaseMansionRoom room = obj.GetComponent<BaseMansionRoom>();
        if(!isRoom(obj)) {
            return;
        }
        int index = room.Number - 1;
        int width = room.Width;         //部屋の横幅
        float dPos = (width - 1) / 2f;
        float posX = ConstData.POS_X_START_FLOOR + (index + dPos) * ConstData.SIZE_WIDTH_FLOOR;
        float posY = ConstData.POS_Y_START_FLOOR;

        room.transform.localPosition = new Vector2(posX, posY);
    }

    /// <summary>
    /// Objects without BaseMansionRoom, and objects of kind FLOOR, are not rooms.
    /// </summary>
    private bool isRoom(GameObject room) {
        BaseMansionRoom baseRoom = room.GetComponent<BaseMansionRoom>();
        if(!baseRoom)
            return false;

        if(baseRoom.Kind == ConstData.ROOM_KIND.FLOOR)
            return false;

        return true;
    }
}
