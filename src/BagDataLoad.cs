/*
 * Rebuilds the player's four bags from saved data whenever the component is enabled. Each bag is
 * initialised first. Equipment entries then go to the weapon or armor bag, and tool entries go to
 * the tool or material bag, with each saved item number resolved to a prefab in the item list. On
 * Start it hands out the first weapon and armor once, guarded by a PlayerPrefs flag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// セーブデータのロードクラス
/// </summary>
public class BagDataLoad : MonoBehaviour
{
    /// <summary>
    /// These values double as positions in _bags, so the bag list must be ordered weapon, armor,
    /// tool, material; the casts below fail otherwise.
    /// </summary>
    private enum ITEM_KIND
    {
        WEAPON = 0,
        ARMOR,
        TOOL,
        MATERIAL
    }

    [SerializeField]
    private List<BagList> _bags = null;

    // 持っているアイテムリスト
    [SerializeField]
    private ItemList _itemList = null;

    public GameObject _firstWeapon;
    public GameObject _firstArmor;

    private void OnEnable()
    {
        // Bags are initialised before they are filled. OnEnable runs before Start, so the saved
        // items are already in place when the starter gear is added.
        for (int i = 0; i < _bags.Count; i++)
        {
            _bags[i].initBagList();
        }

        // 装備データ作る
        createEquipmentData();

        //持ち物のデータを作る
        createMultipleData();
    }

    private void Start()
    {
        //最初に装備をもらえてなければもらう
        if(PlayerPrefs.GetInt(DataKey.DATAKEY_INT_START_EQUIPMENT) == 0){
            WeaponBagList weaponBag = (WeaponBagList)_bags[(int)ITEM_KIND.WEAPON];
            ArmorBagList armorBag = (ArmorBagList)_bags[(int)ITEM_KIND.ARMOR];

            weaponBag.addDurableItem(_firstWeapon, _firstWeapon.GetComponent<WeaponStats>().MaxDurable,
                ConstData.ITEM_KIND.WEAPON,true);
            armorBag.addDurableItem(_firstArmor, _firstArmor.GetComponent<ArmorStats>().MaxDurable,
                ConstData.ITEM_KIND.ARMOR, true);

            PlayerPrefs.SetInt(DataKey.DATAKEY_INT_START_EQUIPMENT, 1);
        }
    }

    // 装備セーブデータを作る
    private void createEquipmentData()
    {
        int count = EquipmentSaveData.Instance.getEquipmentCount();

        WeaponBagList weaponBag = (WeaponBagList)_bags[(int)ITEM_KIND.WEAPON];
        ArmorBagList armorBag = (ArmorBagList)_bags[(int)ITEM_KIND.ARMOR];

        for (int i = 0; i < count; i++)
        {
            // Saved durability is carried over as stored rather than reset.
            EquipmentSaveData.EquipmentData equip = EquipmentSaveData.Instance.getEquipmentData(i);
            int durable = equip.Durable;
            int equipIndex = equip.Index;
            if (equip.Kind == EquipmentSaveData.EquipmentData.EQUIPMENT_KIND.KIND_WEAPON) {
                weaponBag.addDurableItem(searchItemObject(equipIndex, ITEM_KIND.WEAPON), durable,
                    ConstData.ITEM_KIND.WEAPON,false);
            }
            else if (equip.Kind == EquipmentSaveData.EquipmentData.EQUIPMENT_KIND.KIND_ARMOR)
            {
                armorBag.addDurableItem(searchItemObject(equipIndex, ITEM_KIND.ARMOR), durable,
                    ConstData.ITEM_KIND.ARMOR, false);
            }
        }
    }

    // 道具、食材(複数所持するアイテム)セーブデータを作る
    private void createMultipleData()
    {
        int count = ToolItemSaveData.Instance.getToolCount();
        
        ToolBagList toolBag = (ToolBagList)_bags[(int)ITEM_KIND.TOOL];
        MaterialBagList materialBag = (MaterialBagList)_bags[(int)ITEM_KIND.MATERIAL];

        for (int i = 0; i < count; i++)
        {
            // Saved counts are passed through unchanged for multi-held items.
            ToolItemSaveData.ToolData tool = ToolItemSaveData.Instance.getToolData(i);
            int num = tool.Num;
            int toolIndex = tool.Index;
            if (tool.Kind == ToolItemSaveData.ToolData.TOOL_KIND.KIND_TOOL) {
                toolBag.addMultipleItem(searchItemObject(toolIndex, ITEM_KIND.TOOL), num,
                    ConstData.ITEM_KIND.TOOL, false);
            }
            else if (tool.Kind == ToolItemSaveData.ToolData.TOOL_KIND.KIND_MATERIAL)
            {
                materialBag.addMultipleItem(searchItemObject(toolIndex, ITEM_KIND.MATERIAL), num,
                    ConstData.ITEM_KIND.MATERIAL, false);
            }
        }
    }

    /// <summary>
    /// The item number is used directly as a position in the matching item list, so saved numbers
    /// depend on that list's order; an unknown kind returns null.
    /// </summary>
    private GameObject searchItemObject(int itemIndex, ITEM_KIND kind)
    {
        if (kind == ITEM_KIND.WEAPON){
            return _itemList.WeaponList[itemIndex];
        }
        else if(kind == ITEM_KIND.ARMOR)
        {
            return _itemList.ArmorList[itemIndex];
        }
        else if (kind == ITEM_KIND.TOOL)
        {
            return _itemList.ToolList[itemIndex];
        }
        else if (kind == ITEM_KIND.MATERIAL)
        {
            return _itemList.MaterialList[itemIndex];
        }
        return null;
    }
}
