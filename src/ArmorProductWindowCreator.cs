/*
 * Builds the armor shop list from the first item list's armor entries. For each rank from 1 up to
 * the shop level, it clones the product template under the parent for every armor of that rank
 * that shops sell. Each clone shows the armor's name and price and joins the parent's toggle
 * group. Its sale toggle receives the armor object, the temp data, the owner dialogue and the item
 * kind.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmorProductWindowCreator : BaseProductWindowCreator
{
    public override void createProducts()
    {
        var parent = _productInfo.Parent;
        var product = _productInfo.Product;

        //トグルグループ取得
        var toggleGroup = parent.GetComponent<ToggleGroup>();

        var itemList = _productInfo.ItemLists[0] as ItemList;

        var list = itemList.ArmorList;

        var max = _productInfo.Level;

        // Rank is the outer loop and the list the inner one, so entries are grouped by rank. For
        // example, with Level 2 every rank-1 armor is listed before any rank-2 armor, each group
        // in list order.
        for (int i = 1; i <= max; i++)
        {
            for(int j=0;j<list.Count;j++)
            {
                if (list[j] == null)
                {
                    continue;
                }

                var info = list[j].GetComponent<ArmorStats>();

                if (info == null)
                {
                    continue;
                }

                if (i != info.Rank)
                {
                    continue;
                }

                if (info.ShopBuy == false)
                {
                    continue;
                }

                var obj = Instantiate(product, parent.transform);

                //アタッチ商品
                var texts = obj.GetComponentsInChildren<Text>();
                //商品名
                texts[0].text = info.Name;
                //値段
                texts[1].text = info.Cost.ToString();

                //トグル取得
                var toggle = obj.GetComponent<Toggle>();
                //ON切替グループ設定
                toggle.group = toggleGroup;
                //トグルボタン用スクリプトセット
                var saleButton = obj.GetComponent<SaleProductToggleButton>();
                saleButton.ProductData = list[j];
                //一品物ならレベルでステータスを設定する
                saleButton.TempData = _productInfo.TempData as ProductTempData;
                //一品物の会話用スクリプトを入れる
                saleButton.Owner = _productInfo.OwnerSerif;
                //品の種類をセットする
                saleButton.ProductKind = _productInfo.ItemKind;
                //親は同じ
                obj.transform.SetParent(parent.transform);
            }
        }


    }

}
