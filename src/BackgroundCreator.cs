/*
 * Builds the stacked background panels behind the mansion view. It creates enough middle panels to
 * fit the current floor count and then a top panel, and gives that top panel to the floor creator
 * and the rank-change button. It then fixes the scroll position a few frames later. addBackground
 * adds one more middle panel when the needed count grows past what exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class BackgroundCreator : MonoBehaviour
{
    [SerializeField] private List<GameObject>   _backgroundList;        // 背景のリスト

    [SerializeField] private GameObject         _parent;                // 親となるオブジェクト（Content）

    [SerializeField] private MansionFloorCreator _floorCreator;         // 階の生成

    [SerializeField] private ScrollRect         _scrollRect;            // コンテンツ全体

    [SerializeField] private GameDisplayScale       _displayScale;          // 画面サイズ

    [SerializeField] private Image              _scrollImage;           // スクロールビューのImage

    [SerializeField] private RankChangeOKButton _rankChange;            // ランク変更ボタン

    private int                                 _backNum;               // 生成する背景の枚数

    void Start()
    {
        _backNum = calcBackgroundNum();

        for( int i = 0 ; i < _backNum ; i++ )
        {
            // Index 1 is the repeating middle panel and index 0 is the top panel. The list needs
            // both.
            createBackground( _backgroundList[1] );
        }

        // Created last, so the top panel is the last child.
        GameObject topBack = createBackground( _backgroundList[0] );

        _floorCreator.Parent = topBack;

        // 0 is the bottom of the vertical scroll range.
        _scrollRect.verticalNormalizedPosition = 0;

        _rankChange.TopImage = topBack;

        // The coroutine is started by its name as a string, so renaming the method without
        // changing this string stops it from running.
        StartCoroutine("repaireScrollBag");
    }

    /// <summary>
    //　背景を追加する
    /// </summary>
    public void addBackground()
    {
        // Child count includes the top panel, so one is taken off to compare the middle panels with
        // the needed count; the new one goes before the top panel, which stays last as in Start.
        if( _parent.transform.childCount - 1 < calcBackgroundNum() )
        {
            createBackground(_backgroundList[1]).transform.SetAsFirstSibling();
        }
    }

    /// <summary>
    // 背景の枚数で数を返す
    /// </summary>
    private int calcBackgroundNum()
    {
        int nowFloor = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_MANSION_FLOOR );

        // Example with scale 1 and base height 960: a stored floor of 3 becomes 5. The layout
        // measures 290.5 + 5 × 105 = 815.5, which is more than 759, so the loop adds one screen
        // and returns 1. A stored floor of 0 measures 500.5 and returns 0.
        nowFloor += 2; // 天井分と4階層目

        float gdScaleY = _displayScale.getDisplayScale().y;

        float gdBaseY = _displayScale.getDisplayBaseSize().y;

        int resultNum = 0;

        float imageSizeY = 105f * gdScaleY; // 画像のサイズ

        float changePosY = 343f * gdScaleY - imageSizeY / 2; // 現在のY座標（屋根）スクロールビューより下の部分

        float liveViewY = ( gdBaseY - 111f - 90f ) * gdScaleY; // ランク表示とクエスト報酬のエリアを削減した生存区域

        // Each pass adds one screen height of room and one panel, until the floors fit.
        while( changePosY + ( nowFloor * imageSizeY ) > liveViewY )
        {
            liveViewY += gdBaseY;
            resultNum++;
        }

        return resultNum;
    }

    /// <summary>
    //　背景を生成する
    /// </summary>
    private GameObject createBackground( GameObject prefab )
    {
        GameObject instance = GameObject.Instantiate( prefab , _parent.transform );

        instance.transform.SetParent( _parent.transform );

        return instance;
    }

    /// <summary>
    // ビューのずれ直し
    /// </summary>
    private IEnumerator repaireScrollBag()
    {
        // Waits a frame, then turns the scroll Image off for a frame and back on for a frame,
        // before moving the content.
        yield return null;
        _scrollImage.enabled = false;
        yield return null;
        _scrollImage.enabled = true;
        yield return null;

        float bdy = _displayScale.getDisplayBaseSize().y;

        // One panel or fewer leaves the content at 0. Otherwise it moves up by one screen height
        // per panel, so 3 panels at height 960 gives 2880.
        float posy = bdy * ( (_backNum - 1) <= 0 ? 0 : _backNum );

        _parent.transform.localPosition = new Vector2(0,posy);
    }
}
