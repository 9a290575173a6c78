using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// お屋敷メニューの回収ボタンを押すと呼ばれる
/// BackStageアニメーションにセットしている。
/// 全てのお屋敷を持たせて，それぞれにmoneyCollectを呼んでいる
/// </summary>
public class MenuMoneyCollectButton : MonoBehaviour
{
    [SerializeField]
    private Animator _backStageAnimator;            //ウインドウを開くアニメーション
    [SerializeField]
    private SoundPlayer _soundPlayer;               //集金成功した時の音再生させる

    private List<MansionHouseRoom> _houseList = new List<MansionHouseRoom>();

    /// <summary>
    /// お屋敷を作ると呼ばれる。
    /// お屋敷が何個あってもいいように
    /// 全てのお屋敷を格納して，それぞれのお金の回収を行えるように
    /// </summary>
    /// <param name="house">お屋敷のスクリプト</param>
    public void addHouse(MansionHouseRoom house)
    {
        _houseList.Add(house);
    }

    /// <summary>
    /// 回収ボタンを押すと呼ばれる
    /// ウインドウを開くアニメーションを再生
    /// </summary>
    public void clickMoneyCollectButton()
    {
        //集金できるお屋敷がないなら
        if(!isMoneyCollect())
        {
            return;
        }

        _backStageAnimator.Play("MoneyCollect");
    }

    /// <summary>
    /// 回収ボタンを押し、ウインドウが開いた時に呼ばれる　
    /// 各お屋敷の金銭回収する関数を呼ぶ
    /// </summary>
    public void moneyCollect()
    {
        // Every standing house is called, including ones with no rent ready; destroyed ones are skipped.
        for (int loop = 0; loop < _houseList.Count; loop++)
        {
            if(!_houseList[loop]) continue;
            _houseList[loop].moneyCollect();
        }

        //回収音
        _soundPlayer.clickPlaySound();
    }

    /// <summary>
    /// 集金できるお屋敷があるか調べる
    /// 削除されたお屋敷はリストから外す
    /// </summary>
    /// <returns></returns>
    private bool isMoneyCollect()
    {
        for (int loop = 0; loop < _houseList.Count; loop++)
        {
            // Destroyed houses are pruned here; the index steps back so the next one is still
            // checked.
            if(!_houseList[loop])
            {
                _houseList.RemoveAt(loop);
                loop--;
                continue;
            }

            if (_houseList[loop].RentEnable)
            {
                return true;
            }
        }
        return false;
    }
}
