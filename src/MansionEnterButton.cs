/*
 * Opens the assigned shop window, toggles this button's visibility and switches the mansion music
 * to the shop track.
 */
using UnityEngine;

public class MansionEnterButton :MonoBehaviour {
    private GameObject _shopWindow;
    private VisibleGameObject _visibleButton;

    public GameObject ShopWindow {
        set { _shopWindow = value; }
    }

    private void Awake() {
        _visibleButton = GetComponent<VisibleGameObject>();
    }

    public void clickEnterButton() {
        // The window is injected through ShopWindow. Until it is set, clicks do nothing.
        if(!_shopWindow)
            return;

        _shopWindow.SetActive(true);
        _visibleButton.changeVisible();
        MansionBGMFader.Instance.changeBGM("shop");
    }
}
