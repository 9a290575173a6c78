/*
 * Switches the room entry window between two layouts. House rooms hide the enter button, show the
 * time gauge, place the move and level-up buttons side by side, and use a 231×130 window. Every
 * other room kind shows the enter button, hides the gauge and uses a 336-wide window, the width
 * the entry mover treats as full. All references are injected through setters and must be set
 * before changeWindow or changeNameWindow is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MansionEnterWindowChanger : MonoBehaviour {
    private GameObject _enterButton;
    private GameObject _moveButton;
    private GameObject _levelUpButton;
    private GameObject _timeGauge;
    private Image _windowImage;
    private Image _nameWindowImage;

    public GameObject EnterButton {
        set { _enterButton = value; }
    }

    public GameObject MoveButton {
        set { _moveButton = value; }
    }

    public GameObject LevelUpButton {
        set { _levelUpButton = value; }
    }

    public GameObject TimeGauge {
        set { _timeGauge = value; }
    }

    public Image WindowImage {
        set { _windowImage = value; }
    }

    public Image NameWindowImage {
        set { _nameWindowImage = value; }
    }

    /// <summary>
    /// Only sizes and positions are set, so calling it repeatedly with the same kind gives the same
    /// layout.
    /// </summary>
    public void changeWindow(ConstData.ROOM_KIND kind) {
        if(isHouse(kind)) {
            //入場ボタンを非表示
            _enterButton.SetActive(false);
            //タイムゲージを表示
            _timeGauge.SetActive(true);

            //移動ボタン、強化ボタンの座標を変更
            _moveButton.transform.localPosition = new Vector2(-54f, 0f);
            // The buttons stay 108 units apart in both layouts. House rooms centre the pair at −54
            // and 54, while other rooms place them at 0 and 108.
            _levelUpButton.transform.localPosition = new Vector2(54f, 0f);

            //ウィンドウのサイズを変更
            _windowImage.rectTransform.sizeDelta = new Vector2(231f, 130f);
            // The taller house window is raised 19 units, and the name window is moved to 99.5 to
            // sit above it.
            _windowImage.transform.localPosition = new Vector2(0f, 19f);

            //名前ウィンドウを調整
            _nameWindowImage.transform.localPosition = new Vector2(0f, 99.5f);
            _nameWindowImage.rectTransform.sizeDelta = new Vector2(230f, 40f);
        }
        else {
            //入場ボタンを表示
            _enterButton.SetActive(true);
            //タイムゲージを非表示
            _timeGauge.SetActive(false);

            //移動ボタン、強化ボタンの座標を変更
            _moveButton.transform.localPosition = new Vector2(0f, 0f);
            _levelUpButton.transform.localPosition = new Vector2(108f, 0f);

            //ウィンドウのサイズを変更
            _windowImage.rectTransform.sizeDelta = new Vector2(336f, 90f);
            _windowImage.transform.localPosition = new Vector2(0f, 0f);

            //名前ウィンドウを調整
            _nameWindowImage.transform.localPosition = new Vector2(0f, 57.5f);
            _nameWindowImage.rectTransform.sizeDelta = new Vector2(336f, 40f);
        }
    }

    /// <summary>
    /// NORMAL_HOUSE, BIG_HOUSE and CELEB_HOUSE use the house layout, and every other kind does not.
    /// </summary>
    private bool isHouse(ConstData.ROOM_KIND kind) {
        if(kind == ConstData.ROOM_KIND.NORMAL_HOUSE || kind == ConstData.ROOM_KIND.BIG_HOUSE || kind == ConstData.ROOM_KIND.CELEB_HOUSE) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Requires a child named exactly "NameText" under the name window. For example, name "Shop"
    /// and level 3 give "Shop:Lv3". Each call also writes a debug log line.
    /// </summary>
    public void changeNameWindow(string name, int level) {
        Text text = _nameWindowImage.transform.Find("NameText").GetComponent<Text>();
        text.text = name + ":Lv" + level;
        Debug.Log("name:" + name + " level:" + level + " text:" + text.text);
    }
}
