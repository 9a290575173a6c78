/*
 * Shows the sound on/off setting, stores it in PlayerPrefs, and applies it to the master volume.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OptionSoundButton : MonoBehaviour
{

    [SerializeField]
    private Image _offImage = null;

    [SerializeField]
    private MansionBGMFader _fader = null;

    private Toggle _toggle = null;
    private int _sound = 0;
    private bool _init = false;

    private void Awake()
    {
        _toggle = GetComponent<Toggle>();
        // _soundをセットする(0か1)
        _sound = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_SOUND);
        if (_sound == 1)
        {
            _offImage.enabled = false;
            _toggle.isOn = true;
        }
    }

    private IEnumerator Start()
    {
        // Waiting one frame before setting _init makes clickSoundButton ignore the change raised
        // while Awake sets the toggle from the saved value.
        yield return null;
        _init = true;
    }

    // サウンドボタンを押した時
    public void clickSoundButton(bool on)
    {
        if (!_init) return;
        _offImage.enabled = !_toggle.isOn;
        _sound = _toggle.isOn ? 1 : 0;
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_SOUND, _sound);
        // The volume is 0 when sound is on and -80 when it is off, after which the mansion BGM is
        // restarted through the fader if one is assigned.
        int volume = -80;
        if(_sound == 1)
        {
            volume = 0;
        }
        BGMManager.InstanceBGMManager.SetMasterVolume(volume);
        if (_fader)
        {
            _fader.changeBGM("mansion");
        }
    }

}
