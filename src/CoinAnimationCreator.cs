/*
 * Plays a coin popup over a house. The holder is instantiated under the house and then moved under
 * _parentParent, and the prefab goes inside the holder. The popup and coin-image animations are
 * started, and the rent number is written to the RentText child. calcHousePosition adds up local
 * positions from the house up through its ancestors, stopping below the one named MansionStage.
 */
using UnityEngine;

/// <summary>
/// お屋敷から勝手加算されるお金を加算した時にコインのアニメーションを出すようにするために用意している
/// 今の所どこも使っていない
/// </summary>
public class CoinAnimationCreator : MonoBehaviour
{
    [SerializeField]
    private GameObject _prefab;	            //アニメーションプレハブ
    [SerializeField]
    private GameObject _parent;	            //アニメーションをつける親

    [SerializeField]
    private GameObject _parentParent;       //アニメーションを持つ

    public void createCoinAnimation(int rent,GameObject house)
    {
        // Creating the holder under the house puts it at the house's spot first; the later
        // SetParent keeps its world position by default.
        GameObject parent = Instantiate(_parent, house.transform);

        GameObject prefab = Instantiate(_prefab, parent.transform);
        parent.transform.SetParent(_parentParent.transform);
        prefab.transform.SetParent(parent.transform);

        Animator anime = prefab.GetComponent<Animator>(); 
        anime.Play("HouseCoinWindowAnimation");

        //加算されたお金を表示させる
        NumberImageCreator number = prefab.transform.Find("RentText").gameObject.GetComponent<NumberImageCreator>();
        number.NumberString = rent.ToString();

        //コインが表示してあるイメージ
        Animator coinEffect = prefab.transform.Find("CoinImage").gameObject.GetComponent<Animator>();
        coinEffect.Play("HouseCoinAnimation");
    }

    private Vector2 calcHousePosition(GameObject house)
    {
        Transform tra = house.transform;

        Vector2 pos = new Vector2(0, 0);
        //座標合計計算
        while (true)
        {
            if (!tra)
            {
                break;
            }

            float x = tra.localPosition.x;
            float y = tra.localPosition.y;

            // For example, a house at (10,5) inside a room at (100,0) directly under MansionStage
            // gives (110,5).
            pos.x += x;
            pos.y += y;

            //親の名前が一致すれば終了
            if (tra.transform.parent.name == "MansionStage")
            {
                break;
            }

            //親をセット
            tra = tra.transform.parent;
        }

        Debug.Log("最終位置:posx:" + pos.x + " posy:" + pos.y);
        return pos;
    }
}
