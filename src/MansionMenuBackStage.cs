using UnityEngine;

/// <summary>
/// オルゴールお屋敷メニュー
/// BackStage内で全内容をTransで広げて，まとめて開閉行う場合に使用
/// </summary>
public class MansionMenuBackStage : MonoBehaviour {

    [SerializeField]
    private MansionMenuCloseArea _closeArea;  //画面を覆う透明ボタン

    [SerializeField]
    private MenuMoneyCollectButton _bMoneyCollect; //全回収ボタン

    /// <summary>
    /// オルゴールお屋敷メニューを開く
    /// BackStageアニメーションで呼ばれる
    /// </summary>
    public void openMenuBoard()
    {
        _closeArea.gameObject.SetActive(true);
    }


    /// <summary>
    /// 閉めるボタンを押して，閉まっている時に呼ばれる
    /// 画面を覆うボタンを使えるようにし，メニュー画面を閉める
    /// _closeAreaを使用してオルゴールお屋敷初期化
    /// </summary>
    public void closeMenuBoard()
    {
        // closeEnd is called first to reset the close area's lock flag, so the next tap on the
        // area can close the menu again.
        _closeArea.closeEnd();
        _closeArea.gameObject.SetActive(false);
    }

    /// <summary>
    /// 全回収ボタンを押す
    /// </summary>
    public void moneyCollect()
    {
        // The menu is closed before collecting, so the close area is inactive again by the time
        // the houses pay out.
        closeMenuBoard();
        _bMoneyCollect.moneyCollect();
    }
}
