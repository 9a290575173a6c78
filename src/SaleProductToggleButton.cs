/*
 * Marks a product row as selected. When its Toggle is on, it shows the arrow, writes the row's
 * product into the shared ProductTempData and has the owner dialogue refresh; when the Toggle is
 * off, it hides the arrow. Creators fill product, kind, temp data and owner right after cloning
 * the row.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaleProductToggleButton : MonoBehaviour
{
    [SerializeField]
    private GameObject _selectArrow;
    [SerializeField]
    private GameObject _productData;
    [SerializeField]
    private BaseOwnerSerif _owner;
    [SerializeField]
    private ConstData.ITEM_KIND _productKind;
    [SerializeField]
    private ProductTempData _tempData;

    private Toggle _toggle;

    public GameObject ProductData
    {
        get
        {
            return _productData;
        }
        set
        {
            _productData = value;
        }
    }

    public BaseOwnerSerif Owner
    {
        set
        {
            _owner = value;
        }
    }

    public ConstData.ITEM_KIND ProductKind
    {
        get
        {
            return _productKind;
        }
        set
        {
            _productKind = value;
        }
    }

    public ProductTempData TempData
    {
        set
        {
            _tempData = value;
        }
    }

    private void Awake()
    {
        _toggle = GetComponent<Toggle>();
    }

    public void changeSaleProduct( bool on )
    {
        // Branches on the Toggle's state, not on the on argument. ProductData is written before
        // changeOwnerSerif because the shown owner dialogues read the selected item from their
        // temp data's ProductData.
        if( _toggle.isOn )
        {
            _selectArrow.SetActive( true );

            _tempData.ProductData = _productData;
            _owner.changeOwnerSerif();
        }
        else
        {
            _selectArrow.SetActive( false );
        }
    }
}
