/*
 * Holds an armor item's element, defence and durability on top of the shop item stats.
 */
using UnityEngine;

public class ArmorStats : BaseShopItemStats {

    public enum ElementType
    {
        NORMAL,
        FIRE,
        WATER,
        WOOD,

    }

    public ElementType _elementType;
    public int _defence;

    [SerializeField]
    private int _maxDurable;
    public int MaxDurable
    {
        get{ return _maxDurable; }
    }

    [SerializeField]
    private int _durable;
    public int Durable
    {
        get{ return _durable; }
        set
        {
            _durable = value;
            // Values below zero are clamped to 0, while values above MaxDurable are stored as
            // given.
            if (_durable <= 0)
            {
                _durable = 0;
            }
        }
    }

}
