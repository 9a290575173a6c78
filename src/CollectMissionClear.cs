/*
 * Reports how much of a collect mission's target the player holds. If the mission names no
 * material, it returns the coin total. Otherwise it returns the count of the bag stack whose
 * MaterialStatus name matches.
 */
using UnityEngine;

/// <summary>
/// 回収ミッションがクリアできてるかを調べる
/// </summary>
public class CollectMissionClear : MonoBehaviour
{
    [SerializeField]
    private MaterialBagList _materialBag; //かばん


    ///  <summary>
    /// 回収ミッションの素材をかばんにいくつ持っているかを調べる
    ///  </summary>
    ///  <param name="missionData">ミッションの情報</param>
    ///  <returns>かばんに入っている素材の数</returns>
    public int getMaterialNum(BaseMissionData missionData)
    {
        CollectMissionData mData = (CollectMissionData)missionData;

        //何もいれてないなら，お金の枚数を表示
        if (!mData.Material)
        {
            int coin = PlayerStats.InstancePlayerStats.getHasCoin();
            // The coin count is capped, so 120000 coins report 99999.
            return coin >= 99999 ? 99999 : coin;     //99999以上なら99999
        }

        MaterialStatus materialStatus =  mData.Material.GetComponent<MaterialStatus>();
        string name = materialStatus.Name;

        var bag = _materialBag.getBag();


        // Materials are matched by name, not by object reference. The first matching stack's Num
        // is returned, and 0 if none matches.
        for (int loop = 0; loop < bag.Count; loop++)
        {
            MaterialStatus bagMaterialStatus = bag[loop].ItemObject.GetComponent<MaterialStatus>();
            if (bagMaterialStatus.Name == name)
            {
                return bag[loop].Num;
            }
        }
        return 0;
    }
}
