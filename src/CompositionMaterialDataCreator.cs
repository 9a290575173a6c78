/*
 * Coroutine that waits until the shared composition temp data has a material list, then builds one
 * row per material. Each row shows the needed count against the count held in the bag, and the
 * coroutine also updates the coin cost row. It sets _create to true only when both the coin check
 * and every material row succeed, then ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class CompositionMaterialDataCreator :BaseMaterialDataCreator {
    protected override System.Collections.IEnumerator createMaterialDatas() {
        CompositionProductTempData compTemp = _tempData.gameObject.GetComponent<CompositionProductTempData>();
        ProductTempData temp = _tempData.gameObject.GetComponent<ProductTempData>();

        // Polls once per frame until a material list is present. An empty or newly cleared list
        // keeps the coroutine waiting.
        while (true) {
            if(compTemp.MaterialList.Count <= 0) {
                yield return null;
                continue;
            }

            // Cleared before building, so an earlier success cannot leak into this pass.
            _create = false;

            int size = compTemp.MaterialList.Count;
            bool coinResult = updateCoinInfo(temp.ProductValue);
            bool materialResult = createMaterialDataPrefab(size, compTemp.MaterialList);

            if(coinResult && materialResult) {
                _create = true;
            }
            // Runs a single pass. After the rows are built, the coroutine finishes rather than
            // looping again.
            break;
        }
    }

    private bool createMaterialDataPrefab(int size, List<CompositionList.MaterialData> list) {
        bool result = true;
        for(int i=0;i<size;i++) {
            CompositionList.MaterialData md = list[i];
            int needNum = md.Num;
            string name = md.Material.GetComponent<BaseItemStats>().Name;
            ConstData.ITEM_KIND kind = getDataKind(md.Material);
            int bagNum = _bagHandler.getBagItemNum(md.Material, kind);

            GameObject materialRow = GameObject.Instantiate(_materialPrefab, _materialParent.transform);
            Vector2 vec = materialRow.transform.localPosition;
            // Stacks rows downward 40 units apart. For example, the row at i = 2 sits 80 units
            // below the prefab's own position.
            vec.y -= i * 40f;
            materialRow.transform.localPosition = vec;
            // The &= keeps every row being created even after a failure, but one false row makes
            // the whole result false.
            result &= setInfoToPrefab(materialRow, name, needNum, bagNum);
        }

        return result;
    }
}
