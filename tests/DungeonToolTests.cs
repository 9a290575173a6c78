/*
 * Tests battle tools in the dungeon. Fight sets up a battle against a monster with 999 HP that
 * hits for 1. Use drives the tool window through select, confirm and use, then waits for the turn
 * to end. Saved sums the tool save's counts for one tool. The tests check the listing, a herb's
 * heal and cure, the bomb's damage, the whetstone's repair, the smoke's escape and what stays
 * saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DungeonToolTests : GameTest
{
    static DungeonScene Fight(int hp)
    {
        var d = DungeonScene.Build(hp: hp, waves: 9);
        d.Give(d.Sword);
        d.Give(d.Shield);
        d.Give(d.Herb, 2);
        foreach (var t in new[] { d.Bomb, d.Smoke, d.Whetstone }) d.Give(t);
        // 999 HP outlasts the bomb, and power 1 makes each monster hit cost exactly 1 HP.
        d.Monster.GetComponent<MonsterStats>().Wire("_HP", 999);
        d.Monster.GetComponent<MonsterBattleAction>().Wire("_power", 1);
        d.Encounters(1, 0, 0, 0, 0);
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        return d;
    }

    /// <summary>Opens the tool window, picks the row of that tool, uses it and waits for the turn to end.</summary>
    static ToolItemButton Use(DungeonScene d, string tool)
    {
        d.Ctrl.SetToolWindow(true);
        Engine.RunFrames(1);
        var row = d.Inventory._toolContent.GetComponentsInChildren<ToolItemButton>().Single(r => r._tool.name == tool);
        row.SelectTool();
        Assert.True(d.Find("ToolConfirm").activeSelf);
        d.Ctrl.UseItem();
        var es = Object.FindObjectOfType<EventSystem>();
        // The turn is over once the EventSystem is enabled again and the battle UI is back.
        Engine.RunUntil(() => es.enabled && d.Find("BattleUI").activeSelf);
        return row;
    }

    /// <summary>
    /// A tool's saved index is its place in the order Herb, Bomb, Smoke, Whetstone. All records
    /// with that index are summed, and an empty save or an unknown name (IndexOf −1) gives 0.
    /// </summary>
    static int Saved(string tool) => ToolItemSaveData.Instance.getToolCount() == 0 ? 0
        : Enumerable.Range(0, ToolItemSaveData.Instance.getToolCount()).Select(ToolItemSaveData.Instance.getToolData)
            .Where(t => t.Index == new[] { "Herb", "Bomb", "Smoke", "Whetstone" }.ToList().IndexOf(tool)).Sum(t => t.Num);

    [Fact]
    public void TheToolWindowListsTheBagAndAHerbHealsItsPointsCuresAndLeavesTheBag()
    {
        var d = Fight(hp: 20);
        d.Ctrl.SetToolWindow(true);
        Engine.RunFrames(1);
        var rows = d.Inventory._toolContent.GetComponentsInChildren<ToolItemButton>();
        Assert.Equal(new[] { "Herb", "Bomb", "Smoke", "Whetstone" }, rows.Select(r => r.transform.Find("ItemName").GetComponent<Text>().text));
        Assert.Equal("2コ", rows[0].transform.Find("ItemNum").GetComponent<Text>().text);
        // The window is closed again before Use reopens it.
        d.Ctrl.SetBattleUI();

        d.Herb.GetComponent<HealToolStats>()._isPoisonVaccine = true;
        d.Hero._isPoison = true;
        Use(d, "Herb");
        Assert.Equal(30 - 1, d.Hero._HP);   // 10 healed, then the monster's bite of 1
        Assert.False(d.Hero._isPoison);
        // Two herbs were given and one was used, so one is saved.
        Assert.Equal(1, Saved("Herb"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheBombHitsWithItsPowerTheWhetstoneMendsTheWeaponAndTheSmokeLeaves()
    {
        var d = Fight(hp: 50);
        var monster = d.Ctrl._currentMonster.GetComponent<MonsterStats>();
        Use(d, "Bomb");
        Assert.InRange(999 - monster._HP, 25, 33);   // magic: 30 - defence 4 / 4
        Assert.Equal(10, d.Inventory._weaponList[0].Durable);

        // The weapon's durability is lowered first, so the whetstone's mending back to 10 shows in
        // the equipment save.
        d.Inventory._weaponBag.updateDurableItem(0, 10, 3, ConstData.ITEM_KIND.WEAPON);
        Use(d, "Whetstone");
        Assert.Equal(10, EquipmentSaveData.Instance.getEquipmentData(0).Durable);

        Use(d, "Smoke");
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MansionScene"));
        Assert.Empty(Errors());
        Restart();
        // After Restart the herbs remain at 2, while each used tool has no saved count left.
        Assert.Equal(new[] { 2, 0, 0, 0 }, new[] { "Herb", "Bomb", "Smoke", "Whetstone" }.Select(Saved));
    }
}
