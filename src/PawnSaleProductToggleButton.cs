/*
 * Adds the durable-item data that the pawn and smith confirm windows need to a product row. The
 * window creators fill durability, max durability, slot index and, for repairs, a price through
 * the setters. When the row's Toggle is on, changePawnProduct copies these into the shared
 * DurableProductTempData and overrides the product price if one was set. Either way it then
 * forwards to whichever selection handler the row has.
 */
using UnityEngine;
using UnityEngine.UI;

public class PawnSaleProductToggleButton : MonoBehaviour
{
    [SerializeField]
    private DurableProductTempData _tempData;
    [SerializeField]
    private int _durable;
    [SerializeField]
    private int _maxDurable;
    [SerializeField]
    private int _selectIndex;
    /// <summary>
    /// -1 means no price override; the smith creator sets Cost, while pawn rows leave it at -1.
    /// </summary>
    [SerializeField]
    private int _cost = -1;

    private Toggle _toggle;
    private SaleProductToggleButton _toggleButton;
    private BagItemToggleButton _bagToggle;

    public DurableProductTempData TempData
    {
        set
        {
            _tempData = value;
        }
    }

    public int Durable
    {
        get
        {
            return _durable;
        }
        set
        {
            _durable = value;
        }
    }

    public int MaxDurable
    {
        set
        {
            _maxDurable = value;
        }
    }

    public int SelectIndex
    {
        set
        {
            _selectIndex = value;
        }
    }

    public int Cost
    {
        set
        {
            _cost = value;
        }
    }
    

    private void Awake()
    {
        _toggle = GetComponent<Toggle>();
        _toggleButton = GetComponent<SaleProductToggleButton>();
        _bagToggle = GetComponent<BagItemToggleButton>();
    }

    public void changePawnProduct( bool on )
    {
        // Reads the Toggle's current state rather than the on argument, which is only passed
        // through to the handler.
        if( _toggle.isOn )
        {
            _tempData.Durable = _durable;
            _tempData.MaxDurable = _maxDurable;
            _tempData.SelectIndex = _selectIndex;

            changeToggle( on );

            // The price goes to the ProductTempData on the same object as the durable temp data,
            // which is where ShopConfirmPaymentSum reads its unit price.
            if( _cost != -1 )
            {
                ProductTempData p_temp = _tempData.gameObject.GetComponent<ProductTempData>();
                p_temp.ProductValue = _cost;
            }
        }
        else
        {
            changeToggle( on );
        }
    }

    private void changeToggle( bool on )
    {
        // SaleProductToggleButton takes precedence when both are present; BagItemToggleButton is
        // used only when the row has no SaleProductToggleButton.
        if( _toggleButton )
        {
            _toggleButton.changeSaleProduct( on );
        }
        else if( _bagToggle )
        {
            _bagToggle.changeBagItem( on );
        }
    }
}
