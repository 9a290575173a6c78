/*
 * Checks buying in shop windows built by ShopScene. A product window creator lists the items the
 * shop level allows, a selected row fills the owner info and the temporary product, the OK button
 * opens a confirm dialog, and counter digits set how many pieces to buy. The dialog turns its
 * payment or digits red when the coins or the bag cannot take the order, and the buy button then
 * changes nothing. A buy that goes through pays, fills the bag and saves both.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ShopScene;

/// <summary>J18 buying and J22 the free list.</summary>
public class ShopBuyTests : GameTest
{
    ShopScene s;
    Dialog<ShopConfirmMultiBuyButton> d;
    ShopOKButton ok;

    void WeaponShop(int coins, int level)
    {
        s = new ShopScene(coins, new List<GameObject> { Weapon("Sword", 100), Weapon("Axe", 300, 2, 30), Weapon("Spear", 500, 3), Weapon("Club", 50, 1, 20, false) });
        s.Shop<WeaponProductWindowCreator>(ConstData.ITEM_KIND.WEAPON, level, Row(), s.Owner<WeaponOwnerSerif>(3), s.Items);
        // The confirm dialog has two counter digits, ones and tens.
        d = s.Confirm<ShopConfirmMultiBuyButton>(ConstData.SHOP_KIND.DEFAULT, 2);
        // The buy button reads this counter when it checks the order.
        d.Button.Wire("_counterOver", d.Counter);
        // OK opens the dialog only when a row is chosen.
        ok = s.OkButton(d.Root);
    }

    [Fact]
    public void TheWeaponShopListsTheLevelsWeaponsAndSellsTheCountedPieces()
    {
        WeaponShop(1000, 2);
        var up = s.CounterButton(d, 0);
        s.Window.SetActive(true);
        // At level 2 the Spear, given level 3, is left out, and so is the Club, whose last
        // argument is false.
        Assert.Equal(new[] { "Sword 100", "Axe 300" }, s.Listed);

        // With no row chosen, OK opens no dialog.
        ok.clickOKButton();
        Assert.False(d.Root.activeSelf);
        s.Rows[1].isOn = true;
        var owner = s.Info.OwnerSerif.GetComponentsInChildren<Text>().Select(t => t.text);
        // Owner info for the Axe, whose durability argument is 30.
        Assert.Equal(new[] { "30", "30/30", "炎" }, owner);
        Assert.True(s.Rows[1].transform.Find("Arrow").gameObject.activeSelf);

        ok.clickOKButton();
        Assert.True(d.Root.activeSelf);
        // One Axe costs 300, within the 1000 coins, so the payment is white.
        Assert.Equal("300", d.Payment.text);
        Assert.Equal(Color.white, d.Payment.color);
        up.clickCounterUpButton(); up.clickCounterUpButton(); up.clickCounterUpButton();
        // Four Axes cost 4 × 300 = 1200, more than 1000, so the payment and gold turn red and the
        // buy is refused.
        Assert.Equal("1200", d.Payment.text);
        Assert.Equal(Color.red, d.Payment.color);
        Assert.Equal(Color.red, d.Gold.color);
        d.Button.clickBuyButton();
        Assert.Empty(((EquipmentBagList)s.Bags[0]).getBag());
        Assert.Equal("1000", s.Coins.text);

        up.clickCounterDownButton();
        // Three Axes cost 900, which the coins cover.
        Assert.Equal("900", d.Payment.text);
        Assert.Equal(Color.white, d.Payment.color);
        d.Button.clickBuyButton();
        Assert.False(d.Root.activeSelf);
        Assert.Equal("100", s.Coins.text);
        // 1000 − 900 = 100 coins are left, with three Axes in the bag.
        Assert.Equal(3, s.Bag.getBagItemNum(s.Items.WeaponList[1], ConstData.ITEM_KIND.WEAPON));
        Assert.Empty(Errors());

        Restart();
        // After a restart the coins and the three pieces are still saved, and the third piece
        // keeps the Axe's 30 durability.
        Assert.Equal(100, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.Equal(3, EquipmentSaveData.Instance.getEquipmentCount());
        Assert.Equal(30, EquipmentSaveData.Instance.getEquipmentData(2).Durable);
    }

    [Fact]
    public void ArmourIsListedByRankAndToolsByKindFromRankZero()
    {
        s = new ShopScene(0, armors: new List<GameObject> { Armor("Mail", 300, 2), Armor("Cap", 40, 1), Armor("Plate", 900, 3) },
            tools: new List<GameObject> { Tool("Bomb", 80, 1, ToolStats.ToolStatsKind.TOOL_FIRE_MAGIC), Tool("Herb", 20, 0, ToolStats.ToolStatsKind.TOOL_HEEL),
                Tool("Stone", 5, 1, ToolStats.ToolStatsKind.TOOL_DEFAULT), Tool("Elixir", 900, 3, ToolStats.ToolStatsKind.TOOL_HEEL) });
        s.Shop<ArmorProductWindowCreator>(ConstData.ITEM_KIND.ARMOR, 2, Row(), s.Owner<ArmorOwnerSerif>(3), s.Items);
        s.Window.SetActive(true);
        // Plate, at rank 3, is above shop level 2; Cap at rank 1 is listed before Mail at rank 2.
        Assert.Equal(new[] { "Cap 40", "Mail 300" }, s.Listed);
        s.Rows[1].isOn = true;
        Assert.Equal(new[] { "30", "20/20", "無" }, s.Info.OwnerSerif.GetComponentsInChildren<Text>().Select(t => t.text));

        s.Shop<ToolProductWindowCreator>(ConstData.ITEM_KIND.TOOL, 1, Row(), s.Owner<ToolOwnerSerif>(1), s.Items);
        s.Window.SetActive(true);
        // Tools are listed as Stone, Herb, Bomb rather than in the order given; Herb at rank 0 is
        // listed and Elixir at rank 3 is not.
        Assert.Equal(new[] { "Stone 5", "Herb 20", "Bomb 80" }, s.Listed);
        s.Rows[2].isOn = true;
        Assert.Equal("Bomb info", s.Info.OwnerSerif.GetComponentInChildren<Text>().text);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheCounterIsRedAndTheBuyRefusedAtZeroOrWhenTheBagWouldOverflow()
    {
        WeaponShop(100000, 1);
        var up = s.CounterButton(d, 0);
        var tens = s.CounterButton(d, 1);
        // With 97 Swords already in the bag there is room for two more, but not three.
        s.Bag.addItem(s.Items.WeaponList[0], ConstData.ITEM_KIND.WEAPON, 97);
        s.Window.SetActive(true);
        s.Rows[0].isOn = true;
        ok.clickOKButton();
        Assert.Equal(Color.white, d.Digits[0].color);

        up.clickCounterDownButton();
        Assert.Equal("0", d.Digits[0].text);
        // A count of 0 turns the ones digit red and the buy is refused.
        Assert.Equal(Color.red, d.Digits[0].color);
        d.Button.clickBuyButton();
        Assert.True(d.Root.activeSelf);
        tens.clickCounterDownButton();
        Assert.Equal("9", d.Digits[1].text);
        // Tens wraps from 0 down to 9: 90 × 100 = 9000.
        Assert.Equal("9000", d.Payment.text);
        tens.clickCounterUpButton();
        Assert.Equal("0", d.Digits[1].text);

        up.clickCounterUpButton(); up.clickCounterUpButton(); up.clickCounterUpButton();
        // 97 + 3 = 100 pieces would not fit, and the tens digit shows red.
        Assert.Equal(Color.red, d.Digits[1].color);
        d.Button.clickBuyButton();
        Assert.Equal(97, s.Bag.getBagItemNum(s.Items.WeaponList[0], ConstData.ITEM_KIND.WEAPON));
        Assert.Equal("100000", s.Coins.text);

        up.clickCounterDownButton();
        Assert.Equal(Color.white, d.Digits[0].color);
        // 97 + 2 = 99 fits, and 2 × 100 = 200 leaves 99800 coins.
        d.Button.clickBuyButton();
        Assert.False(d.Root.activeSelf);
        Assert.Equal(99, s.Bag.getBagItemNum(s.Items.WeaponList[0], ConstData.ITEM_KIND.WEAPON));
        Assert.Equal("99800", s.Coins.text);
        // After a buy the counter goes back to 1.
        Assert.Equal(new[] { "1", "0" }, d.Digits.Select(t => t.text));
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheFreeListShowsEveryItemOfTheKindAtZero()
    {
        s = new ShopScene(0, tools: new List<GameObject> { Tool("Herb", 20, 0, ToolStats.ToolStatsKind.TOOL_HEEL), Tool("Elixir", 900, 5, ToolStats.ToolStatsKind.TOOL_HEEL) },
            materials: new List<GameObject> { Item<MaterialStatus>("Iron", 10) });
        // Marks the Elixir as not for sale.
        s.Items.ToolList[1].GetComponent<HealToolStats>().Wire("_shopBuy", false);
        // At level 0, the Elixir's level 5 and its not-for-sale mark still leave it on the free
        // list.
        s.Shop<FreeProductWindowCreator>(ConstData.ITEM_KIND.TOOL, 0, Row(g => g.AddComponent<FreeSaleProductToggleButton>().changeFreeProduct), s.Owner<ToolOwnerSerif>(1), s.Items);
        s.Window.SetActive(true);
        Assert.Equal(new[] { "Herb 0", "Elixir 0" }, s.Listed);
        s.Rows[1].isOn = true;
        Assert.Equal("Elixir", s.Temp.ProductName);
        // Every free list price is 0.
        Assert.Equal(0, s.Temp.ProductValue);

        s.Window.SetActive(false);
        // Changing the item kind while the window is closed lists materials the next time it
        // opens.
        s.Info.ItemKind = ConstData.ITEM_KIND.MATERIAL;
        Engine.RunFrames(1);
        s.Window.SetActive(true);
        Assert.Equal(new[] { "Iron 0" }, s.Listed);
        Assert.Empty(Errors());
    }
}
