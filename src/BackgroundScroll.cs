/*
 * Scroll handler that works out how far the content can move before the area above the top floor
 * would show. It only ever raises the content to that limit and never lowers it.
 */
using UnityEngine;

/// <summary>
//　背景のスクロール
/// </summary>
public class BackgroundScroll : MonoBehaviour
{
    [SerializeField] private GameObject                 _content;       // コンテンツ

    [SerializeField] private GameDisplayScale               _displayScale;  // 画面サイズ

    void Start()
    {
    }

    /// <summary>
    //　スクロール移動に証明画像が映らなくするための処理
    /// </summary>
    public void changeScrollPosition( Vector2 pos )
    {
        // Uses the same floor math as BackgroundCreator, but with a 108 panel size and a fixed
        // scale of 1. The pos argument is not read.
        int nowFloor = PlayerPrefs.GetInt( DataKey.DATAKEY_INT_MANSION_FLOOR );

        nowFloor += 2; // 天井分と4階層目

        float gdScaleY = 1f;

        float imageSizeY = 108f * gdScaleY; // 画像のサイズ

        float changePosY = 343f * gdScaleY - imageSizeY / 2; // 現在のY座標（屋根）スクロールビューより下の部分

        float liveViewY  = ( _displayScale.getDisplayBaseSize().y  - 111f - 90f ) * gdScaleY; // ランク表示とクエスト報酬のエリアを削減した生存区域

        float updatePosY = 0;

        // 屋根の分がなくなるようにする
        if( changePosY + ( nowFloor * imageSizeY ) > liveViewY )
        {
            // All children except the top panel count as full screen-height panels.
            float panelsHeight = (_content.transform.childCount - 1) * _displayScale.getDisplayBaseSize().y * gdScaleY;

            // Example with base height 960, 2 children and stored floor 3: 289 + 540 − 759 = 70
            // over, so the limit is 960 − 70 = 890.
            updatePosY = panelsHeight - ( changePosY + ( nowFloor * imageSizeY ) - liveViewY );
        }

        Vector2 presentPosition = (Vector2)_content.transform.localPosition;

        // Acts as a lower bound. The content is pushed up to the limit only when it sits below it.
        if( updatePosY >= presentPosition.y )
        {
            _content.transform.localPosition = new Vector2( 0 , updatePosY );
        }
    }
}
