/*
 * Tests the two debug buttons. The data delete resets PlayerPrefs to a fixed starting set, removes
 * the save files, and empties the bags and the HUD. The item add gives listed materials in bulk
 * and writes them to the tool save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataToolsTests : GameTest
{

    [Fact]
    public void DeleteDataLeavesOnlyTheStartingPrefsNoSaveFilesEmptyBagsAndRankOneShown()
    {
        new GameObject("InitData").AddComponent<InitData>();
        var hud = PlayerScene.BuildHud();
        var bags = PlayerScene.BuildBags();
        Engine.RunFrames(1);
        // Every kind of state is dirtied first: a material stack, a rank, 400 coins, an extra pref
        // key and a room save file.
        bags.Handler.addItem(bags.Items.MaterialList[0], ConstData.ITEM_KIND.MATERIAL, 3);
        hud.Stats.rankUp();
        hud.Stats.addCoin(400);
        PlayerPrefs.SetInt("EquipWeaponInventoryNum", 1);
        RoomSaveData.Instance.Save();
        Engine.RunFrames(1);

        var button = new GameObject("DebugDeleteData").AddComponent<DebugDeleteDataButton>().Wire("_bagList", bags.All);
        button.clickDeleteDataButton();

        // Both sides are sorted, so the check is on the exact key set. The extra
        // EquipWeaponInventoryNum key must be gone, and no other key may be left or added.
        Assert.Equal(new[] { DataKey.DATAKEY_INT_PLAYER_COIN, DataKey.DATAKEY_INT_PLAYER_HP, DataKey.DATAKEY_INT_MANSION_FLOOR,
                DataKey.DATAKEY_INT_SOUND, DataKey.DATAKEY_INT_NOTICE, DataKey.DATAKEY_INT_CREATE_RENT_TIME, DataKey.DATAKEY_INT_START_EQUIPMENT,
                DataKey.DATAKEY_INT_MANSION_ENTRANCE_LEVEL, DataKey.DATAKEY_INT_CREATE_ACHIEVEMENT, DataKey.DATAKEY_INT_VIEW_TITLE,
                DataKey.DATAKEY_INT_TUTORIAL_BASE, DataKey.DATAKEY_INT_TUTORIAL_RANK, DataKey.DATAKEY_INT_PLAYER_RANK }.OrderBy(k => k),
            PlayerPrefs.Keys.OrderBy(k => k));
        Assert.Equal(ConstData.NUM_INIT_GOLD, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.Equal(0, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_START_EQUIPMENT));
        Assert.Equal(0, EquipmentSaveData.Instance.getEquipmentCount());
        Assert.Equal(0, ToolItemSaveData.Instance.getToolCount());
        Assert.Empty(Directory.GetFiles(Application.persistentDataPath, "*SaveData.json"));
        Assert.Empty(bags.Weapon.getBag());
        Assert.Empty(bags.Armor.getBag());
        Assert.Empty(bags.Material.getBag());
        // The HUD redraws from the reset values: rank 1, 100 coins and 30 of 30 HP.
        Assert.Equal("1", hud.Rank.text);
        Assert.Equal("100", hud.Coin.text);
        Assert.Equal("30 / 30", hud.Hp.text);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ItemAddGivesTwentyOfEachListedMaterialUntilAStackWouldPass99()
    {
        var bags = PlayerScene.BuildBags();
        Engine.RunFrames(1);
        // The list is given out of order, index 2 before 0, and the save keeps that order.
        var button = new GameObject("DebugItemAdd").AddComponent<DebugItemAddButton>()
            .Wire("_bagHandler", bags.Handler).Wire("_materialList", new[] { bags.Items.MaterialList[2], bags.Items.MaterialList[0] });
        button.clickItemAddButton();
        Assert.Equal(new[] { 20, 20 }, bags.Material.getBag().Select(m => m.Num));
        Assert.Equal("{\"_toolList\":[{\"_index\":2,\"_num\":20,\"_kind\":1},{\"_index\":0,\"_num\":20,\"_kind\":1}]}",
            File.ReadAllText(Path.Combine(Application.persistentDataPath, "ToolItemSaveData.json")));
        // Four more clicks would reach 100, but the fifth is refused because 80 + 20 passes 99,
        // which leaves both stacks at 80. Record 1, which holds material 0, agrees.
        for (int i = 0; i < 4; i++) button.clickItemAddButton();
        Assert.Equal(new[] { 80, 80 }, bags.Material.getBag().Select(m => m.Num));
        Assert.Equal(80, ToolItemSaveData.Instance.getToolData(1).Num);
        Assert.Empty(Errors());
    }
}
