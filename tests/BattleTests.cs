using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BattleTests : GameTest
{
    /// <summary>A run that starts facing the monster, sword and shield equipped.</summary>
    static DungeonScene Fight(int hp = 50, int coins = 100, int monsterHp = 30, int power = 6)
    {
        var d = DungeonScene.Build(hp: hp, coins: coins, waves: 9);
        d.Give(d.Sword);
        d.Give(d.Shield);
        d.Monster.GetComponent<MonsterStats>().Wire("_HP", monsterHp);
        d.Monster.GetComponent<MonsterBattleAction>().Wire("_power", power);
        d.Encounters(1, 0, 0, 0, 0);
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        return d;
    }

    static bool Turn(DungeonScene d)
    {
        var es = Object.FindObjectOfType<EventSystem>();
        d.Ctrl.Attack_Hero();
        return Engine.RunUntil(() => es == null || es.enabled);
    }

    static int Durable(int i) => EquipmentSaveData.Instance.getEquipmentData(i).Durable;

    [Fact]
    public void AttacksTradeBlowsWearTheGearAndAWinCountsTheEnemyAndDropsItsItem()
    {
        var d = Fight();
        var monster = d.Ctrl._currentMonster.GetComponent<MonsterStats>();
        monster.SupplyRate = 100;
        Assert.True(Turn(d));
        int dealt = 30 - monster._HP;
        Assert.InRange(dealt, 15, 21);   // power 20 - defence 4 / 2, give or take a tenth and one
        Assert.InRange(d.Hero._HP, 45, 47); // 6 - 4 / 2
        Assert.Equal(d.Hero._HP, PlayerStats.PLAYER_CURRENT_HP);
        Assert.Equal(new[] { 9, 9 }, new[] { Durable(0), Durable(1) });
        Assert.True(d.Find("BattleUI").activeSelf);

        Assert.True(Turn(d));
        Assert.True(d.Find("ChooseUI").activeSelf);
        Assert.Contains("Slime をたおした", d.Message.text);
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_ACHIEVE_ENEMY_NUM));
        Assert.Equal(1, PlayerPrefs.GetInt("Slime_Drop0"));
        Assert.Equal("Herb", d.Inventory._toolList.Single().ItemObject.name);
        Assert.True(d.Tutorial.Find("Tutorial2").gameObject.activeSelf);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ALossHalvesTheCoinsSetsHpToZeroAndGoesHomeWithTheInterstitial()
    {
        var d = Fight(hp: 5, coins: 101, monsterHp: 999, power: 40);
        var ad = InterstitialAd.Created.Last();
        d.Ctrl.Attack_Hero();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MansionScene"));
        Assert.Equal(51, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.Equal(0, PlayerStats.PLAYER_CURRENT_HP);
        Assert.Equal(1, ad.ShowCount);
        Assert.Empty(Errors());
    }

    [Fact]
    public void GearAtItsLastUseBreaksAndLeavesTheBag()
    {
        var d = Fight(monsterHp: 999);
        d.Inventory._weaponBag.updateDurableItem(0, 10, 1, ConstData.ITEM_KIND.WEAPON);
        d.Inventory._armorBag.updateDurableItem(0, 10, 1, ConstData.ITEM_KIND.ARMOR);
        Assert.True(Turn(d));
        Assert.Contains("ぼうぐが こわれた", d.Message.text);
        Assert.Empty(d.Inventory._weaponList);
        Assert.Empty(d.Inventory._armorList);
        Assert.Equal("Weapon00", d.Hero._equipWeapon.name);
        Assert.Equal(999, PlayerPrefs.GetInt("EquipWeaponInventoryNum"));
        Assert.Equal(999, PlayerPrefs.GetInt("EquipArmorInventoryNum"));
        Restart();
        Assert.Equal(0, EquipmentSaveData.Instance.getEquipmentCount());
    }
}
