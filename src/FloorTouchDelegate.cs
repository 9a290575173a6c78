/*
 * Finds the registered floor under a mouse release. Each floor's center is projected to screen
 * space and the click is tested against the floor's rect, scaled by the display scale. A UI
 * raycast must also hit an object whose name contains this GameObject's name. Floors are
 * registered through initFloorList and addFloor; the hit floor's list index is kept in Floor until
 * deleteFloorInfo resets it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class FloorTouchDelegate : MonoBehaviour {

    [SerializeField]private GameDisplayScale _scaler;
    [SerializeField]private List<GameObject> _floorList = new List<GameObject>();
    /// <summary>
    /// -1 means no floor has been hit since creation or the last reset.
    /// </summary>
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
                RectTransform rect = floor.GetComponent<RectTransform>();
                Vector2 localPos = (Vector2)floor.transform.localPosition;
                Vector3 screenPos = camera.WorldToScreenPoint(floor.transform.position);
                Vector2 scale = _scaler.getDisplayScale();
                // Bounds are the screen center plus or minus half the scaled size; e.g. width 100
                // at scale 2 centered at x 300 spans 200 to 400.
                Vector2 minPos = new Vector2(screenPos.x - rect.sizeDelta.x * scale.x / 2f,screenPos.y - rect.sizeDelta.y * scale.y / 2f);
                Vector2 maxPos = new Vector2(screenPos.x + rect.sizeDelta.x * scale.x / 2f,screenPos.y + rect.sizeDelta.y * scale.y / 2f);
                // This check does not depend on the floor, so failing it on the first floor ends
                // the search with null.
                if(!isTouchArea(click,gameObject.name)){
                    return null;
                }
                // The first floor in list order containing the click wins, and edges count as
                // inside.
                if(minPos.x <= click.x && maxPos.x >= click.x && minPos.y <= click.y && maxPos.y >= click.y){
                    _floor = i;
                    return floor;
                }
            }
        }
        return null;

    }
    /// <summary>
    /// index is used as given; a value outside the list throws.
    /// </summary>
    public Transform getFloorTransform(int index){
        return _floorList[index].transform;
    }
    //対象のオブジェクトが触られたか否か
    private bool isTouchArea(Vector2 pos,string areaName) {
        PointerEventData pointer = new PointerEventData(EventSystem.current);
        pointer.position = pos;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(pointer,results);
        UnityEngine.Debug.Log("位置" + pos + " result数:" + results.Count + " エリア名:" + areaName);
        for(int i = 0; i < results.Count ;i++){
            UnityEngine.Debug.Log("i" + i + " エリア名:" + areaName + " 相手:" + results[i].gameObject.name);
            //自分(タップ対象のエリア)の子に含まれているかの判定
            if(results[i].gameObject.name.Contains(areaName)){
                return true;
            }
        }
        return false;
    }
   
}
