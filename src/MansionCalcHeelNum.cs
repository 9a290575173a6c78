/*
 * Heal confirmation window. When it is shown, it displays how many heal bottles are in the bag and
 * how many will remain after using one. Its button removes one bottle, sets current HP to max HP,
 * refreshes the player stats and toggles the window through VisibleGameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// かかとの絆創膏を使って回復する時に表示されるウィンドウ
/// </summary>
public class MansionCalcHeelNum : MonoBehaviour
{
    [SerializeField]
    private List<Text> _textList;                 //ヒール瓶をセットしてるボタンと使用後の数のテキストが入ってるゲームオブジェクト
    [SerializeField]
    private MultipleItemBagList _multiBagList;    //かばん
    [SerializeField]
    private GameObject _heelBottle;               //ヒールの瓶のプレハブ
    private VisibleGameObject _visible;
    private void Awake()
    {
        _visible = GetComponent<VisibleGameObject>();
    }


    /// <summary>
    /// 最初に開いたときに使用数と残数を表示
    /// </summary>
    private void OnEnable()
    {
        //ヒールの瓶を検索して位置を
        int index = _multiBagList.searchBagListIndex(_heelBottle);

        // If the bag holds no bottle, both texts keep whatever they showed before.
        if (index < 0)
        {
            return;
        }

        // For example, a stack of 3 shows 3 now and 2 after use.
        MultipleItemBagList.MultipleItem item = _multiBagList.getBag()[index];

        //セットしてるヒール瓶の数を表示
        _textList[0].text = item.Num.ToString();
        //使ったあとの数を表示
        _textList[1].text = (item.Num - 1).ToString();
    }


    /// <summary>
    /// ヒール瓶をセットしているボタンを押すと呼ばれる　
    /// ヒール瓶1個をかばんから削除し，プレイヤーの体力を回復させる
    /// </summary>
    public void clickUseHeelButton()
    {
        _multiBagList.removeMultipleItem(_heelBottle, 1, ConstData.ITEM_KIND.TOOL);

        // Healing always restores HP to full, not by a fixed amount.
        PlayerStats.PLAYER_CURRENT_HP = PlayerStats.PLAYER_MAX_HP;
        PlayerStats.InstancePlayerStats.UpdateStats(SceneManager.GetActiveScene(), SceneManager.GetActiveScene());

        _visible.changeVisible();
    }
}
