/*
 * When a tool is selected, puts the info text from the selected product's BaseItemStats in the
 * first dialogue text and shows the dialogue.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolOwnerSerif : BaseOwnerSerif
{
    public override void changeOwnerSerif()
    {
        ProductTempData p_temp = ( ProductTempData )_tempData;
        GameObject pdata = p_temp.ProductData;
        BaseItemStats istats = pdata.GetComponent<BaseItemStats>();
        
        _textList[0].text = istats.Info;
        viewOwnerSerif( true );
    }
}
