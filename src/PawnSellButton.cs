/*
 * Opens the pawn confirmation that matches the selected item and does nothing until a product is
 * selected. Weapons and armor show the first object in _visibleList and every other kind shows the
 * second, so the list needs at least two entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class PawnSellButton : MonoBehaviour
{
    [SerializeField]
    private ProductTempData _tempData;
    [SerializeField]
    private List<GameObject> _visibleList;

    public void clickPawnSellButton()
    {
        if( !_tempData.ProductData )
        {
            return;
        }

        if( _tempData.ProductKind == ConstData.ITEM_KIND.WEAPON ||
            _tempData.ProductKind == ConstData.ITEM_KIND.ARMOR )
        {
            _visibleList[0].SetActive( true );
        }
        else
        {
            _visibleList[1].SetActive( true );
        }

    }
}
