/*
 * Rebuilds the material list window for the recipe currently selected in the composition shop. It
 * clears the parent, adds a cost row showing ProductValue with a "G" suffix, then adds one row per
 * material showing its name and required count. The row prefab must contain at least two Text
 * components, because index 0 takes the label and index 1 takes the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompositionMaterialWindowCreator :MonoBehaviour {
    [SerializeField]
    private GameObject _tempData;

    [SerializeField]
    private GameObject _parent;

    [SerializeField]
    private GameObject _prefab;

    public void createMaterial(ConstData.ITEM_KIND kind) {
        // Destroy is deferred to the end of the frame, so the old rows still exist alongside the
        // new ones until then.
        deleteAllChildren();

        CompositionProductTempData tempData = _tempData.GetComponent<CompositionProductTempData>();
        ProductTempData pTempData = _tempData.GetComponent<ProductTempData>();

        GameObject costRow = GameObject.Instantiate(_prefab, _parent.transform);
        Text[] costTexts = costRow.GetComponentsInChildren<Text>();
        costTexts[0].text = "金額";
        costTexts[1].text = pTempData.ProductValue.ToString() + "G";
        costRow.transform.SetParent(_parent.transform);

        for(int i = 0; i<tempData.MaterialList.Count; i++) {
            BaseItemStats baseItemStats = tempData.MaterialList[i].Material.GetComponent<BaseItemStats>();
            GameObject materialRow = GameObject.Instantiate(_prefab, _parent.transform);
            Text[] materialTexts = materialRow.GetComponentsInChildren<Text>();
            materialTexts[0].text = baseItemStats.Name;
            materialTexts[1].text = tempData.MaterialList[i].Num.ToString() + "コ";
            materialRow.transform.SetParent(_parent.transform);
        }
    }

    private void deleteAllChildren() {
        foreach(Transform child in _parent.transform) {
            GameObject.Destroy(child.gameObject);
        }
    }
}
