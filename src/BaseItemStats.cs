/*
 * Base component holding an item's inspector-set name, multiline description, price and kind as
 * read-only properties. Bag searches and shop lists read Name to match items.
 */
using UnityEngine;

// ステータスの基底
public abstract class BaseItemStats : MonoBehaviour
{
    [SerializeField]
    // 名前
    private string _name;
    [SerializeField]
    // 説明
    [Multiline()]
    private string _info;
    [SerializeField]
    //値段
    private int _cost;
    [SerializeField]
    // アイテムの種類
    private ConstData.ITEM_KIND _itemKind;


    public string Name
    {
        get
        {
            return _name;
        }
    }

    public string Info
    {
        get
        {
            return _info;
        }
    }

    public int Cost
    {
        get
        {
            return _cost;
        }
    }

    public ConstData.ITEM_KIND ItemKind
    {
        get
        {
            return _itemKind;
        }
    }

}
