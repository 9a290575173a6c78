/*
 * Turns a click on a floor into one of six equal slots and a local position for a marker spanning
 * width slots. The chosen 0-based start slot is stored in Number until deleteRoomInfo resets it to
 * -1.
 */
using UnityEngine;
    
public class RoomTouchDelegate : MonoBehaviour {

    [SerializeField]private GameDisplayScale _scaler;
    private int _number = -1;
    public int Number{
        get{ return _number;}
    }
    public void deleteRoomInfo(){
        _number = -1;
    }
    public Vector2 calcRoomPosition(Camera camera,GameObject floor,Vector2 click,int width){
        Vector3 screenPos = camera.WorldToScreenPoint(floor.transform.position);
        RectTransform rect = floor.GetComponent<RectTransform>();
        int num = getRoomNumber(screenPos,rect,click);
        // Pulls the start back so the span fits; e.g. slot 5 with width 2 becomes 4. A miss stays
        // -1.
        num = num + width > NUM_FLOOR_SPLIT ? NUM_FLOOR_SPLIT - width : num;

        _number = num;
        // Centers the span; e.g. width 3 at num 1 centers on slot 2.
        float posX = ConstData.POS_X_START_FLOOR + ConstData.SIZE_WIDTH_FLOOR * (num + (width - 1 )/ 2f);
        float posY = -8.9f;
        float offsetX = num * 0.5f + 1f;
        if(width == 2){
            // Example: width 2 at num 2 gives 2, halved to 1, then adds 0.25 and subtracts 0.5,
            // giving 0.75.
            offsetX = offsetX / 2f;
            offsetX += (num - 1) * 0.25f - 0.5f;
        }else if(width == 3){
            offsetX += 0.5f;
        }
        // A per-width tweak; offsetX is added to X and the Y output is a fixed depth.
        posX = posX + offsetX;
        return new Vector2(posX,posY);
    }
    private int getRoomNumber(Vector3 pos,RectTransform rect,Vector2 click){
        Vector2 scale = _scaler.getDisplayScale();
        UnityEngine.Debug.Log("Width:" + Screen.width + " Height:" + Screen.height);
        UnityEngine.Debug.Log("RX:" + rect.sizeDelta.x + " RY:" + rect.sizeDelta.y);
        UnityEngine.Debug.Log("SX:" + scale.x + " SY:" + scale.y);
        UnityEngine.Debug.Log("Click:" + click);
        // Splits the scaled rect width into six; startX is the rect's left edge in screen space.
        float slotWidth = rect.sizeDelta.x * scale.x / (float)NUM_FLOOR_SPLIT;
        float startX = pos.x - rect.sizeDelta.x * scale.x / 2f;
        for(int i = 0; i < NUM_FLOOR_SPLIT; i++){
            float slotLeft = startX + (slotWidth * i);
            float slotRight = slotLeft + slotWidth;
            // A click on a shared edge goes to the lower slot.
            if(slotLeft <= click.x && slotRight >= click.x ){
                return i;
            }
        }
        return -1;
    }
    private static int NUM_FLOOR_SPLIT = 6;
}
