/*
 * One item row in the bag list. Setting Index marks the row as equipped when it matches the saved
 * equip index, and records that item and its durability as the old equipment for the compare
 * screen. Turning the toggle on records this row as the new candidate and updates the owner's
 * line. ProductKind, TempData and ProductData must be set, and Awake must have run, before Index
 * is set, because the Index setter reads all of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class BagItemToggleButton : MonoBehaviour
{
	[SerializeField]private GameObject 				_equipmentMark;       // 装備中の印

	[SerializeField]private GameObject				_productData;		//　アイテム情報

	[SerializeField]private BaseOwnerSerif 			_owner;				//　持ち主のセリフ

	[SerializeField]private ConstData.ITEM_KIND		_productKind;		//　アイテムの種類

	[SerializeField]private ProductTempData 		_tempData;			// アイテムの一時データ

	[SerializeField]private int						_index;				// インデックス

	private Toggle 									_toggle;			// トグルコンポーネント

    private PawnSaleProductToggleButton             _pawnToggle;

    private BagTempData                         	_bagTemp;

    /// <summary>
    //　アイテム情報
    /// </summary>
    public GameObject ProductData
    {
        get { return _productData; }
        set { _productData = value; }
    }

    /// <summary>
    //　プロダクトの見方セリフ
    /// </summary>
    public BaseOwnerSerif Owner
    {
        set { _owner = value; }
    }

    /// <summary>
    //　プロダクト種類
    /// </summary>
    public ConstData.ITEM_KIND ProductKind
    {
        get { return _productKind; }
        set { _productKind = value; }
    }

    /// <summary>
    //　プロダクト一時保存領域
    /// </summary>
    public ProductTempData TempData
    {
        set{ _tempData = value;
            // BagTempData must be on the same object as the assigned ProductTempData.
            _bagTemp   = _tempData.GetComponent<BagTempData>();
            }
    }

    public int Index
    {
        set{
                _index = value;
                // Only weapons and armor read a saved index. Other kinds keep -1 and never match a
                // real index.
                int equipIndex = -1;
                if( _productKind == ConstData.ITEM_KIND.WEAPON )
                {
                    // A missing key reads as 0, so index 0 is marked as equipped until something
                    // is saved.
                    equipIndex = PlayerPrefs.GetInt("EquipWeaponInventoryNum");
                }
                else if( _productKind == ConstData.ITEM_KIND.ARMOR )
                {
                    equipIndex = PlayerPrefs.GetInt("EquipArmorInventoryNum");
                }

                if( equipIndex == _index )
                {
                    Debug.Log("装備マーク:" + equipIndex + "Index:" + _index);
                    _equipmentMark.SetActive( true );
                    _bagTemp.OldEquipment = _productData;

                    // Durability comes from the PawnSaleProductToggleButton on this same object.
                    _bagTemp.OldDurable = _pawnToggle.Durable;
                }
           }
    }

	void Awake()
	{
		_toggle = GetComponent<Toggle>();

        _pawnToggle = GetComponent<PawnSaleProductToggleButton>();
	}

	/// <summary>
	// このボタンを押したときの処理
	/// </summary>
    public void changeBagItem(bool on)
    {
        // Reads the toggle's own state instead of the on argument, so turning off does nothing.
        if( _toggle.isOn )
        {
            _tempData.ProductData = _productData;

            _bagTemp.NewDurable = _pawnToggle.Durable;
            _bagTemp.NewEquipment = _productData;
            _bagTemp.NewIndex = _index;

            _owner.changeOwnerSerif();
        }
    }
}
