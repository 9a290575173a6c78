/*
 * Claim button on one achievement row. On click it re-checks the saved state, then grants the
 * present: coins go straight to the player and anything else goes into the bag. It then switches
 * the row's images to the received state, saves, hides itself and opens the present window with
 * the item name. The window, text and bag references come through the setters, which
 * AchievementCreator fills when it builds the row.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementDataButton : MonoBehaviour
{
    [SerializeField] private AchievementTempData    _tempData;      //　アチーブメント1個分のデータ

    [SerializeField] private List<AchieveImageChanger> _changerList;//  リストの画像切り替え

    [SerializeField] private GameObject             _reservedImage; //　受取済画像

    private GameObject    _presentWindow;       //　プレゼントウィンドウ

    private Text               _presentText;       //　プレゼントテキスト

    private BagHandler        _hdlBag;            //　カバンの操作

    public GameObject PresentWindow
    {
        set{ _presentWindow = value;}
    }

    public Text PresentText
    {
        set{ _presentText = value;}
    }

    public BagHandler HDLBag
    {
        set{ _hdlBag = value;}
    }

    /// <summary>
    //  ボタンを押した時の動作
    /// </summary>
    public void clickAchievementButton()
    {
        int index = _tempData.Index;

        AchievementSaveData.AchievementData sData = AchievementSaveData.Instance.getAchievementData( index );

        // クリアしていない場合はボタンを押せないようにする
        if( !sData.Clear || sData.GetPresent )
        {
            // Guards against claiming twice, or claiming before the entry is cleared, even if the
            // button is still visible.
            return;
        }

        AchievementList.PRESENT_KIND kind = _tempData.AchieveData.PresentKind;

        int num = _tempData.AchieveData.PresentNum;

        string itemName = string.Empty;

        if( kind == AchievementList.PRESENT_KIND.COIN )
        {
            Debug.Log("プレゼントコイン:" + num);
            PlayerStats.InstancePlayerStats.addCoin( num );
            itemName = num + "G";
        }
        else
        {
            GameObject objProd = _tempData.AchieveData.PresentObject;

            Debug.Log("Obj:" + objProd + "プレゼントもの:"  + changeItemKind( kind ) + " 個数:" + num);

            // The present kind is turned into the bag's item kind, and num is passed as the count.
            _hdlBag.addItem( objProd , changeItemKind( kind ) , num );
            itemName = objProd.GetComponent<BaseItemStats>().Name;
        }

        for( int i = 0 ; i < _changerList.Count ; i++ )
        {
            _changerList[i].changeImage( AchieveImageChanger.KIND_STATE.GETPRESENT );
        }

        // The flag is set before Save so the stored data records the claim. The UI changes that
        // follow only affect this session's view.
        sData.GetPresent = true;

        AchievementSaveData.Instance.Save();

        _reservedImage.SetActive( true );

        // Hides this button's own object, so it cannot be pressed again.
        gameObject.SetActive( false );

        _presentWindow.SetActive( true );

        _presentText.text = itemName;
    }

    /// <summary>
    //　アイテムの種類を変換する
    /// </summary>
    private ConstData.ITEM_KIND changeItemKind( AchievementList.PRESENT_KIND kind )
    {
        if( kind == AchievementList.PRESENT_KIND.WEAPON )
        {
            return ConstData.ITEM_KIND.WEAPON;
        }
        else if( kind == AchievementList.PRESENT_KIND.ARMOR )
        {
            return ConstData.ITEM_KIND.ARMOR;
        }
        else if( kind == AchievementList.PRESENT_KIND.TOOL )
        {
            return ConstData.ITEM_KIND.TOOL;
        }

        // MATERIAL, and any kind without a branch, fall through to MATERIAL. COIN never reaches
        // here because the caller handles it separately.
        return ConstData.ITEM_KIND.MATERIAL;
    }
}
