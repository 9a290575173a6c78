/*
 * Decides, per area, whether a field pickup is a treasure chest or coins, and how much a coin
 * pickup is worth. IsTreasure draws an index from the area's weight array using the same weighted
 * draw as AreaEncountSetting; index 0 means treasure. GetTreasureCoinValue picks one value
 * uniformly from the area's coin list. Areas are numbered 0 to 8.
 */
using UnityEngine;

/**
 * 宝箱かコインの判定
 */
public class TorCSetting : MonoBehaviour {
    /// <summary>
    /// The Header draws above SelectWeight1 only. In each weight array, element 0 weighs the chest
    /// and element 1 the coins, relative to each other.
    /// </summary>
    [Header("Element0=宝箱　Element1=コイン の割合")]

    //フィールド上で宝箱かコインかを判定する確率
    [SerializeField,Space(10)] public float[] SelectWeight1;        //エリア番号を変えれば変えたエリアに対応できる
    public int[] Coins_1; //エリア１の時、等しい確率で選ばれるコイン
    [SerializeField, Space(10)] public float[] SelectWeight2;
    public int[] Coins_2;
    [SerializeField, Space(10)] public float[] SelectWeight3;
    public int[] Coins_3;
    [SerializeField, Space(10)] public float[] SelectWeight4;
    public int[] Coins_4;
    [SerializeField, Space(10)] public float[] SelectWeight5;
    public int[] Coins_5;
    [SerializeField, Space(10)] public float[] SelectWeight6;
    public int[] Coins_6;
    [SerializeField, Space(10)] public float[] SelectWeight7;
    public int[] Coins_7;
    [SerializeField, Space(10)] public float[] SelectWeight8;
    public int[] Coins_8;
    [SerializeField, Space(10)] public float[] SelectWeight9;
    public int[] Coins_9;

    //宝箱ならTrue,コインならfalseを返す
    public bool IsTreasure(int CurrentAreaNum) {
        int TorCSelect = 0;    //参照したコインと宝箱の確率の配列のどちらを参照したかの格納用変数
        bool IsTreasure = true; //返値
        // An area number outside 0 to 8 hits no case, leaves TorCSelect at 0, and so returns
        // treasure without any draw.
        switch (CurrentAreaNum) {
            case 0:
                TorCSelect = Mathf.RoundToInt(Choose(SelectWeight1));
                break;
            case 1:
                TorCSelect = Mathf.RoundToInt(Choose(SelectWeight2));
                break;
            case 2:
                TorCSelect = Mathf.RoundToInt(Choose(SelectWeight3));
                break;
            case 3:
                TorCSelect = Mathf.RoundToInt(Choose(SelectWeight4));
                break;
            case 4:
                TorCSelect = Mathf.RoundToInt(Choose(SelectWeight5));
                break;
            case 5:
                TorCSelect = Mathf.RoundToInt(Choose(SelectWeight6));
                break;
            case 6:
                TorCSelect = Mathf.RoundToInt(Choose(SelectWeight7));
                break;
            case 7:
                TorCSelect = Mathf.RoundToInt(Choose(SelectWeight8));
                break;
            case 8:
                TorCSelect = Mathf.RoundToInt(Choose(SelectWeight9));
                break;
        }
        // Only index 0 is treasure; any higher index, even with more than two weights, means
        // coins.
        if (TorCSelect == 0) {
            IsTreasure = true;
        } else {
            IsTreasure = false;
        }
        return IsTreasure;
    }

   //コインの外見による値段を返す
    public int GetTreasureCoinValue (int CurrentAreaNum) {
        int CoinValue = 0;
        switch (CurrentAreaNum) {
            case 0:
                // Integer Random.Range excludes its upper bound, so each listed value is equally
                // likely. An area outside 0 to 8 returns 0.
                CoinValue = Coins_1[Random.Range(0, Coins_1.Length)];
                break;
            case 1:
                CoinValue = Coins_2[Random.Range(0, Coins_2.Length)];
                break;
            case 2:
                CoinValue = Coins_3[Random.Range(0, Coins_3.Length)];
                break;
            case 3:
                CoinValue = Coins_4[Random.Range(0, Coins_4.Length)];
                break;
            case 4:
                CoinValue = Coins_5[Random.Range(0, Coins_5.Length)];
                break;
            case 5:
                CoinValue = Coins_6[Random.Range(0, Coins_6.Length)];
                break;
            case 6:
                CoinValue = Coins_7[Random.Range(0, Coins_7.Length)];
                break;
            case 7:
                CoinValue = Coins_8[Random.Range(0, Coins_8.Length)];
                break;
            case 8:
                CoinValue = Coins_9[Random.Range(0, Coins_9.Length)];
                break;
        }
        return CoinValue;
    }
    /// <summary>
    /// With weights {3, 1} the total is 4. A point of 2 is below 3, giving 0 (treasure). A point of
    /// 3.5 becomes 0.5 after subtracting 3, which is below 1, giving 1 (coins). Treasure therefore
    /// comes up about 75% of the time.
    /// </summary>
    private float Choose(float[] probs) {

        float total = 0;

        foreach (float elem in probs) {
            total += elem;

        }

        float randomPoint = UnityEngine.Random.value * total;

        for (int i = 0; i < probs.Length; i++) {
            if (randomPoint < probs[i]) {
                return i;
            } else {
                randomPoint -= probs[i];
            }
        }
        // Random.value can be exactly 1, which puts the point at the total; the last index takes
        // that case.
        return probs.Length - 1;
    }
}
