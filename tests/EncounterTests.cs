/*
 * Drives a dungeon scene through scripted encounters and checks the messages, coins, HP and bag
 * contents each one leaves behind, and what survives a restart. Each test builds the scene with
 * DungeonScene.Build, sets encounter weights with Encounters, advances with GoToNextWave_Button
 * and calls RunUntilChoice to run frames until the player can choose again. Persistence is read
 * from PlayerPrefs and from the save-data singletons after Restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EncounterTests : GameTest
{
    /// <summary>
    /// Reads the count in the first saved tool slot, or 0 when no tool is saved; in these tests
    /// only herbs go into the bag, so it serves as the herb count.
    /// </summary>
    static int Herbs() => ToolItemSaveData.Instance.getToolCount() == 0 ? 0 : ToolItemSaveData.Instance.getToolData(0).Num;

    [Fact]
    public void ChestsGiveAnItemOrCoinsThePriestHealsAndThePedlarSellsAtSeventyPercent()
    {
        // Starting with 100 coins lets the chest's 10 coins show as 110 and the pedlar's 10G
        // purchase bring the total back to 100.
        var d = DungeonScene.Build(coins: 100, hp: 20, waves: 9);
        d.Give(d.Sword);
        // In these tests a single 1 among the five weights picks the encounter: second slot a
        // chest, third the pedlar, fourth the priest.
        d.Encounters(0, 1, 0, 0, 0);
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        Assert.Contains("『Herb』をみつけた", d.Message.text);
        Assert.Equal(1, d.Inventory._toolList.Single().Num);

        // Forcing the chest's own choice weights onto the second outcome makes it pay coins
        // instead of an item.
        d.TorC.Wire("SelectWeight1", new[] { 0f, 1 });
        d.Ctrl.GoToNextWave_Button();
        Assert.True(d.RunUntilChoice());
        Assert.Contains("10コイン", d.Message.text);
        Assert.Equal("110", d.Stats._playerCoinNum.text);
        Assert.Equal(110, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));

        // Poison is set before the priest so the test can see it cured along with HP rising from
        // 20 to 50.
        d.Hero._isPoison = true;
        d.Encounters(0, 0, 0, 1, 0);
        d.Ctrl.GoToNextWave_Button();
        Assert.True(d.RunUntilChoice());
        Assert.Contains("僧侶と出会った", d.Message.text);
        Assert.Equal(50, d.Hero._HP);
        Assert.False(d.Hero._isPoison);
        Assert.Equal(50, PlayerStats.PLAYER_CURRENT_HP);

        d.Encounters(0, 0, 1, 0, 0);
        d.Ctrl.GoToNextWave_Button();
        Assert.True(Engine.RunUntil(() => d.Find("PedlarConfirm/Button_Yes").activeInHierarchy));
        Assert.Equal("Herb を 10G で買わない？", d.Find("PedlarConfirm/MessageWindow/Text").GetComponent<Text>().text.Trim());
        d.Ctrl.GetPedlarItem();
        Assert.Equal(100, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.Equal("『Herb』 を 手に入れた", d.Message.text);
        Assert.True(d.RunUntilChoice());
        Assert.Empty(Errors());
        // After the restart the saved herb count is 2: one from the first chest and one bought
        // from the pedlar.
        Restart();
        Assert.Equal(2, Herbs());
    }

    [Fact]
    public void TheChestOfAnEmptyHandedBeginnerAndTheFirstBattleAreForced()
    {
        // Neither run gives a weapon; at rank 2 the first stop hands one over, at rank 3 it does
        // not.
        foreach (var rank in new[] { 3, 2 })
        {
            var b = DungeonScene.Build(rank: rank);
            Engine.RunFrames(1);
            Assert.True(b.RunUntilChoice());
            Assert.Equal(rank == 2 ? 1 : 0, b.Inventory._weaponList.Count);
            Restart();
        }
        // The saved equipment count is 1 after both restarts, which is the weapon from the rank-2
        // run.
        Assert.Equal(1, EquipmentSaveData.Instance.getEquipmentCount());

        // Clearing this flag makes the first encounter the Slime battle, with the first tutorial
        // panel shown.
        PlayerPrefs.SetInt("isFirstBattleStart", 0);
        var d = DungeonScene.Build();
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        Assert.Equal("Slime", d.Ctrl._currentMonster.name);
        Assert.True(d.Tutorial.Find("Tutorial1").gameObject.activeSelf);
        Assert.Empty(Errors());
    }

    [Theory]
    [InlineData(5, false, 0)]   // short of coins
    [InlineData(100, true, 0)]  // declined
    [InlineData(100, false, 99)] // the bag holds 99 already
    public void ThePedlarSellsOnlyWhatCanBePaidAndCarried(int coins, bool decline, int held)
    {
        var d = DungeonScene.Build(coins: coins, waves: 9);
        d.Give(d.Sword);
        // A held count of 0 adds nothing, so the bag stays empty in the first two cases.
        if (held > 0) d.Give(d.Herb, held);
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        d.Encounters(0, 0, 1, 0, 0);
        d.Ctrl.GoToNextWave_Button();
        Assert.True(Engine.RunUntil(() => d.Find("PedlarConfirm/Button_Yes").activeInHierarchy));
        if (decline) d.Ctrl.CanclePedlarItem(); else d.Ctrl.GetPedlarItem();
        Assert.True(d.RunUntilChoice());
        // In every case, coins and herbs must end exactly as they started and no acquired message
        // may appear.
        Assert.Equal(coins, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.Equal(held, Herbs());
        Assert.DoesNotContain("手に入れた", d.Message.text);
    }

    [Fact]
    public void AChestStackReaching99IsReceivedAndOnlyAFullStackIsRefused()
    {
        var d = DungeonScene.Build(waves: 9);
        d.Give(d.Sword);
        // 98 + 1 from the chest gives 99, which is accepted; the next chest, with 99 already held,
        // is refused with the bag-full message.
        d.Give(d.Herb, 98);
        d.Encounters(0, 1, 0, 0, 0);
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        Assert.Equal(99, Herbs());
        Assert.DoesNotContain("もう持てない", d.Message.text);
        d.Ctrl.GoToNextWave_Button();
        Assert.True(d.RunUntilChoice());
        Assert.Equal(99, Herbs());
        Assert.Contains("もう持てない", d.Message.text);
    }
}
