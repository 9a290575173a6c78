/*
 * Drives the clear stamp on one mission entry. Once the save data has loaded (rank 1 or higher),
 * it starts the effect if the mission is TempClear. When the effect reports it has started, the
 * object moves under the shared animation parent, the mission becomes Clear and is saved. When the
 * effect ends, the object returns to its original parent and the stamp sound plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// OKボタンにセットし，OKボタンを押すと呼ばれる
/// OKボタンを押すとクリアを表示するアニメーション再生する
/// </summary>
public class MissionClearImageAccessor : MonoBehaviour
{
    [SerializeField]
    private GameObject _animeParent;  //OKボタンを持ってる親オブジェクト
    [SerializeField]
    private MissionRealData _realData; //セーブデータ情報

    private EffectAnimation _effectAnimation; //クリアと言う画像と，ハンコの画像がそれぞれにアタッチされていて
                                              //クリアを調べるスクリプト

    private Transform _baseParent; //OKボタンを押したときポンと消えないように持ち変えさせる
    private bool _animeNow; //アニメーションは一回でいい．　クリックしないとき呼ばれないが念のため

    public GameObject AnimeParent
    {
        set{_animeParent = value;}
    }

    private void Awake()
    {
        _effectAnimation = GetComponent<EffectAnimation>();
        _animeNow = false;
    }

    /// <summary>
    /// セーブファイルのロードが終わるまで待ってて，それからクリアしているかをしらべる
    /// </summary>
    /// <returns></returns>
    private IEnumerator Start()
    {
        _baseParent = gameObject.transform.parent;
        // A rank of 0 is treated as not yet loaded, so the check waits until MissionCreator has
        // assigned a real record.
        yield return new WaitUntil(() => _realData.MissionData.Rank >= 1);
        if(_realData.MissionData.TempClear)
        {
            _effectAnimation.startEffectAnimation();
        }
    }

    // Update is called once per frame
    void Update ()
    {
        //クリックしたら
		if(!_animeNow && _effectAnimation.isStartAnimation())
        {
            _animeNow = true;
            // While this object sits under _animeParent, MissionCloseButton sees a child there and
            // refuses to close the window.
            gameObject.transform.SetParent(_animeParent.transform);
            Debug.Log("Anime開始");
            // TempClear becomes Clear here, and Clear is what MissionAllClear counts toward a
            // rank-up.
            _realData.MissionData.TempClear = false;
		    _realData.MissionData.Clear = true;
            _effectAnimation.OnceAnimation = true;

            MissionSaveData.Instance.Save();
        }
        //アニメーションが終わったら
		if(_animeNow && _effectAnimation.isEndAnimation())
        {
            _animeNow = false;
			// Moving back empties _animeParent, so the mission window can close again.
			gameObject.transform.SetParent(_baseParent);
            Debug.Log("Anime終了:" + _baseParent);

			//ハンコイメージのポン音
			SoundManager.Instance.ManagerSE.playSoundEffect("hanko");
        }
	}
}
