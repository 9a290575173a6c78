/*
 * Turns the counter's digit texts into a quantity and checks it: isOverBag tests bag room and
 * isEnoughItem tests owned stock. Both return 2 for a zero quantity, 1 when the quantity cannot be
 * handled and 0 when it can, and callers colour the digits red for anything above 0. On enable it
 * sets the starting colour and skips the bag check for the pawn shop.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ShopConfirmCounterOver : MonoBehaviour
{
    [SerializeField]
    private List<Text> _counterTextList;
    [SerializeField]
    private BaseTempData _tempData;
    [SerializeField]
    private BagHandler _bagHandler;
    [SerializeField]
    private ConstData.SHOP_KIND _shopKind;

    public ConstData.SHOP_KIND ShopKind
    {
        get
        {
            return _shopKind;
        }
    }

    private void OnEnable()
    {
        ProductTempData p_temp = ( ProductTempData )_tempData;

        int res = -1;
        // For the pawn shop res stays -1, so the counter opens white.
        if( _shopKind != ConstData.SHOP_KIND.PAWN )
        {
            res = isOverBag( p_temp.ProductKind );
        }

        if( res > 0 )
        {
            changeCounterColor( true );
        }
        else
        {
            changeCounterColor( false );
        }
    }

    public int isOverBag( ConstData.ITEM_KIND kind )
    {
        int counterNum = calcCounterNum();
        if( counterNum <= 0 )
        {
            return 2;
        }

        ProductTempData p_temp = ( ProductTempData )_tempData;
        bool res = _bagHandler.isOverBag( p_temp.ProductData, kind, counterNum );

        return res ? 1: 0;
    }
    
    public int isEnoughItem( ConstData.ITEM_KIND kind )
    {
        int counterNum = calcCounterNum();

        Debug.Log( "Num:" + counterNum );
        if( counterNum <= 0 )
        {
            return 2;
        }

        ProductTempData p_temp = ( ProductTempData )_tempData;
        bool enough = _bagHandler.isEnoughMultipleItem( p_temp.ProductData, kind, counterNum );

        // The mapping is inverted compared with isOverBag so that 1 means a problem in both
        // methods.
        return enough ? 0: 1;
    }

    public void changeCounterColor( bool over )
    {
        string color = over ? "Red": "White";
        for( int i = 0; i < _counterTextList.Count; i++ )
        {
            TextColorChanger.changeColor( _counterTextList[i], color );
        }
    }

    public int getCounterNum()
    {
        return calcCounterNum();
    }

    /// <summary>
    /// Digit texts are ordered ones digit first: texts "3" and "2" read as 3 + 2 * 10 = 23. With no
    /// digit texts the quantity is fixed at 1.
    /// </summary>
    private int calcCounterNum()
    {
        if( _counterTextList.Count <= 0 )
        {
            return 1;
        }
       
        int res = 0;
        for( int i = 0; i < _counterTextList.Count; i++ )
        {
            int c_num = int.Parse( _counterTextList[i].text );
            res += c_num * (int)Mathf.Pow( 10f, i );
        }

        return res;
    }
}
