/*
 * Checks selling at the pawnshop and repairs at the smith, each a ShopScene whose product window
 * creator lists pieces from the bag rather than from the item lists. Pawn wires a single-sell
 * dialog for equipment pieces and a two-digit multi-sell dialog for tool stacks, and
 * PawnSellButton opens one of them for the selected row. Smith wires a repair dialog that the OK
 * button opens. Weapons and Equipped read the bag's equipment and the saved equipped slot, and
 * SellPiece runs a frame so the list is rebuilt before a row is chosen and sold.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ShopScene;

/// <summary>J20 selling at the pawnshop and J21 repairs at the smith.</summary>
public class ShopPawnSmithTests : GameTest
{
    ShopScene s;
    Dialog<ShopConfirmSingleSellButton> single;
    Dialog<ShopConfirmMultiSellButton> multi;
    Dialog<ShopConfirmSmithButton> smith;
    PawnSellButton sell;
    ShopOKButton ok;

    /// <summary>
    /// Rows report their selection through the pawn toggle; the smith shop uses the same rows.
    /// </summary>
    static GameObject PawnRow() => Row(g => g.AddComponent<PawnSaleProductToggleButton>().changePawnProduct);
    List<EquipmentBagList.DurableItem> Weapons => ((EquipmentBagList)s.Bags[0]).getBag();
    /// <summary>
    /// Saved bag index of the equipped weapon piece; 999 means nothing is equipped.
    /// </summary>
    int Equipped => PlayerPrefs.GetInt("EquipWeaponInventoryNum");

    void Pawn(params GameObject[] weapons)
    {
        s = new ShopScene(1000, weapons.ToList(), tools: new List<GameObject> { Item<HealToolStats>("Herb", 15), Item<HealToolStats>("Potion", 40) });
        // Four owner texts: two for this product and two for its status, wired below.
        var owner = s.Owner<MultiProductOwnerSerif>(4);
        var creator = s.Shop<PawnProductWindowCreator>(ConstData.ITEM_KIND.WEAPON, 1, PawnRow(), owner, s.Bags);
        Text[] Texts(string n) => new[] { Child<Text>(owner.gameObject, n + 0), Child<Text>(owner.gameObject, n + 1) };
        owner.Wire("_productInfo", s.Info).Wire("_thisProductText", Texts("This")).Wire("_equipmentStatusList", Texts("Status"));
        // Tabs switch the listed kind; tab 2 lists tools.
        s.AddTabs(creator);
        single = s.Confirm<ShopConfirmSingleSellButton>(ConstData.SHOP_KIND.PAWN, 0);
        single.Button.Wire("_tabList", s.Tabs).Wire("_pawnTemp", s.Durable).Wire("_windowInfo", s.Info);
        multi = s.Confirm<ShopConfirmMultiSellButton>(ConstData.SHOP_KIND.PAWN, 2);
        multi.Button.Wire("_counterOver", multi.Counter).Wire("_tabList", s.Tabs);
        // The sell button opens whichever of the two dialogs fits the selected product.
        sell = new GameObject("Sell").AddComponent<PawnSellButton>().Wire("_tempData", s.Temp).Wire("_visibleList", new[] { single.Root, multi.Root });
    }

    void Smith(int coins)
    {
        s = new ShopScene(coins, new List<GameObject> { Weapon("Sword", 100), Weapon("Axe", 300, 1, 30), Weapon("Knife", 2, 1, 100) });
        var creator = s.Shop<SmithProductWindowCreator>(ConstData.ITEM_KIND.WEAPON, 1, PawnRow(), s.Owner<WeaponOwnerSerif>(3), s.Bags);
        s.AddTabs(creator);
        smith = s.Confirm<ShopConfirmSmithButton>(ConstData.SHOP_KIND.SMITH, 0);
        smith.Button.Wire("_tabList", s.Tabs).Wire("_durableTemp", s.Durable);
        ok = s.OkButton(smith.Root);
    }

    /// <summary>
    /// Sets the durability of the bag piece at that slot.
    /// </summary>
    void Wear(int slot, int durable) => s.Bag.updateDurableItem(slot, ConstData.ITEM_KIND.WEAPON, 0, durable);

    void SellPiece(int row)
    {
        // One frame lets the list catch up with the previous sale before a row is chosen.
        Engine.RunFrames(1);
        s.Rows[row].isOn = true;
        sell.clickPawnSellButton();
        Assert.True(single.Root.activeSelf);
        single.Button.clickSellButton();
        Assert.False(single.Root.activeSelf);
    }

    [Fact]
    public void ThePawnshopBuysOnePieceOrACountedPartOfAStackAtHalfPrice()
    {
        Pawn(Weapon("Sword", 100), Weapon("Axe", 300));
        foreach (var w in new[] { 0, 1, 0 }) s.Bag.addItem(s.Items.WeaponList[w], ConstData.ITEM_KIND.WEAPON, 1);
        Wear(2, 5);
        s.Bag.addItem(s.Items.ToolList[1], ConstData.ITEM_KIND.TOOL, 5);
        s.Bag.addItem(s.Items.ToolList[0], ConstData.ITEM_KIND.TOOL, 3);
        PlayerPrefs.SetInt("EquipWeaponInventoryNum", 1);
        s.Window.SetActive(true);
        // Each piece sells at half its price, 100 → 50 and 300 → 150, one row per piece, including
        // the worn Sword.
        Assert.Equal(new[] { "Sword 50G", "Axe 150G", "Sword 50G" }, s.Listed);

        SellPiece(0);
        // Row 0 is the first Sword: 1000 + 50 = 1050.
        Assert.Equal("1050", s.Coins.text);
        Assert.Equal(new[] { "Axe 20", "Sword 5" }, Weapons.Select(i => i.ItemObject.name + " " + i.Durable));
        // The equipped Axe moved from slot 1 to slot 0, and the saved slot followed it.
        Assert.Equal(0, Equipped);
        Engine.RunFrames(1);
        Assert.Equal(new[] { "Axe 150G", "Sword 50G" }, s.Listed);

        s.Tabs[2].GetComponent<Toggle>().isOn = true;
        Engine.RunFrames(1);
        // Tool stacks show half price per piece, rounded down (Herb 15 → 7, Potion 40 → 20), with
        // the count held.
        Assert.Equal(new[] { "Herb 7G/3コ", "Potion 20G/5コ" }, s.Listed);
        s.Rows[1].isOn = true;
        sell.clickPawnSellButton();
        Assert.True(multi.Root.activeSelf);
        var up = s.CounterButton(multi, 0);
        up.clickCounterUpButton(); up.clickCounterUpButton();
        // Two presses from 1 give 3 Potions: 3 × 20 = 60.
        Assert.Equal("60", multi.Payment.text);
        multi.Button.clickSellButton();
        // 1050 + 60 = 1110 coins, with 5 − 3 = 2 Potions left.
        Assert.Equal("1110", s.Coins.text);
        Engine.RunFrames(1);
        Assert.Equal(new[] { "Herb 7G/3コ", "Potion 20G/2コ" }, s.Listed);

        // More than the stack holds is red and refused.
        s.Rows[1].isOn = true;
        sell.clickPawnSellButton();
        // The counter asks for 3 again, more than the 2 held.
        up.clickCounterUpButton(); up.clickCounterUpButton();
        Assert.Equal(Color.red, multi.Digits[0].color);
        multi.Button.clickSellButton();
        Assert.True(multi.Root.activeSelf);
        Assert.Equal(2, s.Bag.getBagItemNum(s.Items.ToolList[1], ConstData.ITEM_KIND.TOOL));
        Assert.Empty(Errors());

        Restart();
        Assert.Equal(1110, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        // Two weapon pieces stay saved, and the tool save holds the two Potions.
        Assert.Equal(2, EquipmentSaveData.Instance.getEquipmentCount());
        Assert.Equal(2, ToolItemSaveData.Instance.searchMultipleDatas(1, ConstData.ITEM_KIND.TOOL).Num);
    }

    [Fact]
    public void TheSavedEquippedSlotFollowsItsPieceAndStaysEmptyWhenNothingIsEquipped()
    {
        Pawn(Weapon("A", 10), Weapon("B", 10), Weapon("C", 10), Weapon("D", 10));
        foreach (var w in s.Items.WeaponList.Append(s.Items.WeaponList[0])) s.Bag.addItem(w, ConstData.ITEM_KIND.WEAPON, 1);
        // Slot 2 holds C.
        PlayerPrefs.SetInt("EquipWeaponInventoryNum", 2);
        s.Window.SetActive(true);
        SellPiece(4);   // the second A: the row chosen goes, not the first A
        Assert.Equal(new[] { "A", "B", "C", "D" }, Weapons.Select(i => i.ItemObject.name));
        // Removing a piece after the equipped slot leaves that slot as it was.
        Assert.Equal(2, Equipped);
        SellPiece(3);
        Assert.Equal(2, Equipped);
        SellPiece(0);
        // Removing the A before it moves C's slot down from 2 to 1.
        Assert.Equal(1, Equipped);
        Assert.Equal("C", Weapons[Equipped].ItemObject.name);
        SellPiece(1);
        // Selling the equipped C sets the slot to 999.
        Assert.Equal(999, Equipped);
        SellPiece(0);
        // With nothing equipped, later sales leave it at 999.
        Assert.Equal(999, Equipped);
        Assert.Empty(Weapons);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheSmithListsWornPiecesPricedByTheLostDurabilityAndRestoresThem()
    {
        Smith(1000);
        foreach (var w in new[] { 0, 1, 2, 0 }) s.Bag.addItem(s.Items.WeaponList[w], ConstData.ITEM_KIND.WEAPON, 1);
        Wear(1, 12);
        Wear(2, 99);
        Wear(3, 19);
        s.Window.SetActive(true);
        // Unworn pieces are left out. The Axe lost 18 of 30 and costs 90, the Knife lost 1 of 100
        // and costs 1, the Sword lost 1 of 20 and costs 2. The list is not in bag order.
        Assert.Equal(new[] { "Axe 90G", "Knife 1G", "Sword 2G" }, s.Listed);

        s.Rows[0].isOn = true;
        // The chosen row puts the repair price into the temporary product.
        Assert.Equal(90, s.Temp.ProductValue);
        ok.clickOKButton();
        Assert.Equal("90", smith.Payment.text);
        smith.Button.clickSmithButton();
        Assert.False(smith.Root.activeSelf);
        Assert.Equal("910", s.Coins.text);
        // Durability is back to the Axe's full 30, and 1000 − 90 = 910 coins remain.
        Assert.Equal(30, Weapons[1].Durable);
        Engine.RunFrames(1);
        // The repaired Axe drops off the list.
        Assert.Equal(new[] { "Knife 1G", "Sword 2G" }, s.Listed);
        Assert.Empty(Errors());

        Restart();
        // The restored durability is saved.
        Assert.Equal(30, EquipmentSaveData.Instance.getEquipmentData(1).Durable);
    }

    [Fact]
    public void ARepairIsRefusedWithoutTheCoinsButNotForAFullBag()
    {
        Smith(50);
        s.Bag.addItem(s.Items.WeaponList[1], ConstData.ITEM_KIND.WEAPON, 1);
        // With 1 + 98 = 99 pieces, the bag is full.
        s.Bag.addItem(s.Items.WeaponList[0], ConstData.ITEM_KIND.WEAPON, 98);
        Wear(0, 12);
        s.Window.SetActive(true);
        s.Rows[0].isOn = true;
        ok.clickOKButton();
        // The Axe repair costs 90 against 50 coins, so the payment is red and the repair is
        // refused.
        Assert.Equal(Color.red, smith.Payment.color);
        smith.Button.clickSmithButton();
        Assert.True(smith.Root.activeSelf);
        Assert.Equal(12, Weapons[0].Durable);

        // 50 + 50 = 100 coins now cover the 90 and leave 10, and the full bag does not block the
        // repair.
        PlayerStats.InstancePlayerStats.addCoin(50);
        smith.Button.clickSmithButton();
        Assert.Equal(30, Weapons[0].Durable);
        Assert.Equal("10", s.Coins.text);
        Assert.Empty(Errors());
    }
}
