/*
 * Checks the four bags and the handler that routes items to them by kind. PlayerScene builds the
 * bags, and the first frame loads them. Restart is called between the steps of a fact so that the
 * second half proves what the JSON files in the persistent data path bring back. Weapons and
 * armour are saved one entry per piece in EquipmentSaveData, while tools and materials are saved
 * as stacks in ToolItemSaveData. The first fact also drives the bag screen through its tabs, row
 * toggles and equip confirm.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BagTests : GameTest
{


    string SaveFile(string name) => Path.Combine(Application.persistentDataPath, name + ".json");

    /// <summary>
    /// Gathers every Text under a row in hierarchy order, so a row's name comes before its count or
    /// durability.
    /// </summary>
    static string[] Texts(GameObject row) => row.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();

    [Fact]
    public void TheBagLoadsWhatAnEarlierRunSavedListsItByKindAndEquipsTheChosenWeapon()
    {
        var bags = PlayerScene.BuildBags();
        Engine.RunFrames(1);
        var items = bags.Items;
        // A fresh bag already holds one weapon and one armour, so after the restart the weapon bag
        // expects the starting piece first and this one second.
        bags.Handler.addItem(items.WeaponList[1], ConstData.ITEM_KIND.WEAPON, 1);
        bags.Handler.addItem(items.MaterialList[2], ConstData.ITEM_KIND.MATERIAL, 2);
        bags.Handler.addItem(items.MaterialList[0], ConstData.ITEM_KIND.MATERIAL, 5);
        bags.Handler.addItem(items.ToolList[0], ConstData.ITEM_KIND.TOOL, 3);

        Restart();
        bags = PlayerScene.BuildBags();
        Engine.RunFrames(1);
        Assert.Equal(new[] { "木の剣", "炎の斧" }, bags.Weapon.getBag().Select(d => d.ItemObject.name));
        Assert.Single(bags.Armor.getBag());
        var screen = PlayerScene.BuildBagScreen(bags);
        var rows = screen.Rows();
        Assert.Equal(new[] { "木の剣", "20/20" }, Texts(rows[0]));
        Assert.Equal(new[] { "炎の斧", "30/30" }, Texts(rows[1]));
        Assert.True(rows[0].transform.Find("EquipMark").gameObject.activeSelf);
        Assert.False(rows[1].transform.Find("EquipMark").gameObject.activeSelf);

        // A tab change takes one frame to relist the rows.
        screen.Tabs[(int)ConstData.ITEM_KIND.MATERIAL].isOn = true;
        Engine.RunFrames(1);
        Assert.False(screen.EquipButton.activeSelf);
        // Material rows come in item-list order (index 0 before index 2), not in the order they
        // were added.
        Assert.Equal(new[] { "木材", "5コ", "鉄", "2コ" }, screen.Rows().SelectMany(Texts));

        screen.Tabs[(int)ConstData.ITEM_KIND.WEAPON].isOn = true;
        Engine.RunFrames(1);
        Assert.True(screen.EquipButton.activeSelf);
        var axe = screen.Rows()[1];
        // Both the toggle and changePawnProduct are set before equipping; the fact then expects
        // the row's index in NewIndex.
        axe.GetComponent<Toggle>().isOn = true;
        axe.GetComponent<PawnSaleProductToggleButton>().changePawnProduct(true);
        Assert.Equal(1, screen.BagTemp.NewIndex);
        // The first click only opens the confirm window, which shows the old stats against the new
        // ones; the OK click below does the equipping.
        screen.Equip.clickEquipmentButton();
        Assert.True(screen.Confirm.activeSelf);
        Assert.Equal(new[] { "5", "20", "無" }, screen.Old.Select(t => t.text));
        Assert.Equal(new[] { "9", "30", "炎" }, screen.New.Select(t => t.text));

        screen.Ok.clickEquipmentButton();
        Engine.RunFrames(1);
        Assert.False(screen.Confirm.activeSelf);
        // The equipped weapon's bag index is saved, and the equip mark moves to the axe's row.
        Assert.Equal(1, PlayerPrefs.GetInt("EquipWeaponInventoryNum"));
        Assert.Equal(new[] { false, true }, screen.Rows().Select(r => r.transform.Find("EquipMark").gameObject.activeSelf));
        Assert.Empty(Errors());
    }

    [Fact]
    public void SaveFilesKeepFieldNamesKindsAsNumbersAndListsThatALaterStartReadsBack()
    {
        var bags = PlayerScene.BuildBags();
        Engine.RunFrames(1);
        bags.Handler.addItem(bags.Items.ArmorList[1], ConstData.ITEM_KIND.ARMOR, 1);
        bags.Handler.updateDurableItem(1, ConstData.ITEM_KIND.ARMOR, 25, 7);
        bags.Handler.addItem(bags.Items.ToolList[1], ConstData.ITEM_KIND.TOOL, 4);
        bags.Handler.addItem(bags.Items.MaterialList[1], ConstData.ITEM_KIND.MATERIAL, 6);
        // Kinds are stored as numbers: 0 is weapon and 1 is armour here. The starting pieces give
        // the first two entries, and the new armour's saved durability is 7 after the update.
        Assert.Equal("{\"_equipmentList\":[{\"_index\":0,\"_durable\":20,\"_kind\":0},{\"_index\":0,\"_durable\":15,\"_kind\":1}," +
                     "{\"_index\":1,\"_durable\":7,\"_kind\":1}]}", File.ReadAllText(SaveFile("EquipmentSaveData")));
        // Tools (kind 0) and materials (kind 1) share a single _toolList.
        Assert.Equal("{\"_toolList\":[{\"_index\":1,\"_num\":4,\"_kind\":0},{\"_index\":1,\"_num\":6,\"_kind\":1}]}",
            File.ReadAllText(SaveFile("ToolItemSaveData")));

        // The material entry is rewritten to index 2 with 99, so the reads after the restart can
        // only pass if loading uses the file.
        File.WriteAllText(SaveFile("ToolItemSaveData"), "{\"_toolList\":[{\"_index\":1,\"_num\":4,\"_kind\":0},{\"_index\":2,\"_num\":99,\"_kind\":1}]}");
        Restart();
        bags = PlayerScene.BuildBags();
        Engine.RunFrames(1);
        Assert.Equal(new[] { 15, 7 }, bags.Armor.getBag().Select(d => d.Durable));
        Assert.Equal("水の鎧", bags.Armor.getBag()[1].ItemObject.name);
        Assert.Equal(4, bags.Handler.getBagItemNum(bags.Items.ToolList[1], ConstData.ITEM_KIND.TOOL));
        Assert.Equal(99, bags.Handler.getBagItemNum(bags.Items.MaterialList[2], ConstData.ITEM_KIND.MATERIAL));
        Assert.Equal(0, bags.Handler.getBagItemNum(bags.Items.MaterialList[1], ConstData.ITEM_KIND.MATERIAL));
        Assert.Equal(3, EquipmentSaveData.Instance.getEquipmentCount());
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheHandlerRoutesByKindAndTheBagsHoldAtMost99PiecesOfEquipmentAnd99OfAStack()
    {
        var bags = PlayerScene.BuildBags();
        Engine.RunFrames(1);
        var sword = bags.Items.WeaponList[0];
        bags.Handler.addItem(sword, ConstData.ITEM_KIND.WEAPON, 100);
        Assert.Equal(99, bags.Weapon.getBag().Count);
        Assert.Equal(99, bags.Handler.getBagItemNum(sword, ConstData.ITEM_KIND.WEAPON));
        Assert.Equal(100, EquipmentSaveData.Instance.getEquipmentCount());
        Assert.True(bags.Handler.isOverBag(sword, ConstData.ITEM_KIND.WEAPON, 1));
        Assert.False(bags.Handler.isOverBag(bags.Items.ArmorList[0], ConstData.ITEM_KIND.ARMOR, 98));
        Assert.True(bags.Handler.isOverBag(bags.Items.ArmorList[0], ConstData.ITEM_KIND.ARMOR, 99));

        var herb = bags.Items.ToolList[0];
        bags.Handler.addItem(herb, ConstData.ITEM_KIND.TOOL, 90);
        // 90 + 10 = 100 is over 99, yet the adds below still leave the stack at exactly 99.
        Assert.True(bags.Handler.isOverBag(herb, ConstData.ITEM_KIND.TOOL, 10));
        bags.Handler.addItem(herb, ConstData.ITEM_KIND.TOOL, 10);
        bags.Handler.addItem(herb, ConstData.ITEM_KIND.TOOL, 9);
        Assert.Equal(99, bags.Handler.getBagItemNum(herb, ConstData.ITEM_KIND.TOOL));
        Assert.True(bags.Handler.isEnoughMultipleItem(herb, ConstData.ITEM_KIND.TOOL, 99));
        // Tools never reach the material bag even though both are saved in one list.
        Assert.Empty(bags.Material.getBag());
        Assert.Equal(ToolItemSaveData.ToolData.TOOL_KIND.KIND_TOOL, ToolItemSaveData.Instance.getToolData(0).Kind);
        Assert.Equal(99, ToolItemSaveData.Instance.getToolData(0).Num);
        // Tools have no durability, so the query answers -1.
        Assert.Equal(-1, bags.Handler.getMinDurableEquipmentItem(herb, ConstData.ITEM_KIND.TOOL));
        // Asking for zero of an item is expected to answer false, even with 99 held.
        Assert.False(bags.Handler.isEnoughMultipleItem(sword, ConstData.ITEM_KIND.WEAPON, 0));
    }

    [Fact]
    public void RemovingAnItemRemovesItsOwnSaveEntry()
    {
        var bags = PlayerScene.BuildBags();
        Engine.RunFrames(1);
        var items = bags.Items;
        bags.Handler.addItem(items.WeaponList[1], ConstData.ITEM_KIND.WEAPON, 1);
        bags.Handler.addItem(items.WeaponList[0], ConstData.ITEM_KIND.WEAPON, 1);
        // The third weapon (the second sword) has its durability set to 4; the first keeps 20.
        bags.Handler.updateDurableItem(2, ConstData.ITEM_KIND.WEAPON, 20, 4);
        bags.Handler.addItem(items.MaterialList[0], ConstData.ITEM_KIND.MATERIAL, 5);
        bags.Handler.addItem(items.MaterialList[1], ConstData.ITEM_KIND.MATERIAL, 5);

        // Removing the axe removes only its own entry: the two swords and the armour make 3.
        bags.Handler.removeItem(items.WeaponList[1], ConstData.ITEM_KIND.WEAPON, 1, 30);
        Assert.Equal(3, EquipmentSaveData.Instance.getEquipmentCount());
        // Removing all 5 of a material drops its stack, while 5 − 2 leaves 3 of the other.
        bags.Handler.removeItem(items.MaterialList[0], ConstData.ITEM_KIND.MATERIAL, 5);
        bags.Handler.removeItem(items.MaterialList[1], ConstData.ITEM_KIND.MATERIAL, 2);
        Assert.Equal(new[] { 20, 4 }, bags.Weapon.getBag().Select(d => d.Durable));
        Assert.Equal(4, bags.Handler.getMinDurableEquipmentItem(items.WeaponList[0], ConstData.ITEM_KIND.WEAPON));

        Restart();
        bags = PlayerScene.BuildBags();
        Engine.RunFrames(1);
        Assert.Equal(new[] { "木の剣", "木の剣" }, bags.Weapon.getBag().Select(d => d.ItemObject.name));
        Assert.Equal(new[] { 20, 4 }, bags.Weapon.getBag().Select(d => d.Durable));
        Assert.Equal(new[] { "石材" }, bags.Material.getBag().Select(d => d.ItemObject.name));
        Assert.Equal(3, bags.Material.getBag()[0].Num);
        // Only the one remaining material stack is left in the tool save.
        Assert.Equal(1, ToolItemSaveData.Instance.getToolCount());
        Assert.Empty(Errors());
    }
}
