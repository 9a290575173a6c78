/*
 * Steps one decimal digit of the quantity counter up or down, wrapping 9 to 0 and 0 to 9 without
 * carrying into the next digit. It then refreshes the total price and the counter colour, reading
 * the whole quantity back from ShopConfirmCounterOver, which combines all the digit texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopConfirmCounterButton : MonoBehaviour
{
    [SerializeField]
    private Text _digitText;
    [SerializeField]
    private ShopConfirmPaymentSum _sumText;
    [SerializeField]
    private ShopConfirmCounterOver _counterOver;
    [SerializeField]
    private ProductTempData _tempData;

    public void clickCounterUpButton()
    {
        int digitNum = int.Parse( _digitText.text );
        digitNum++;
        // No carry: stepping up the ones digit of 19 gives 10.
        if( digitNum >= 10 )
        {
            digitNum = 0;
        }

        changeSumText( digitNum ); 
        changeColor();
    }

    public void clickCounterDownButton()
    {
        int digitNum = int.Parse( _digitText.text );
        digitNum--;
        if( digitNum < 0 )
        {
            digitNum = 9;
        }

        changeSumText( digitNum );
        changeColor();
    }

    private void changeSumText( int num )
    {
        _digitText.text = num.ToString();

        // The sum text is optional; without it only the digit changes.
        if( _sumText )
        {
            int counterNum = _counterOver.getCounterNum();
            
            _sumText.updateSumText( counterNum );
        }
    }

    private void changeColor()
    {
        // The pawn shop checks the quantity against owned stock and other shops check it against
        // bag room. Any result above 0, including 2 for a zero quantity, turns the digits red.
        int overState = -1;
        
        if( _counterOver.ShopKind == ConstData.SHOP_KIND.PAWN )
        {
            overState =_counterOver.isEnoughItem( _tempData.ProductKind );
        }
        else
        {
            overState = _counterOver.isOverBag( _tempData.ProductKind );
        }

        _counterOver.changeCounterColor( ( ( overState > 0 )? true: false ) );
    }
}
