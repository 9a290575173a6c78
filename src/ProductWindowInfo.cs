/*
 * Holds the inspector settings that a product window shares with its creator and rows. These are
 * the item lists, the parent and row prefab to clone, the item and shop kind, the temp data that
 * rows write the selection into, the owner dialogue and the shop level. Item kind and level can be
 * changed at runtime; the other settings are read-only.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProductWindowInfo : MonoBehaviour
{
    /// <summary>
    /// The smith and weapon creators index this list by ITEM_KIND value and the pawn creator by
    /// fixed slots 0 to 3, so element order matters. Entries are cast to BagList or ItemList,
    /// depending on the window.
    /// </summary>
    [SerializeField]
    private List<ScriptableObject> _itemLists;
    [SerializeField]
    private GameObject _parent;
    [SerializeField]
    private GameObject _product;
    [SerializeField]
    private ConstData.ITEM_KIND _itemKind;
    [SerializeField]
    private ConstData.SHOP_KIND _shopKind;
    [SerializeField]
    private BaseTempData _tempData;
    [SerializeField]
    private BaseOwnerSerif _ownerSerif;
    /// <summary>
    /// Shop level: the weapon creator lists ranks 1 up to this value, and the tool creator leaves
    /// out items whose Rank is above it.
    /// </summary>
    [SerializeField]
    private int _level;
    
    public List<ScriptableObject> ItemLists
    {
        get
        {
            return _itemLists;
        }
    }

    public GameObject Parent
    {
        get
        {
            return _parent;
        }
    }

    public GameObject Product
    {
        get
        {
            return _product;
        }
    }

    public ConstData.ITEM_KIND ItemKind
    {
        get
        {
            return _itemKind;
        }
        set
        {
            _itemKind = value;
        }
    }

    public ConstData.SHOP_KIND ShopKind
    {
        get
        {
            return _shopKind;
        }
    }

    public BaseTempData TempData
    {
        get
        {
            return _tempData;
        }
    }

    public BaseOwnerSerif OwnerSerif
    {
        get
        {
            return _ownerSerif;
        }
    }

    public int Level
    {
        get
        {
            return _level;
        }
        set
        {
            _level = value;
        }
    }
}
