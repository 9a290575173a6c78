/*
 * Asset that holds the designer-edited achievement definitions. Each one has a condition kind, a
 * target number, an optional detail name, and a present given as kind, amount and optional object.
 * Other components read entries by index, and that index is shared with AchievementSaveData, so
 * reordering the list changes which saved state belongs to which definition.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementList : ScriptableObject
{
	// 達成物の種類
	public enum ACHIEVEMENT_KIND
	{
		RANK       , // 到達階層ランク
		ENEMY_NUM  , // 累計討伐数
		DUNGEON    , // ダンジョンクリア回数
		COIN       , // 所持コイン数
		COMPOSITION  //　合成回数
	}

    //	プレゼントの種類
    public enum PRESENT_KIND
    {
        COIN      ,
        WEAPON    ,
        ARMOR     ,
        TOOL      ,
        MATERIAL
    }

    // シリアライズ
    [System.Serializable]
    public class AchievementData
    {
        /// <summary>
        /// Shown as the row's description text.
        /// </summary>
        [SerializeField,Multiline]private string _discription;       //　簡易説明文

        [SerializeField]private ACHIEVEMENT_KIND _achieveKind;       // 達成物の種類

        /// <summary>
        /// Used only by DUNGEON entries, where it must exactly match one of the names in
        /// AchievementClearUpdateAssistant.
        /// </summary>
        [SerializeField]private string _achieveDetailKind;          //詳細な種類（４拠点のダンジョン名）

        /// <summary>
        /// Threshold compared with stored progress. A condition counts as met when progress is at
        /// or above this value.
        /// </summary>
        [SerializeField]private int _achieveNum;                     //達成する数

        [SerializeField]private PRESENT_KIND    _presentKind;        //プレゼントの種類

        [SerializeField]private int             _presentNum;         //プレゼントの個数

        /// <summary>
        /// When set, its name is shown and it is added to the bag. When null, the row text shows
        /// the amount as gold.
        /// </summary>
        [SerializeField]private GameObject      _presentObj;         //プレゼントオブジェクト

        public string Discription
        {
            get{return _discription;}
        }

        public ACHIEVEMENT_KIND AchieveKind
        {
            get{return _achieveKind;}
        }

        public string AchieveDetailKind
        {
            get{return _achieveDetailKind;}
        }

    	public int AchieveNum
        {
            get{return _achieveNum;}
        }

        public PRESENT_KIND PresentKind
        {
            get{return _presentKind;}
        }

        public int PresentNum
        {
            get{return _presentNum;}
        }

        public GameObject PresentObject
        {
            get{return _presentObj;}
        }
    }

    [SerializeField] private List<AchievementData> _achievementList = new List<AchievementData>();

    public int getAchievementCount()
    {
        return _achievementList.Count;
    }

    public AchievementData getAchievementData( int index )
    {
        // Out-of-range indexes, negative ones included, return null instead of throwing.
        if( index < 0 || index >= _achievementList.Count )
        {
            return null;
        }

        return _achievementList[index];
    }
}
