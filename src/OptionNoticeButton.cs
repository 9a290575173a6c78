/*
 * Shows the notice on/off setting and stores it in PlayerPrefs as 0 or 1, keeping an image visible
 * while it is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionNoticeButton : MonoBehaviour {

    [SerializeField]
    private Image _offImage = null;

    private Toggle _toggle = null;
    private int _notice = 0;

    private void Awake()
    {
        _toggle = GetComponent<Toggle>();
        // _noticeをセットする(0か1)
        _notice = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_NOTICE);
        if (_notice == 1)
        {
            _offImage.enabled = false;
            _toggle.isOn = true;
        }
    }

    // おしらせボタンを押した時
    public void clickNoticeButton(bool on)
    {
        // Reads the toggle's own state rather than the on argument.
        _offImage.enabled = !_toggle.isOn;
        _notice = _toggle.isOn ? 1 : 0;
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_NOTICE, _notice);
    }

}
