/*
 * Menu button that is enabled only in the MANSION_START state. Pressing it plays OpenMenu and
 * switches to MANSION_MENU, the state in which MansionMenuCloseArea is enabled.
 */
using UnityEngine;

/// <summary>
/// オルゴールお屋敷のメニューのボタン
/// メニューを開くアニメーションを再生する
/// </summary>
public class MansionMenuButton : BaseButton
{
    [SerializeField]
    private Animator _windowAnime;              //メニューウィンドウのアニメーション

    private void Awake()
    {
        addEnableState((int)State.STATE_KIND.MANSION_START);
    }

    /// <summary>
    /// お屋敷メニューボタンを押すと呼ばれる
    /// </summary>
    public override void handleButton()
    {
        _windowAnime.Play("OpenMenu");
        State.changeState(State.STATE_KIND.MANSION_MENU);
    }
}
