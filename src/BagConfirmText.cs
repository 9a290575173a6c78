/*
 * One label in the compare-with-equipped screen. Each instance is set to show either the old
 * (currently equipped) or the new item, and one stat: power or defence, durability, or element.
 * When enabled it first resets to defaults, then reads the item and durability from BagTempData
 * and the item kind from ProductTempData. Both must be on the same object as the temp data.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
//　装備中のアイテムと比較した画面のテキスト
/// </summary>
public class BagConfirmText : MonoBehaviour
{
	public enum KIND_TIME
	{
		OLD		,
		NEW		,
	}

    public enum KIND_ELEMENT
    {
        ATTACK   ,
        DURABLE  ,
        ElEMENT  ,
    }

	[SerializeField]private BaseTempData    	_tempData;	    // アイテムの一時的な格納場所

	[SerializeField]private KIND_TIME			_time;			// アイテムの時間鎖

    [SerializeField]private KIND_ELEMENT        _element;       // アイテムの属性鎖

    private Text                                _text;          // このコンポーネントが付属してるテキスト

    void Awake()
    {
        _text = GetComponent<Text>();
    }

	void OnEnable()
	{
		changeText();
	}

	/// <summary>
	// 確認画面のテキストを変更
	/// </summary>
	private void changeText()
	{
        // Reset first, so returning early with no equipped item leaves the label at "0" or the
        // no-element name.
        initText();

        BagTempData bag    = _tempData.GetComponent<BagTempData>();
		ProductTempData pro = _tempData.GetComponent<ProductTempData>();

        // Kinds other than weapon or armor leave value and name at these defaults, so the label
        // shows -1 or an empty name.
        int value = -1;

        string name = string.Empty;

        int durable = -1;

        // 該当アイテム取得
        if( _time == KIND_TIME.OLD )
        {
            GameObject obj = bag.OldEquipment;
            if( !obj )
            {
                return;
            }

            durable = bag.OldDurable;

            if( pro.ProductKind == ConstData.ITEM_KIND.WEAPON )
            {
                WeaponStats ws   = obj.GetComponent<WeaponStats>();
                value = ws._power;
                // The enum name, such as FIRE, is turned into its display name.
                name  = changeElementName( ws._elementType.ToString() );
            }
            else if( pro.ProductKind == ConstData.ITEM_KIND.ARMOR )
            {
                ArmorStats   arm = obj.GetComponent<ArmorStats>();
                value = arm._defence;
                name  = changeElementName( arm._elementType.ToString() );
            }
        }
        else if( _time == KIND_TIME.NEW )
        {
            GameObject obj = bag.NewEquipment;

            durable = bag.NewDurable;

            if( pro.ProductKind == ConstData.ITEM_KIND.WEAPON )
            {
                WeaponStats ws   = obj.GetComponent<WeaponStats>();
                value = ws._power;
                name  = changeElementName( ws._elementType.ToString() );
            }
            else if( pro.ProductKind == ConstData.ITEM_KIND.ARMOR )
            {
                ArmorStats   arm = obj.GetComponent<ArmorStats>();
                value = arm._defence;
                name  = changeElementName( arm._elementType.ToString() );
            }
        }

        if( _element == KIND_ELEMENT.ATTACK )
        {
            _text.text = value.ToString();
        }
        else if( _element == KIND_ELEMENT.DURABLE )
        {
            _text.text = durable.ToString();
        }
        else if( _element == KIND_ELEMENT.ElEMENT )
        {
            _text.text = name;
        }
	}

    /// <summary>
    //　テキストを初期化
    /// </summary>
    private void initText()
    {
        if( _element == KIND_ELEMENT.ATTACK )
        {
            _text.text = "0";
        }
        else if( _element == KIND_ELEMENT.DURABLE )
        {
            _text.text = "0";
        }
        else if( _element == KIND_ELEMENT.ElEMENT )
        {
            _text.text = changeElementName( "None" );
        }
    }

    /// <summary>
    /// Matches enum names as strings. NORMAL, "None" and any other value all become the no-element
    /// name.
    /// </summary>
    private string changeElementName( string element )
    {
        if( element == "FIRE" )
        {
            return "炎";
        }
        else if( element == "WATER" )
        {
            return "水";
        }
        else if( element == "WOOD" )
        {
            return "木";
        }

        return "無";
    }
}
