/*
 * Checks every frame each saved achievement that is not yet cleared against its definition. It
 * hands each one to the assistant method for its kind and saves when one becomes cleared. It also
 * shows or hides attention labels when any entry is cleared but its present has not been claimed.
 * Save data and the AchievementList are matched by the same index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
//　達成状況確認
/// </summary>
public class AchievementClearUpdator : MonoBehaviour
{
    [SerializeField] private AchievementList _achieveList;

    [SerializeField] private AchievementClearUpdateAssistant _astClearUpdate;

    [SerializeField] private List<GameObject> _attentionLabelList;
    void Update()
    {
        updateAchievementsClear();
    }

	/// <summary>
	//  アチーブメント達成状況を確認し、条件を満たしていたら達成フラグを立てる
	/// </summary>
	private void updateAchievementsClear()
    {
        // The loop runs over the save-data count, so the AchievementList must have at least that
        // many entries at the same indexes.
        int listSize = AchievementSaveData.Instance.getAchievementCount();

        bool hasUnclaimedClear = false;

        for( int count = 0 ; count < listSize ; count++ )
        {
            AchievementSaveData.AchievementData sData = AchievementSaveData.Instance.getAchievementData( count );

            // 達成している場合はスキップ
            if( sData.Clear )
            {
                // Only entries that were already cleared before this pass are counted as
                // unclaimed. One cleared during this pass lights the labels on the next frame.
                if( !sData.GetPresent )
                {
                    hasUnclaimedClear = true;
                }
                continue;
            }

            // A kind with no branch below stays false and is never cleared.
            bool isClear = false;

            AchievementList.AchievementData lData = _achieveList.getAchievementData( count );

            if( lData.AchieveKind == AchievementList.ACHIEVEMENT_KIND.RANK) // ランク
            {
                isClear = _astClearUpdate.searchAchieveRank( lData );
            }
            else if( lData.AchieveKind == AchievementList.ACHIEVEMENT_KIND.ENEMY_NUM ) // 累計討伐数
            {
                isClear = _astClearUpdate.searchAchieveEnemyNum( lData );
            }
            else if( lData.AchieveKind == AchievementList.ACHIEVEMENT_KIND.DUNGEON ) // ダンジョン
            {
                isClear = _astClearUpdate.searchAchieveDungeon( lData );
            }
            else if( lData.AchieveKind == AchievementList.ACHIEVEMENT_KIND.COIN ) // コイン
            {
                isClear = _astClearUpdate.searchAchieveCoin( lData );
            }
            else if( lData.AchieveKind == AchievementList.ACHIEVEMENT_KIND.COMPOSITION ) // 合成
            {
                isClear = _astClearUpdate.searchAchieveComposition( lData );
            }

            if( isClear )
            {
                sData.Clear = true;
                // Saves once for each entry newly cleared in this pass.
                AchievementSaveData.Instance.Save();
            }
        }

        // Runs after the whole loop, so the labels reflect every entry and not only the last one.
        foreach( var attention in _attentionLabelList )
        {
            attention.SetActive( hasUnclaimedClear );
        }
    }
}
