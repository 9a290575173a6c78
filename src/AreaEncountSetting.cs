/*
 * Picks a monster prefab for an area by a weighted random draw. Each of the nine areas has its own
 * prefab list and its own weight array. SelectEncounter maps the area number 0 to 8 onto that
 * pair, asks Choose for an index from the weights, and returns the prefab at that index.
 * Pediar_Ctrl also uses an instance of this class to pick peddler stock.
 */
using UnityEngine;

/**
 * エンカウントするモンスター（幽霊以外）のエリアに応じた確率の管理
 */
public class AreaEncountSetting : MonoBehaviour {
    //エンカウントリスト（````エリア数分を増やせば＋１や＋２しやすくなる）
    [SerializeField, Space(10)]public GameObject[] _encounterListArea1;
    public float[] SelectWeight1;

    [SerializeField, Space(10)] public GameObject[] _encounterListArea2;
    public float[] SelectWeight2;

    [SerializeField, Space(10)] public GameObject[] _encounterListArea3;
    public float[] SelectWeight3;

    [SerializeField, Space(10)] public GameObject[] _encounterListArea4;
    public float[] SelectWeight4;

    [SerializeField, Space(10)] public GameObject[] _encounterListArea5;
    public float[] SelectWeight5;

    [SerializeField, Space(10)] public GameObject[] _encounterListArea6;
    public float[] SelectWeight6;

    [SerializeField, Space(10)] public GameObject[] _encounterListArea7;
    public float[] SelectWeight7;

    [SerializeField, Space(10)] public GameObject[] _encounterListArea8;
    public float[] SelectWeight8;

    [SerializeField, Space(10)] public GameObject[] _encounterListArea9;
    public float[] SelectWeight9;

    /**
     * 現在のエリアに応じてエンカウントするモンスターを返す。
     */
    public GameObject SelectEncounter(int CurrentAreaNum) {
        //出力格納用
        int _encountNumber = 0;

        //返値用
        GameObject returnObject = null;

        // Area numbers are zero-based here: 0 uses the Area1 fields and 8 uses the Area9 fields.
        // Any other value matches no case, so the method returns null.
        switch (CurrentAreaNum) {
            case 0:
                // Choose returns a whole-number index as a float, so RoundToInt turns it back into
                // an int without changing its value.
                _encountNumber = Mathf.RoundToInt(Choose(SelectWeight1));
                returnObject = _encounterListArea1[_encountNumber];
                break;
            case 1:
                _encountNumber = Mathf.RoundToInt(Choose(SelectWeight2));
                returnObject = _encounterListArea2[_encountNumber];
                break;
            case 2:
                _encountNumber = Mathf.RoundToInt(Choose(SelectWeight3));
                returnObject = _encounterListArea3[_encountNumber];
                break;
            case 3:
                _encountNumber = Mathf.RoundToInt(Choose(SelectWeight4));
                returnObject = _encounterListArea4[_encountNumber];
                break;
            case 4:
                _encountNumber = Mathf.RoundToInt(Choose(SelectWeight5));
                returnObject = _encounterListArea5[_encountNumber];
                break;
            case 5:
                _encountNumber = Mathf.RoundToInt(Choose(SelectWeight6));
                returnObject = _encounterListArea6[_encountNumber];
                break;
            case 6:
                _encountNumber = Mathf.RoundToInt(Choose(SelectWeight7));
                returnObject = _encounterListArea7[_encountNumber];
                break;
            case 7:
                _encountNumber = Mathf.RoundToInt(Choose(SelectWeight8));
                returnObject = _encounterListArea8[_encountNumber];
                break;
            case 8:
                _encountNumber = Mathf.RoundToInt(Choose(SelectWeight9));
                returnObject = _encounterListArea9[_encountNumber];
                break;

        }
        return returnObject;
    }

    /// <summary>
    /// Weighted draw: scales Random.value by the sum of the weights, then walks the array,
    /// subtracting each weight until the point falls inside one. With weights {1, 3} the total is
    /// 4. A point of 2.5 is not below 1, so it drops to 1.5, which is below 3, and index 1 is
    /// returned. Index 0 comes up about a quarter of the time.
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
        // Reached when the point equals the total, which can happen because Random.value may
        // return exactly 1; the last index takes that case.
        return probs.Length - 1;
    }
}
