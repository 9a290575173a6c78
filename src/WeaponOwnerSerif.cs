/*
 * When a weapon is selected, fills the dialogue texts with its power, its durability and its
 * element name. The durability is shown as max over max, for example 30/30, and the element name
 * is converted by changeElementName. It then shows the dialogue.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponOwnerSerif : BaseOwnerSerif
{
    public override void changeOwnerSerif()
    {
        ProductTempData p_temp = ( ProductTempData )_tempData;
        GameObject pdata = p_temp.ProductData;
        WeaponStats wstats = pdata.GetComponent<WeaponStats>();
        
        _textList[0].text = wstats._power.ToString();
        _textList[1].text = wstats.MaxDurable.ToString() + "/" + wstats.MaxDurable.ToString();
        _textList[2].text = changeElementName( wstats._elementType.ToString());
        viewOwnerSerif( true );
    }
}
