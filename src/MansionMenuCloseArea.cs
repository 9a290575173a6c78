/*
 * Full-screen button that is enabled in MANSION_MENU. A press plays CloseMenu and the click sound
 * and returns to MANSION_START. _open then blocks further presses until the menu animation calls
 * closeEnd.
 */
using UnityEngine;

/// <summary>
/// 画面を覆うボタン
/// お屋敷メニュー画面を押すとメニュー画面を閉める
/// メニュー画面が開いているとき他の画面のボタンを操作できないようにする
/// </summary>
public class MansionMenuCloseArea : BaseButton {

    [SerializeField]
    private Animator _stgMenuAnime;         //お屋敷のメニューアニメーション

    [SerializeField]
    private SoundPlayer _soundPlayer;       //クリックしたときの音再生

    /// <summary>
    /// Set while the close animation runs and cleared by closeEnd.
    /// </summary>
    private bool _open = false; 

    private void Awake()
    {
        addEnableState((int)State.STATE_KIND.MANSION_MENU);
    }

    /// <summary>
    /// ゲーム画面を覆うボタンを押すと呼ばれる
    /// メニュー画面を閉める
    /// </summary>
    public override void handleButton()
    {
        // Ignores repeated taps during the close, so the animation and the sound play only once.
        if (_open)
        {
            return;
        }

        _open = true;
        _stgMenuAnime.Play("CloseMenu");
        _soundPlayer.clickPlaySound();
        State.changeState(State.STATE_KIND.MANSION_START);
    }

    /// <summary>
    /// メニューボタンが閉まったときに
    /// お屋敷のメニューアニメーションで呼ばれる
    /// </summary>
    public void closeEnd()
    {
        _open = false;
    }
}
