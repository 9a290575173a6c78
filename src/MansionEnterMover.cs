/*
 * Places the room entry window above a chosen room, then keeps it inside the horizontal limits.
 * When the window is pushed back, the arrow is shifted by the same overshoot so it keeps pointing
 * at the room. The limits depend on the window image's current width, so the window changer's
 * layout must already be applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class MansionEnterMover :MonoBehaviour {
    [SerializeField]
    private GameObject _enterManager;

    [SerializeField]
    private GameObject _enterWindow;

    [SerializeField]
    private GameObject _enterArrow;

    [SerializeField]
    private Image _windowImage;

    private void Awake() {
    }

    public void moveEnterWindow(GameObject room) {
        _enterManager.SetActive(true);
        // The window is parented to the room to place it 100 units above the room's origin. It is
        // then re-parented to the manager, and SetParent's default keeps that world position.
        _enterWindow.transform.SetParent(room.transform);
        _enterWindow.transform.localPosition = new Vector2(0f, 100f);
        _enterWindow.transform.SetParent(_enterManager.transform);

        // Resets the arrow to the window's horizontal centre before any clamping shifts it.
        _enterArrow.transform.localPosition = new Vector2(0f, _enterArrow.transform.localPosition.y);

        Vector2 windowPos = _enterWindow.transform.localPosition;
        // 336 is the full-width window. Narrower windows may move farther out. For example, a
        // width of 231 gives dWidth 52.5, and the limit becomes ±192.5.
        float dWidth = (336f - _windowImage.rectTransform.sizeDelta.x) / 2f;
        rightLimit(windowPos, dWidth);
        leftLimit(windowPos, dWidth);
    }

    /// <summary>
    /// For example, at full width the offset is 140. A window at x = 200 is moved to 140, and the
    /// arrow shifts right by 60.
    /// </summary>
    private void rightLimit(Vector2 windowPos, float dWidth) {
        float offset = 140f + dWidth;
        if(windowPos.x < offset)
            return;

        float dPos = windowPos.x - offset;
        _enterWindow.transform.localPosition = new Vector2(offset, windowPos.y);
        Vector2 arrowPos = _enterArrow.transform.localPosition;
        arrowPos.x += dPos;
        _enterArrow.transform.localPosition = arrowPos;
    }

    /// <summary>
    /// Here dPos is zero or negative. For example, x = −180 at full width is clamped to −140, and
    /// the arrow moves 40 to the left.
    /// </summary>
    private void leftLimit(Vector2 windowPos, float dWidth) {
        float offset = -(140f + dWidth);
        if(windowPos.x > offset)
            return;

        float dPos = windowPos.x - offset;
        _enterWindow.transform.localPosition = new Vector2(offset, windowPos.y);
        Vector2 arrowPos = _enterArrow.transform.localPosition;
        arrowPos.x += dPos;
        _enterArrow.transform.localPosition = arrowPos;
    }
}
