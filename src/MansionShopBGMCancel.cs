/*
 * Switches the music back to the mansion track through MansionBGMFader.
 */
using UnityEngine;

// 屋敷側でショップのBGMをキャンセルする
public class MansionShopBGMCancel : MonoBehaviour
{
    public void cancelShopBGM()
    {
        MansionBGMFader.Instance.changeBGM( "mansion" );
    }
}
