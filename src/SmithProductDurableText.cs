/*
 * On enable, shows either the current or the maximum durability of the selected item, as chosen in
 * the inspector. The values come from DurableProductTempData, which row selection fills, so the
 * text reflects the selection at the moment the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmithProductDurableText : MonoBehaviour
{
    [SerializeField]
    private DurableProductTempData _tempData;
    [SerializeField]
    private DURABLE_KIND _durableKind;

    private Text _text;

    private void Awake()
    {
        _text = GetComponent<Text>();    
    }

    private void OnEnable()
    {
        if( _durableKind == DURABLE_KIND.Durable )
        {
            _text.text = _tempData.Durable.ToString();
        }
        else if( _durableKind == DURABLE_KIND.MaxDurable )
        {
            _text.text = _tempData.MaxDurable.ToString();
        }
    }

    private enum DURABLE_KIND
    {
        Durable,
        MaxDurable,
    }
}
