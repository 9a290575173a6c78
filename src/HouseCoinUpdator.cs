/*
 * Flags every registered house as having rent ready once per interval. The next due time is stored
 * as Unix time in PlayerPrefs, so the interval keeps running while the game is closed. Houses add
 * themselves through addHouse. Each Update first checks the overlay buttons, then the stored due
 * time, and only then flags the houses and stores the next due time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// お屋敷が置いてある場合プレイヤーが遊んでいなくても勝手にレント(家賃)が加算されるシステム
/// </summary>
public class HouseCoinUpdator : MonoBehaviour
{
    /// <summary>
    /// Added to the current Unix time to get the next due time.
    /// </summary>
    private static int TIME_RENT_SPACE = 600;

    [SerializeField]
    private List<GameObject> _touchAreaList;    //画面を覆うボタン．コインのアニメーションが終わるまで影響を与えない
    private List<MansionHouseRoom> _houseList = new List<MansionHouseRoom>();

    /// <summary>
    /// お屋敷が置いたときにお屋敷側から呼ばれて_houseListに入る
    /// </summary>
    /// <param name="house"></param>
    public void addHouse(MansionHouseRoom house)
    {
        _houseList.Add(house);
    }

    // Use this for initialization
    private void Awake()
    {
        
    }

    // Update is called once per frame
    private void Update()
    {
        //画面を覆うボタンがアクティブなら処理しない
        if(isTouchAreaEnable())
        {
            return;
        }

        //次にお屋敷から家賃生成する時間
        int rentTime = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME);

        //まだその時間になっていなければ処理しない
        if (rentTime > TimeTool.getNowUnixTime())
        {
            return;
        }

        // Reaching this point means the stored due time has passed. A missing key reads as 0, so
        // the very first run is due at once.
        observeRent();

        // The next due time counts from now, not from the old due time, so several intervals
        // missed while away give rent only once.
        int NextTime = TimeTool.getNowUnixTime() + TIME_RENT_SPACE;
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME, NextTime);
    }

    private void observeRent()
    {
        for(int loop = 0; loop < _houseList.Count; loop++)
        {
            // Destroyed houses compare as null in Unity. Removing one and stepping loop back keeps
            // the following house from being skipped.
            if(!_houseList[loop])
            {
                _houseList.RemoveAt(loop);
                loop--;
                continue;
            }

            //家賃を回収できるようにする
            _houseList[loop].RentEnable = true;
        }
    }

    private bool isTouchAreaEnable()
    {
        int max = _touchAreaList.Count;
        for (int loop = 0; loop < max; loop++)
        {
            // Any one active overlay button is enough to hold back rent until all of them are
            // hidden.
            if (_touchAreaList[loop].activeSelf)
            {
                return true;
            }
        }
        return false;
    }
}
