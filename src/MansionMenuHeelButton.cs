/*
 * Heal menu button. It looks up the heal bottle in the tool bag. If at least one is held, it opens
 * the heal window (_windowList[0]); if none is in the bag, it opens the get-a-bottle window
 * (_windowList[1]).
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// オルゴールお屋敷の回復ボタン
/// ヒール瓶を押すとヒール瓶情報ウィンドウが表示される
/// </summary>
public class MansionMenuHeelButton : MonoBehaviour
{
    [SerializeField]
    private MultipleItemBagList _toolBag;           //かばん

    [SerializeField]
    private GameObject _heelBottle;                 //ヒールの瓶のプレハブ

    [SerializeField]
    private List<GameObject> _windowList;           //ヒール瓶を持っているかのウィンドウ

    /// <summary>
    /// ヒールボタンを押すと呼ばれる
    /// ヒール瓶の数があればウィンドウ表示
    /// ないならヒールの瓶を入手ウィンドウを表示
    /// </summary>
    public void clickMenuHeelButton()
    {
        //ヒールの瓶を検索して位置を
        int index = _toolBag.searchBagListIndex(_heelBottle);

        //ヒールの瓶を持っていないから表示
        if (index < 0)
        {
            _windowList[1].SetActive(true);
            return;
        }

        MultipleItemBagList.MultipleItem item = _toolBag.getBag()[index];

        //ヒールの瓶を1つ以上持っているから
        if (item.Num > 0)
        {
            // A stack whose Num is 0 opens neither window.
            _windowList[0].SetActive(true);
        }
    }

}
