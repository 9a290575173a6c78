/*
 * Shows the total price for the counted quantity and colours it and the gold label red when the
 * player has fewer coins. The unit price is read from ProductTempData each time the object is
 * enabled, and counter buttons call updateSumText as the quantity changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopConfirmPaymentSum : MonoBehaviour
{
    [SerializeField]
    private ShopConfirmCounterOver _counterOver;
    [SerializeField]
    private ProductTempData _tempData;
    [SerializeField]
    private BaseShopConfirmOKButton _okButton;
    [SerializeField]
    private Text _goldText;

    private int _productValue;
    private Text _sumText;

    private void Awake()
    {
        _productValue = 0;
        _sumText = GetComponent<Text>();
    }

    private void OnEnable()
    {
        _productValue = _tempData.ProductValue;
        // Without a counter the quantity is 1.
        int calcNum = 1;
        if( _counterOver )
        {
            calcNum = _counterOver.getCounterNum();
        }

        updateSumText( calcNum );
    }

    public void updateSumText( int num )
    {
        _sumText.text = ( _productValue * num ).ToString();

        int coin = PlayerStats.InstancePlayerStats.getHasCoin();
        string color = coin < _productValue * num ? "Red" : "White";

        // The pawn shop shows half the unit price, truncated before multiplying, and is never red:
        // price 15 and count 3 give 7 * 3 = 21.
        if( _okButton && _okButton.ShopKind == ConstData.SHOP_KIND.PAWN )
        {
            color = "White";
            _sumText.text = ( (int)( _productValue / 2f ) * num ).ToString();
        }

        TextColorChanger.changeColor( _sumText, color );
        TextColorChanger.changeColor( _goldText, color );
    }
}
