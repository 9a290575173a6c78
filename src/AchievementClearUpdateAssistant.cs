/*
 * Holds one check per achievement kind. Each check compares the entry's target with a progress
 * value stored in PlayerPrefs and returns true once the target is reached.
 */
using UnityEngine;

public class AchievementClearUpdateAssistant : MonoBehaviour
{
    /// <summary>
    /// Cleared when the target is at or below the stored rank. For example, AchieveNum 5 with a
    /// stored rank of 5 returns true.
    /// </summary>
    public bool searchAchieveRank( AchievementList.AchievementData alData )
    {
        int rank = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_PLAYER_RANK );

        if( alData.AchieveNum <= rank )
        {
            return true;
        }

        return false;
    }

    public bool searchAchieveEnemyNum( AchievementList.AchievementData alData )
    {
        int enemyNum = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_ACHIEVE_ENEMY_NUM);

        if( alData.AchieveNum <= enemyNum )
        {
            return true;
        }

        return false;
    }

    public bool searchAchieveDungeon( AchievementList.AchievementData alData )
    {
        // The position in this array picks the save key. The second name reads
        // "Dungeon2ReachedGoal".
        string[] dungeonName = new string[]{"Nuts","Marga","Gararia","Abra"};

        for( int count = 0 ; count < dungeonName.Length ; count++ )
        {
            // A detail kind that matches none of the four names falls through the loop and returns
            // false.
            if( alData.AchieveDetailKind != dungeonName[count] )
            {
            	continue;
            }

            string key = "Dungeon" + (count + 1) + "ReachedGoal";

            int dcount = PlayerPrefs.GetInt( key );

            // Reaching the goal once is enough. A missing key reads as 0 and fails the check.
            if( dcount >= 1 )
            {
                return true;
            }
        }

        return false;
    }

    public bool searchAchieveCoin( AchievementList.AchievementData alData )
    {
        int coin = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_PLAYER_COIN );

        if( alData.AchieveNum <= coin )
        {
            return true;
        }

        return false;
    }

    public bool searchAchieveComposition( AchievementList.AchievementData alData )
    {
        int compositionNum = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_ACHIEVE_COMPOSITION_NUM );

        if( alData.AchieveNum <= compositionNum )
        {
            return true;
        }

        return false;
    }
}
