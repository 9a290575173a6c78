/*
 * Fills a scroll view with one row per achievement each time it is enabled. Rows that are cleared
 * but not yet claimed are built first and appear at the top. All other rows follow in a second
 * pass. Each row gets its text, clear mark, present thumbnail and claim button, plus the index and
 * definition that its button reads later. Save data and the AchievementList are read at the same
 * index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementCreator : MonoBehaviour
{
    [SerializeField] private AchievementList    _achievementList;       // アチーブメントリスト

    [SerializeField] private GameObject         _prefab;                // データのプレファブ

    [SerializeField] private GameObject         _parent;                // データの親オブジェクト（スクロールビュー）

    [SerializeField] private BagHandler         _bagHandler;            // バッグの取扱

    [SerializeField] private List<Sprite>       _itemThumbnailList;     // アイテムのサムネイルのリスト

    [SerializeField] private GameObject         _presentWindow;         // プレゼント受け取った時のフレーム

    [SerializeField] private Text               _presentText;           // プレゼントの名前

    void OnEnable()
    {
        int listSize = _achievementList.getAchievementCount();

        // The two passes use opposite conditions, so each index produces exactly one row. The
        // first pass places its rows before the rest.
        createAchieveDatas( listSize , true ); // 達成済＆プレゼント未受取

        createAchieveDatas( listSize , false ); // 未達成＆プレゼント受取済
    }

    private void createAchieveDatas( int count , bool clearPresent )
    {
        for( int i = 0 ; i < count ; i++ )
        {
            AchievementSaveData.AchievementData sData = AchievementSaveData.Instance.getAchievementData( i );

            AchievementList.AchievementData lData = _achievementList.getAchievementData( i );

            bool canCreateFlag = false;

            // 達成済＆プレゼント未受取の場合、アチーブメント一覧の上部に表示する

            if( clearPresent == true )
            {
                if( sData.Clear && ( !sData.GetPresent ) )
                {
                    canCreateFlag = true;
                }
            }
            else
            {
                if( ( !sData.Clear ) || ( sData.GetPresent ) )
                {
                    canCreateFlag = true;
                }
            }

            // 未達成＆プレゼント受取済の場合、アチーブメント一覧の下部に表示する

            if( canCreateFlag )
            {
                // The row is created under the parent here. The row's layout and content are then
                // set by the four calls below, in order.
                GameObject dataInstance = Instantiate( _prefab,_parent.transform );

                createAchieveData( dataInstance,
                                    lData.Discription,
                                    lData.PresentNum,
                                    lData.PresentObject
                                 );

                createAchieveClear( dataInstance, sData.Clear, sData.GetPresent, lData.PresentKind );

                setTempData( dataInstance, i, lData );

                changeImage( dataInstance , sData.Clear , sData.GetPresent );
            }
        }
    }

    private void createAchieveData( GameObject dataInstance , string description , int num , GameObject presentObj )
    {
        dataInstance.transform.SetParent( _parent.transform );
        // Places the row at a fixed local offset of x 200 inside the parent.
        dataInstance.transform.localPosition = new Vector2( 200 , 0 );
        // Find looks up child objects by name, so the prefab must contain children named
        // DescriptionText and PresentNameText.
        Text desText = dataInstance.transform.Find("DescriptionText").GetComponent<Text>();
        desText.text = description;

        Text presentText = dataInstance.transform.Find("PresentNameText").GetComponent<Text>();
        // A present object shows that item's name. Without one the row shows the amount as gold,
        // for example 500 becomes "500G".
        if( presentObj )
        {
            presentText.text = presentObj.GetComponent<BaseItemStats>().Name;
        }
        else
        {
            presentText.text = num + "G";
        }
    }

    private void createAchieveClear( GameObject dataInstance , bool clear , bool getPresent , AchievementList.PRESENT_KIND preKind )
    {
        GameObject clearObj = dataInstance.transform.Find("ClearImageOff").gameObject;

        // ClearImageOn is looked up under ClearImageOff, not under the row root.
        GameObject onObj = clearObj.transform.Find("ClearImageOn").gameObject;
        onObj.SetActive( clear );

        Image preImage = dataInstance.transform.Find("PresentImage").GetComponent<Image>();
        // The thumbnail is chosen only by present kind, so every row of the same kind shows the
        // same sprite.
        preImage.sprite = selectThumbnailItemImage( preKind );

        GameObject preReserveObj = preImage.transform.Find("PresentReserveImage").gameObject;
        preReserveObj.SetActive( getPresent );

        // The claim button is only switched on and wired to the bag and present window when the
        // entry is cleared and not yet claimed. Otherwise it keeps the prefab's default state.
        if( clear && (!getPresent) )
        {
            GameObject preButton = dataInstance.transform.Find("PresentButton").gameObject;
            preButton.SetActive( true );
            AchievementDataButton adb = preButton.GetComponent<AchievementDataButton>();
            adb.HDLBag = _bagHandler;
            adb.PresentWindow = _presentWindow;
            adb.PresentText = _presentText;
        }
    }

    private void setTempData( GameObject dataInstance , int index , AchievementList.AchievementData achieveData )
    {
        AchievementTempData tempData = dataInstance.GetComponent<AchievementTempData>();
        tempData.AchieveData = achieveData;
        // The stored index is the position in the save data that AchievementDataButton reads when
        // the row is claimed.
        tempData.Index = index;
    }

    private void changeImage( GameObject dataInstance , bool clear , bool getPresent )
    {
        // Entries that are not cleared stay STILL. Cleared entries become CLEAR until claimed and
        // GETPRESENT afterwards.
        AchieveImageChanger.KIND_STATE kind = AchieveImageChanger.KIND_STATE.STILL;

        if( clear )
        {
            if( !getPresent )
            {
                kind = AchieveImageChanger.KIND_STATE.CLEAR;
            }
            else
            {
                kind = AchieveImageChanger.KIND_STATE.GETPRESENT;
            }
        }

        AchieveImageChanger wicImg = dataInstance.transform.GetComponent<AchieveImageChanger>();
        // Both the row root and its LineImage child need an AchieveImageChanger, and they are
        // always given the same state.
        AchieveImageChanger licImg = dataInstance.transform.Find("LineImage").GetComponent<AchieveImageChanger>();

        wicImg.changeImage( kind );
        licImg.changeImage( kind );
    }

    private Sprite selectThumbnailItemImage( AchievementList.PRESENT_KIND kind )
    {
        // Indexed by PRESENT_KIND's value (COIN 0 to MATERIAL 4), so the list needs five sprites
        // in enum order.
        return _itemThumbnailList[(int)kind];
    }
}
