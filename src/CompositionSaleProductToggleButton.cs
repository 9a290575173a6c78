/*
 * Links a recipe panel's toggle to the shared composition state. A toggle change is first
 * forwarded to the ordinary sale toggle. If the toggle is then on, this recipe's material list and
 * yield are copied into the shared temp data, the product price is set to the composition cost,
 * and the material window is rebuilt.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CompositionSaleProductToggleButton :MonoBehaviour {
    [SerializeField]
    private CompositionMaterialWindowCreator _materialCreator;

    [SerializeField]
    private List<CompositionList.MaterialData> _materialList;

    [SerializeField]
    private CompositionProductTempData _tempData;

    [SerializeField]
    private int _compositionNum;

    private SaleProductToggleButton _saleProduct;

    private Toggle _toggle;

    private void Awake() {
        _saleProduct = GetComponent<SaleProductToggleButton>();
        _toggle = GetComponent<Toggle>();
    }

    /// <summary>
    /// The product window creator sets these properties when it builds the panel. They must be set
    /// before the toggle can turn on.
    /// </summary>
    public CompositionMaterialWindowCreator MaterialCreator {
        set { _materialCreator = value; }
    }

    public List<CompositionList.MaterialData> MaterialList {
        get { return _materialList; }
        set { _materialList = value; }
    }

    public CompositionProductTempData TempData {
        set { _tempData = value; }
    }
    public int CompositionNum {
        set { _compositionNum = value; }
    }


    public void changeCompositionSaleProduct(bool on) {
        _saleProduct.changeSaleProduct(on);
        // Reads the Toggle's current state rather than the on argument.
        if(_toggle.isOn) {
            //商品画像、金額の情報を格納
            _tempData.MaterialList = _materialList;
            _tempData.CompositionNum = _compositionNum;
            ProductTempData productTempData = _tempData.GetComponent<ProductTempData>();
            CompositionItemStats data = _saleProduct.ProductData.GetComponent<CompositionItemStats>();

            // The price is overwritten only when both components exist. Otherwise the previous
            // ProductValue remains.
            if(productTempData && data) {
                productTempData.ProductValue = data.CompositionCost;
            }

            // Must run after the writes above, because the window reads MaterialList and
            // ProductValue from the temp data.
            _materialCreator.createMaterial(_saleProduct.ProductKind);
        }
    }
}
