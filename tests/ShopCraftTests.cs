/*
 * Checks crafting. CraftShop lists recipes from a CompositionList, a chosen row shows the cost and
 * materials in a summary, and the buy button opens the craft dialog. Confirming pays the cost,
 * adds the product and removes the materials from the bag. The shared Iron material is used by the
 * recipes here, and Held looks up items in the bag, treating Iron as a material and any other item
 * as the kind of the product currently selected.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static ShopScene;

/// <summary>J19 crafting.</summary>
public class ShopCraftTests : GameTest
{
    ShopScene s;
    Craft c;
    readonly GameObject iron = Item<MaterialStatus>("Iron", 10);

    void CraftShop(int coins, ConstData.ITEM_KIND kind, List<GameObject> items, params CompositionList.CompositionData[] recipes)
    {
        // Items go to the tool list for tool recipes and to the weapon list otherwise; Iron is
        // always a material.
        s = new ShopScene(coins, kind == ConstData.ITEM_KIND.TOOL ? null : items, tools: kind == ConstData.ITEM_KIND.TOOL ? items : null,
            materials: new List<GameObject> { iron });
        c = s.CraftParts();
        // The recipes are wired to the list field that matches the kind.
        var list = ScriptableObject.CreateInstance<CompositionList>().Wire(kind == ConstData.ITEM_KIND.TOOL ? "_toolList" : "_weaponList", recipes);
        s.Shop<CompositionProductWindowCreator>(kind, 2, Row(g => g.AddComponent<CompositionSaleProductToggleButton>().changeCompositionSaleProduct),
            s.Owner<ToolOwnerSerif>(1), list).Wire("_materialCreator", c.SummaryCreator);
    }

    /// <summary>
    /// Depends on s.Temp, so its result only holds for the product kind of the row last chosen.
    /// </summary>
    int Held(GameObject item) => s.Bag.getBagItemNum(item, item == iron ? ConstData.ITEM_KIND.MATERIAL : s.Temp.ProductKind);

    [Fact]
    public void ACraftWithEnoughCoinsAndMaterialsPaysAddsTheProductAndTakesTheMaterials()
    {
        var sword = Weapon("Sword", 100);
        var blade = Recipe(Weapon("Blade", 400), 1, 50);
        var knife = Recipe(Weapon("Knife", 80), 2, 2000);
        var big = Recipe(Weapon("BigBlade", 900), 3, 10);
        CraftShop(1000, ConstData.ITEM_KIND.WEAPON, new List<GameObject> { sword, blade, knife, big },
            Makes(blade, 2, (iron, 2), (sword, 1)), Makes(knife, 1, (iron, 1)), Makes(big, 1, (iron, 1)));
        s.Bag.addItem(iron, ConstData.ITEM_KIND.MATERIAL, 3);
        s.Bag.addItem(sword, ConstData.ITEM_KIND.WEAPON, 1);
        s.Window.SetActive(true);
        // Knife and Blade fit level 2, while BigBlade's level 3 does not. Blade makes two at a
        // time, which is shown in its label.
        Assert.Equal(new[] { "Knife", "Blade2個" }, s.Listed);

        s.Rows[1].isOn = true;
        // The summary shows the cost of 50 and each material with its count.
        Assert.Equal(new[] { "金額 50G", "Iron 2コ", "Sword 1コ" }, TextsOf(c.Summary));
        c.Buy.clickCompositionBuyButton();
        Assert.True(c.Root.activeSelf);
        // Each material line shows the count needed, then the count held.
        Assert.Equal(new[] { "Iron 2 3", "Sword 1 1" }, TextsOf(c.Materials));
        Assert.Equal("50", c.Payment.text);
        c.Button.clickBuyButton();
        Assert.Equal("950", s.Coins.text);
        Assert.Equal(2, Held(blade));
        Assert.Equal(1, Held(iron));
        // 1000 − 50 = 950 coins; Blade makes two; Iron goes from 3 to 3 − 2 = 1; the single Sword
        // is used up.
        Assert.Equal(0, Held(sword));
        // The saved count of crafts rises by one.
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_ACHIEVE_COMPOSITION_NUM));

        // Without the materials, or without the coins, nothing changes.
        c.Root.SetActive(false);
        Engine.RunFrames(1);
        c.Buy.clickCompositionBuyButton();
        // Only one Iron is left against the two needed, so the first material line is red.
        Assert.Equal(Color.red, c.Materials.transform.GetChild(0).Find("NameText").GetComponent<UnityEngine.UI.Text>().color);
        c.Button.clickBuyButton();
        c.Root.SetActive(false);
        s.Rows[0].isOn = true;
        c.Buy.clickCompositionBuyButton();
        // Knife costs 2000 against 950 coins, so the payment is red.
        Assert.Equal(Color.red, c.Payment.color);
        c.Button.clickBuyButton();
        Assert.Equal("950", s.Coins.text);
        Assert.Equal(new[] { 2, 1, 0, 0 }, new[] { Held(blade), Held(iron), Held(sword), Held(knife) });
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_ACHIEVE_COMPOSITION_NUM));
        Assert.Empty(Errors());
    }

    [Fact]
    public void ACraftTakesEveryPieceOfAnEquipmentMaterialTheRecipeNeedsTheMostWornFirst()
    {
        var sword = Weapon("Sword", 100);
        var blade = Recipe(Weapon("Blade", 400), 1, 50);
        CraftShop(1000, ConstData.ITEM_KIND.WEAPON, new List<GameObject> { sword, blade }, Makes(blade, 1, (sword, 2)));
        s.Bag.addItem(sword, ConstData.ITEM_KIND.WEAPON, 3);
        // This leaves three Swords at durability 5, 20 and 12, and the middle one is saved as
        // equipped.
        s.Bag.updateDurableItem(0, ConstData.ITEM_KIND.WEAPON, 0, 5);
        s.Bag.updateDurableItem(2, ConstData.ITEM_KIND.WEAPON, 0, 12);
        PlayerPrefs.SetInt("EquipWeaponInventoryNum", 1);
        s.Window.SetActive(true);
        s.Rows[0].isOn = true;
        c.Buy.clickCompositionBuyButton();
        c.Button.clickBuyButton();

        var bag = ((EquipmentBagList)s.Bags[0]).getBag();
        // The recipe takes two Swords, and the pieces at 5 and 12 go, leaving the unworn one at
        // 20.
        Assert.Equal(new[] { "Sword 20", "Blade 20" }, bag.ConvertAll(i => i.ItemObject.name + " " + i.Durable));
        // The equipped slot follows the remaining Sword from slot 1 to slot 0.
        Assert.Equal(0, PlayerPrefs.GetInt("EquipWeaponInventoryNum"));
        Assert.Equal(2, EquipmentSaveData.Instance.getEquipmentCount());
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheBuyButtonOpensTheBagFullWindowOnlyForASelectedProductThatWouldNotFit()
    {
        var potion = Recipe(Tool("Potion", 30, 1, ToolStats.ToolStatsKind.TOOL_HEEL), 1, 10);
        var bomb = Recipe(Tool("Bomb", 80, 1, ToolStats.ToolStatsKind.TOOL_FIRE_MAGIC), 1, 10);
        var herb = Recipe(Tool("Herb", 5, 1, ToolStats.ToolStatsKind.TOOL_DEFAULT), 1, 10);
        CraftShop(1000, ConstData.ITEM_KIND.TOOL, new List<GameObject> { potion, bomb, herb },
            Makes(bomb, 1, (iron, 1)), Makes(potion, 5, (iron, 1)), Makes(herb, 1, (iron, 1)).Wire("_compositionObject", null), Makes(herb, 1, (iron, 1)));
        // 95 Potions leave too little room for the five that the Potion recipe makes.
        s.Bag.addItem(potion, ConstData.ITEM_KIND.TOOL, 95);
        s.Window.SetActive(true);   // the recipe left unassigned is skipped
        Assert.Equal(new[] { "Herb", "Potion5個", "Bomb" }, s.Listed);

        c.Buy.clickCompositionBuyButton();
        // With no row selected, neither window opens.
        Assert.False(c.Full.activeSelf);
        Assert.False(c.Root.activeSelf);
        s.Rows[1].isOn = true;
        c.Buy.clickCompositionBuyButton();
        // 95 + 5 = 100 Potions would not fit, so the bag-full window opens instead of the dialog.
        Assert.True(c.Full.activeSelf);
        Assert.False(c.Root.activeSelf);
        s.Rows[2].isOn = true;
        c.Buy.clickCompositionBuyButton();
        // A Bomb fits, so its craft dialog opens.
        Assert.True(c.Root.activeSelf);
        Assert.Empty(Errors());
    }
}
