/*
 * At start-up hides every cloud object, then shows exactly one picked at random.
 */
using UnityEngine;

/**
 * ボス戦闘開始時の演出に使う雲のレンダラーのオンオフをランダムで切り替える
 */
public class CloudRandom : MonoBehaviour {
    public GameObject[] CloudSet;   //雲レンダラーをもつゲームオブジェクトを入れる
	
    //ゲームオブジェクトのオンオフを設定して終了
	private void Start () {
        for (int i = 0; i < CloudSet.Length; i++) {
            CloudSet[i].SetActive(false);
        }
        // Integer Random.Range excludes its upper bound, so each index is equally likely.
        CloudSet[Random.Range(0, CloudSet.Length)].SetActive(true);
	}
}
