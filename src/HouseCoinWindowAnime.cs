/*
 * Animation event handler that destroys the coin popup's parent object, and the popup with it.
 */
using UnityEngine;

public class HouseCoinWindowAnime : MonoBehaviour {

	public void endAnimation()
    {
        //アニメーションの親オブジェクトごと削除する
        DestroyObject(gameObject.transform.parent.gameObject);
    }
}
