/*
 * Holds a product's durability, maximum durability and selected index as plain inspector values;
 * the pawnshop dialogue reads Durable.
 */
using UnityEngine;

public class DurableProductTempData : BaseTempData {

    [SerializeField]private int _durable;
    [SerializeField]private int _maxDurable;
    [SerializeField]private int _selectIndex;

    public int Durable{
        get{return _durable;}
        set{_durable = value;}
    }
    public int MaxDurable{
        get{return _maxDurable;}
        set{_maxDurable = value;}
    }
    public int SelectIndex{
        get{ return _selectIndex;}
        set{ _selectIndex = value;}
    }
}
