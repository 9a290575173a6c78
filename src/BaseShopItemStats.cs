/*
 * Adds shop data to item stats: the rank that sets which shop level lists the item, and whether
 * shops sell it.
 */
using UnityEngine;

// ステータスの基底
public class BaseShopItemStats : BaseItemStats
{
    [SerializeField]
    // ショップのレベル
    private int _shopLevel;
    [SerializeField]
    // ショップで買えるかどうか
    private bool _shopBuy;


    public int Rank
    {
        get
        {
            return _shopLevel;
        }
    }

    public bool ShopBuy
    {
        get
        {
            return _shopBuy;
        }
    }
}
