/*
 * Runs battles in a built dungeon scene. Fight arranges one encounter with sword and shield given,
 * sets the monster's HP and power, and runs until the choice appears. Turn attacks (or only waits)
 * until the EventSystem is enabled again, which marks the end of a turn's animations. The facts
 * check damage ranges, gear wear and breakage, drops, the element table, status effects, and the
 * cost of a loss, which is half the coins and a trip to MansionScene with an interstitial.
 */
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
        // Wire sets the private fields directly; the Assert fails the fact if the choice never
        // comes.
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

    static bool Turn(DungeonScene d, bool attack = true)
    {
        var es = Object.FindObjectOfType<EventSystem>();
        if (attack) d.Ctrl.Attack_Hero();
        // A missing EventSystem counts as done, for example once the scene has been left; a
        // timeout comes back as false.
        return Engine.RunUntil(() => es == null || es.enabled);
    }

    static int Durable(int i) => EquipmentSaveData.Instance.getEquipmentData(i).Durable;

    [Fact]
    public void AttacksTradeBlowsWearTheGearAndAWinCountsTheEnemyAndDropsItsItem()
    {
        var d = Fight();
        var monster = d.Ctrl._currentMonster.GetComponent<MonsterStats>();
        // Set to 100, and the fact expects the drop on the win.
        monster.SupplyRate = 100;
        Assert.True(Turn(d));
        int dealt = 30 - monster._HP;
        Assert.InRange(dealt, 15, 21);   // power 20 - defence 4 / 2, give or take a tenth and one
        Assert.InRange(d.Hero._HP, 45, 47); // 6 - 4 / 2
        Assert.Equal(d.Hero._HP, PlayerStats.PLAYER_CURRENT_HP);
        // One exchange is expected to cost each piece of gear one use.
        Assert.Equal(new[] { 9, 9 }, new[] { Durable(0), Durable(1) });
        Assert.True(d.Find("BattleUI").activeSelf);

        // A second hit of at least 15 makes at least 30, so the 30-HP monster must fall.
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
    public void AWinBeforeTheBattleIntroEndsComesBackToTheChoicesAndTheDungeonMusic()
    {
        var d = Fight(monsterHp: 1);
        float start = Time.time;
        Assert.True(Turn(d));
        // The win lands within three seconds, before the intro ends, and the dungeon clip must
        // still be restored.
        Assert.True(Time.time - start < 3);
        Assert.True(d.Find("ChooseUI").activeSelf);
        Assert.Equal("bgm", Object.FindObjectOfType<BGMManager>().GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void ALossHalvesTheCoinsSetsHpToZeroAndGoesHomeWithTheInterstitial()
    {
        // 101 − 101/2 (integer 50) leaves the 51 checked below. The last interstitial is taken
        // before the loss so its ShowCount can be checked.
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
        // The shield is made fire and its stats reread, so the fact can check that breaking it
        // resets the defence element to Normal.
        d.Shield.GetComponent<ArmorStats>()._elementType = ArmorStats.ElementType.FIRE;
        d.Hero.GetArmorStats(0);
        // Both pieces are set so that this exchange is their last use.
        d.Inventory._weaponBag.updateDurableItem(0, 10, 1, ConstData.ITEM_KIND.WEAPON);
        d.Inventory._armorBag.updateDurableItem(0, 10, 1, ConstData.ITEM_KIND.ARMOR);
        Assert.True(Turn(d));
        Assert.Contains("ぼうぐが こわれた", d.Message.text);
        Assert.Empty(d.Inventory._weaponList);
        Assert.Empty(d.Inventory._armorList);
        Assert.Equal("Weapon00", d.Hero._equipWeapon.name);
        // With nothing left to equip, both saved equip indexes become 999 and the weapon falls
        // back to Weapon00.
        Assert.Equal(999, PlayerPrefs.GetInt("EquipWeaponInventoryNum"));
        Assert.Equal(999, PlayerPrefs.GetInt("EquipArmorInventoryNum"));
        Assert.Equal(HeroBattleStats.ElementType.Normal, d.Hero._elementType_Defence);
        Restart();
        Assert.Equal(0, EquipmentSaveData.Instance.getEquipmentCount());
    }

    [Fact]
    public void TheElementTableDoublesStrongAndHalvesWeakHits()
    {
        var d = DungeonScene.Build();
        // The rows are the attacker, the columns the defender: fire on wood, water on fire and
        // wood on water double, the reverse pairs halve, and normal always gives 1.
        var e = new[] { DungeonCtrl.ElementType.Normal, DungeonCtrl.ElementType.Fire, DungeonCtrl.ElementType.Water, DungeonCtrl.ElementType.Wood };
        var rates = e.SelectMany(a => e.Select(b => d.Ctrl.CalElementRate(a, b)));
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, .5f, 2, 1, 2, 1, .5f, 1, .5f, 2, 1 }, rates);
    }

    [Theory]
    [InlineData(MonsterStats.ElementType.WOOD, 30, 42, "こうかてきめん")]
    [InlineData(MonsterStats.ElementType.WATER, 8, 11, "ききめはイマイチ")]
    public void AnElementalWeaponHitsByTheTable(MonsterStats.ElementType defence, int min, int max, string word)
    {
        var d = Fight(monsterHp: 999);
        d.Inventory._weaponList[0].ItemObject.GetComponent<WeaponStats>()._elementType = WeaponStats.ElementType.FIRE;
        var monster = d.Ctrl._currentMonster.GetComponent<MonsterStats>();
        monster._elementType_Defence = defence;
        d.Ctrl.Attack_Hero();
        Assert.InRange(999 - monster._HP, min, max);
        Assert.Contains(word, d.Message.text);
    }

    [Fact]
    public void PoisonConfusionAndParalysisTakeHoldOnBothSides()
    {
        var d = Fight(monsterHp: 999);
        var sword = d.Inventory._weaponList[0].ItemObject.GetComponent<WeaponStats>();
        sword._isPoisonAttack = sword._isConfusionAttack = true;
        // Rates of 100 make each effect certain. The sword carries no paralysis, so no paralysis
        // effect may appear after its hit.
        sword._poisonEffectRate = sword._confusionEffectRate = 100;
        var monster = d.Ctrl._currentMonster.GetComponent<MonsterStats>();
        var bite = monster._actionList[0];
        bite._isPoisonAttack = bite._isParalyzeAttack = true;
        bite._poisonEffectRate = bite._paralyzeEffectRate = 100;
        d.Ctrl.Attack_Hero();
        int hit = monster._HP;
        Assert.True(monster._isPoison && monster._isConfusion);
        Assert.NotNull(GameObject.Find("ConfusionEffect(Clone)"));
        Assert.Null(GameObject.Find("ParalyzeEffect(Clone)"));
        // The turn only waits, without a second attack, so the HP change comes from the monster's
        // turn alone.
        Assert.True(Turn(d, false));
        Assert.InRange(hit - monster._HP - (d.Hero._isPoison ? 0 : 62), 1, 99); // poison, and a confused self-hit of max HP / 16 instead of the bite // poison 5, or a confused self-hit of 3 instead of biting
        Assert.True(d.Hero._isPoison && d.Hero._isParalyzed);
        Assert.True(d.Hero.transform.Find("ConditonFrame/Poison").gameObject.activeSelf);
    }

    [Fact]
    public void AConfusedHeroHittingHimselfShowsTheNewHpAndDyingSoLosesHalfTheCoinsOnce()
    {
        // Power 1 keeps the bites small, so death can only come from a self-hit. The loop stops
        // after two self-hits or 30 turns.
        var d = Fight(hp: 25, coins: 100, monsterHp: 999, power: 1);
        var bite = d.Ctrl._currentMonster.GetComponent<MonsterStats>()._actionList[0];
        bite._isConfusionAttack = true;
        bite._confusionEffectRate = 100;
        var es = Object.FindObjectOfType<EventSystem>();
        int selfHits = 0;
        for (int turn = 0; turn < 30 && selfHits < 2; turn++)
        {
            d.Ctrl.Attack_Hero();
            Engine.RunUntil(() => es.enabled || d.Message.text.Contains("自分をこうげき"));
            if (d.Message.text.Contains("自分をこうげき") && ++selfHits == 1)
                Assert.Equal(Color.red, d.Find("MessageWindow/Frame").GetComponent<Image>().color); // HP under 30 % after the hit
            Engine.RunUntil(() => es.enabled);
            if (selfHits == 1) d.Hero._HP = 12; // the next self-hit (at least 15) kills, the bites (1) can't first
        }
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MansionScene"));
        Assert.Equal(2, selfHits);
        // 100 coins halved once is 50, so the second self-hit's death charges the penalty only
        // once.
        Assert.Equal(50, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
    }
}
