using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Finds which registered floor a release landed on and remembers its index in Floor, -1 when none.
/// </summary>
public class FloorTouchDelegate : MonoBehaviour {

    [SerializeField]private GameDisplayScale _scaler;
    [SerializeField]private List<GameObject> _floorList = new List<GameObject>();
    private int _floor = -1;
    public int Floor{
        get{ return _floor;}
    }

    public void initFloorList(){
        _floorList.Clear();
    }
    public void addFloor(GameObject floor){
        _floorList.Add(floor);
    }
    public void deleteFloorInfo(){
        _floor = -1;
    }
    public GameObject getClickFloor(Camera camera,Vector2 click){
        //クリックされた時
        if(Input.GetMouseButtonUp(0)){
            for(int i = 0; i < _floorList.Count; i++){
                GameObject floor = _floorList[i];
                RectTransform obj = floor.GetComponent<RectTransform>();
                Vector2 localPos = (Vector2)floor.transform.localPosition;
                Vector3 screenPos = camera.WorldToScreenPoint(floor.transform.position);
                Vector2 scale = _scaler.getDisplayScale();
                // Floor bounds in screen pixels: the rect size scaled to the display, centred on
                // the floor's screen point.
                Vector2 pos = new Vector2(screenPos.x - obj.sizeDelta.x * scale.x / 2f,screenPos.y - obj.sizeDelta.y * scale.y / 2f);
                Vector2 pos2 = new Vector2(screenPos.x + obj.sizeDelta.x * scale.x / 2f,screenPos.y + obj.sizeDelta.y * scale.y / 2f);
                // The tap must also hit a UI object whose name contains this object's name;
                // otherwise no floor is returned at all, even if a later floor would match.
                if(!isTouchArea(click,gameObject.name)){
                    return null;
                }
                // Bounds are inclusive, so a tap on the border between two floors goes to the
                // earlier one in the list.
                if(pos.x <= click.x && pos2.x >= click.x && pos.y <= click.y && pos2.y >= click.y){
                    _floor = i;
                    return floor;
                }
            }
        }
        return null;

    }
    public Transform getFloorTransform(int index){
        return _floorList[index].transform;
    }
    //対象のオブジェクトが触られたか否か
    private bool isTouchArea(Vector2 pos,string areaName) {
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        pointer.position = pos;
        List<RaycastResult> lists = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointer,lists);
        UnityEngine.Debug.Log("位置" + pos + " result数:" + lists.Count + " エリア名:" + areaName);
        for(int i = 0; i < lists.Count ;i++){
            UnityEngine.Debug.Log("i" + i + " エリア名:" + areaName + " 相手:" + lists[i].gameObject.name);
            //自分(タップ対象のエリア)の子に含まれているかの判定
            if(lists[i].gameObject.name.Contains(areaName)){
                return true;
            }
        }
        return false;
    }
   
}
