/*
 * Fills the owner's dialogue text fields with the chosen armor's defence, maximum durability and
 * element label, then shows the dialogue objects in place of the start text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorOwnerSerif : BaseOwnerSerif
{
    public override void changeOwnerSerif()
    {
        var tempData = _tempData as ProductTempData;

        var product = tempData.ProductData;
        var stats = product.GetComponent<ArmorStats>();

        _textList[0].text = stats._defence.ToString();
        _textList[1].text = stats.MaxDurable.ToString()+"/"+ stats.MaxDurable.ToString();
        _textList[2].text = changeElementName(stats._elementType.ToString());

        viewOwnerSerif(true);
    }
}
