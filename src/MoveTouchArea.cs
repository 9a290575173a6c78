using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Drives the room-move overlay. When enabled, it attaches the source marker to the target room and
/// sizes the windows to the room's width. Each frame, a floor click becomes a destination slot
/// span, where the destination marker is placed and the move is judged. The judgement and the rooms
/// that would trade places are exposed through Exchange, ChangeRoomList, WindowNumber and
/// WindowFloor. FloorTouchDelegate and RoomTouchDelegate must be on the same GameObject.
/// </summary>
public class MoveTouchArea : MonoBehaviour {

    [SerializeField]private GameObject _targetRoom;
    public GameObject TargetRoom{
        get{ return _targetRoom;}
        set{_targetRoom = value;}
    }

    /// <summary>
    /// Holds the rooms lying wholly inside the destination span, or just the floor when the span is
    /// empty; it is empty when the move is refused.
    /// </summary>
    [SerializeField]private List<GameObject> _changeRoomList;
    public List<GameObject> ChangeRoomList{
        get{ return _changeRoomList;}
    }
    private bool _exchange;
    public bool Exchange{
        get{return _exchange;}
    }
    private int _windowNumber;
    public int WindowNumber{
        get{return _windowNumber;}
    }
    private int _windowFloor;
    public int WindowFloor{
        get{return _windowFloor;}
    }
    
    [SerializeField]private List<GameObject> _parentList;
    [SerializeField]private List<GameObject> _windowParentList;
    [SerializeField]private List<Image> _windowList;
    [SerializeField]private List<Image> _errorList;
    [SerializeField]private Camera _camera;
    private FloorTouchDelegate _dFloor;
    private RoomTouchDelegate _dRoom;
    private int _roomWidth;
    private GameObject _errorWindow;

	// Use this for initialization
	void Awake () {
        _dFloor = GetComponent<FloorTouchDelegate>();
        _dRoom = GetComponent<RoomTouchDelegate>();
        _roomWidth = 1;
        _exchange = false;
	}

    void OnEnable(){
        // Entry 0 marks the room being moved; entry 1 marks the destination.
        _windowParentList[0].gameObject.transform.SetParent(_targetRoom.transform);
        _windowParentList[0].gameObject.transform.localPosition = new Vector2(0f,0f);
        _roomWidth = getRoomWidth(_targetRoom);
        // Each slot adds 81 and each gap 12: width 1 gives 81, width 2 gives 174 and width 3 gives
        // 267.
        float sideSizeX = 81f * _roomWidth + (_roomWidth - 1) * 12f;
        for(int i = 0; i < _windowList.Count;i++){
            RectTransform rect = _windowList[i].GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(sideSizeX, rect.sizeDelta.y);
        }
        // One error image per width, so _errorList needs as many entries as the widest room.
        _errorWindow = _errorList[_roomWidth - 1].gameObject;
    }

    void OnDisable(){
        _roomWidth = 1;
        _exchange = false;
    }

	// Update is called once per frame
	void Update () {
        Vector2 tap = Input.mousePosition;
        // Returns a floor only on a mouse release over it, so most frames end here.
        GameObject floor = _dFloor.getClickFloor(_camera,tap);
        if(!floor){
            return;
        }
        _windowParentList[1].transform.SetParent(floor.transform);
        Vector2 pos = _dRoom.calcRoomPosition(_camera,floor,tap,_roomWidth);
        _windowParentList[1].transform.localPosition = pos;
        // Slots become 1-based here: Number 0 is slot 1.
        _changeRoomList = searchLayerRoom(floor,_dRoom.Number + 1,_roomWidth);
        _windowNumber = _dRoom.Number + 1;
        _windowFloor = _dFloor.Floor + 1;
        // All error images are hidden first, so only the current width's image can show.
        for(int i = 0; i < _errorList.Count; i++){
            _errorList[i].gameObject.SetActive(false);
        }
        if(_exchange){
            _windowList[1].gameObject.SetActive(true);
            
        }else{
            _windowList[1].gameObject.SetActive(false);
            _errorWindow.gameObject.SetActive(true);
        }
	}
    private int getRoomWidth(GameObject obj){
        // A missing target counts as width 1.
        if(!obj){
            return 1;
        }
        BaseMansionRoom room = obj.GetComponent<BaseMansionRoom>();
        return room.Width;
    }
    private List<GameObject> searchLayerRoom(GameObject floor,int tNum,int tWidth){
        List<GameObject> roomList = new List<GameObject>();
        _exchange = true;
        // hNum is the last slot covered; e.g. tNum 4 with width 2 covers 4 to 5.
        int hNum = tWidth + tNum - 1;
        BaseMansionRoom target = _targetRoom.GetComponent<BaseMansionRoom>();
        foreach(Transform childTrans in floor.transform){
            BaseMansionRoom child = childTrans.GetComponent<BaseMansionRoom>();
            if(!child){
                continue;
            }
            if(child.Kind == ConstData.ROOM_KIND.FLOOR){
                continue;
            }
            // The target itself is skipped, so its current position never blocks its own move.
            if(target.Number == child.Number && target.Floor == child.Floor){
                continue;
            }

            int bNum = child.Number;
            int bWidth = child.Width;
            int bHnum = bWidth + bNum - 1;
            bool same = false;
            // A room wholly inside the span will trade places; e.g. span 4 to 5 takes a width-1
            // room at 4.
            if(tNum <= bNum && hNum >= bHnum){
                roomList.Add(child.gameObject);
                same = true;
            }
            // A room cut by either end of the span refuses the move; e.g. span 4 to 5 against a
            // room at 3 to 4 fails because 4 lies inside it past its start.
            if(tNum <= bHnum && tNum > bNum || hNum >= bNum && hNum < bHnum){
                _exchange = false;
                roomList.Clear();
                return roomList;
            }
            if(target.Floor == child.Floor && same){
                // On the target's floor, kNum to jNum is the room's offset inside the span applied
                // from target.Number; e.g. target 1, span 4 to 5 and a room at 4 give 1 to 1.
                int kNum = bNum - tNum + target.Number;
                int jNum = kNum + child.Width - 1;
                // Refused when that landing range lies wholly inside the destination span.
                if(jNum >= tNum && jNum <= hNum && kNum <= hNum && kNum >= tNum){
                    _exchange = false;
                    roomList.Clear();
                    return roomList;
                }
                // Also refused when the landing range crosses either end of the span.
                if(jNum >= tNum && kNum < tNum || kNum <= hNum && jNum > hNum){
                    _exchange = false;
                    roomList.Clear();
                    return roomList;
                }
            }
        }
        // An allowed span with no rooms is an empty spot, returned as the floor itself.
        if(roomList.Count <= 0){
            roomList.Add(floor);
        }
        Debug.Log("OK");
        return roomList;
    }
}
