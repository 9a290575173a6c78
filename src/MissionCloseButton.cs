/*
 * Close button for the mission window. It toggles visibility through VisibleGameObject unless a
 * stamp animation is running, which it detects by _animeParent having any child.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ミッションウインドウを閉める
/// </summary>
public class MissionCloseButton : MonoBehaviour
{
    [SerializeField]
    private GameObject _animeParent;

    private VisibleGameObject _visible;

    private void Awake()
    {
        _visible = GetComponent<VisibleGameObject>();
    }

    /// <summary>
    /// ミッションを閉じるボタン押したときに呼ばれる
    /// </summary>
    public void clickCloseButton()
    {
        //アニメーション実行中は閉めない
        if(_animeParent.transform.childCount > 0)
        {
            return;
        }

        _visible.changeVisible();
    }
}
