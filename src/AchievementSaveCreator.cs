/*
 * Builds one save entry per achievement definition the first time this runs. It then saves and
 * sets a PlayerPrefs flag so later starts skip the work.
 */
using UnityEngine;

/// <summary>
//　アチーブメントのセーブデータ作成（かなり早い段階で生成させる）
/// </summary>
public class AchievementSaveCreator : MonoBehaviour
{
    [SerializeField] private AchievementList    _achievementList;       // アチーブメントリスト

    void Start()
    {
        // A missing key reads as 0, so creation runs until the flag is written below.
        if( PlayerPrefs.GetInt( DataKey.DATAKEY_INT_CREATE_ACHIEVEMENT ) != 0 )
        {
            return;
        }

        int listSize = _achievementList.getAchievementCount();

        for( int count = 0 ; count < listSize ; count++ )
        {
            AchievementSaveData.Instance.createAchievement( count );
        }

        AchievementSaveData.Instance.Save();

        // The flag is written only after Save, so the save and the flag are set together in order.
        PlayerPrefs.SetInt( DataKey.DATAKEY_INT_CREATE_ACHIEVEMENT , 1 );
    }
}
