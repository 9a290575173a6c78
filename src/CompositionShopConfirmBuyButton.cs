/*
 * Completes a composition purchase. The material check button runs first, and a failed check stops
 * the purchase. On success, payment is applied, CompositionNum copies of the product go into the
 * bag, each material is removed from the bag, and a saved achievement counter is incremented. The
 * composition temp data is taken from the base class's _tempData object in Awake.
 */
using UnityEngine;

public class CompositionShopConfirmBuyButton :BaseShopConfirmOKButton {
    private MaterialCheckButton _materialCheck;
    private CompositionProductTempData _compTempData;

    /// <summary>
    /// _tempData must be assigned before Awake runs, or the component lookup fails.
    /// </summary>
    private void Awake() {
        _materialCheck = GetComponent<MaterialCheckButton>();
        _compTempData = _tempData.GetComponent<CompositionProductTempData>();
    }

    public void clickBuyButton() {
        _materialCheck.clickMaterialCheckButton();
        if(!_materialCheck.Check)
            return;

        updatePayment(true);
        _bagHandler.addItem(_tempData.ProductData, _tempData.ProductKind, _compTempData.CompositionNum);
        updateMaterial();

        // PlayerPrefs.GetInt returns 0 when the key is absent, so the first composition stores 1.
        int compNum = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_ACHIEVE_COMPOSITION_NUM);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_ACHIEVE_COMPOSITION_NUM, compNum + 1);
    }

    /// <summary>
    /// For each material, removes the lowest-durability copy first when the material is equipment,
    /// keeping the saved equip slot on the piece worn.
    /// </summary>
    private void updateMaterial() {
        for(int i = 0; i < _compTempData.MaterialList.Count; i++) {
            CompositionList.MaterialData data = _compTempData.MaterialList[i];
            ConstData.ITEM_KIND kind = getDataKind(data.Material);
            // removeItem takes one piece of equipment a call, so equipment is removed Num times.
            int times = (kind == ConstData.ITEM_KIND.WEAPON || kind == ConstData.ITEM_KIND.ARMOR) ? data.Num : 1;
            // The lowest-durability piece is queried again on each pass, so the next weakest is
            // taken each time. For example, a recipe needing 3 swords makes three removals, while
            // 5 plain materials make one removal.
            for(int n = 0; n < times; n++) {
                int minDurable = _bagHandler.getMinDurableEquipmentItem(data.Material, kind);
                changeEquipInventory(kind, _bagHandler.removeItem(data.Material, kind, data.Num, minDurable));
            }
        }

    }

    /// <summary>
    /// Checks components in a fixed order: attack tool, heal tool, weapon, armor. Anything with
    /// none of these counts as MATERIAL. An object that is both a tool and a weapon is treated as a
    /// tool.
    /// </summary>
    private ConstData.ITEM_KIND getDataKind(GameObject obj) {
        AttackToolStats atkTool = obj.GetComponent<AttackToolStats>();
        if(atkTool) {
            return ConstData.ITEM_KIND.TOOL;
        }
        HealToolStats healTool = obj.GetComponent<HealToolStats>();
        if(healTool) {
            return ConstData.ITEM_KIND.TOOL;
        }
        WeaponStats weapon = obj.GetComponent<WeaponStats>();
        if(weapon) {
            return ConstData.ITEM_KIND.WEAPON;
        }
        ArmorStats armor = obj.GetComponent<ArmorStats>();
        if(armor) {
            return ConstData.ITEM_KIND.ARMOR;
        }
        return ConstData.ITEM_KIND.MATERIAL;
    }
}
