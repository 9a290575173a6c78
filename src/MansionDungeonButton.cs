/*
 * Dungeon door handler. With HP at zero or below it toggles the attached window. Otherwise it
 * fades into the DungeonSelect scene.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// お屋敷画面でダンジョンの扉を押したら出てくる扉
/// おかえりなさい画面ダンジョンの扉でもつかう
/// </summary>
public class MansionDungeonButton : MonoBehaviour
{
    private VisibleGameObject _visible;

    private void Awake()
    {
        _visible = GetComponent<VisibleGameObject>();
    }


    /// <summary>
    /// ダンジョンの扉を押すと呼ばれる
    /// 主人公のＨＰがもうないときはウィンドウを表示し，あればダンジョン選択シーンをロードする
    /// </summary>
    public void clickDungeonButton()
    {
        // Exactly 0 HP also blocks entering the dungeon.
        if (PlayerStats.PLAYER_CURRENT_HP <= 0)
        {
            _visible.changeVisible();
            return;
        }

        FadeManager.Instance.LoadLevel("DungeonSelect", 0.5f, 0.5f);
    }
}
