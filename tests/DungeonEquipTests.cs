/*
 * Tests equipping from the dungeon's equip window, which lists the weapon or armor bag and marks
 * the worn piece with an "E:" prefix. A row's EquipChange wears its piece, or on the worn piece
 * returns the hero to bare hands and stores 999 as the worn index. A second test checks that a
 * bare-handed hero does not put on a weapon picked up on the way.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DungeonEquipTests : GameTest
{
    static string[] Names(DungeonScene d) => d.Inventory._equipContent.GetComponentsInChildren<EquipItemButton>()
        .Select(r => r.transform.Find("EquipName").GetComponent<Text>().text).ToArray();

    [Fact]
    public void TheEquipWindowListsTheBagsAndARowEquipsItsPieceOrBareHandsWhenWorn()
    {
        var d = DungeonScene.Build();
        d.Give(d.Sword);
        d.Give(d.Goal);
        d.Give(d.Shield);
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        d.Ctrl.SetEquipUI();
        Assert.True(d.Find("EquipWindow").activeSelf);
        d.Inventory.SetWeaponBagNode();
        Engine.RunFrames(1);
        Assert.Equal(new[] { "E:Sword", "GoalSword" }, Names(d));

        var rows = d.Inventory._equipContent.GetComponentsInChildren<EquipItemButton>();
        // Wearing row 1 stores its bag index 1 and moves the E: mark.
        rows[1].EquipChange();
        Assert.Equal(new[] { "Sword", "E:GoalSword" }, Names(d));
        Assert.Equal(1, PlayerPrefs.GetInt("EquipWeaponInventoryNum"));
        Assert.Equal("GoalSword", d.Hero._equipWeapon.name);
        // The same row again, now worn, takes it off: the index becomes 999 and the hero falls
        // back to Weapon00.
        rows[1].EquipChange();
        Assert.Equal(999, PlayerPrefs.GetInt("EquipWeaponInventoryNum"));
        Assert.Equal("Weapon00", d.Hero._equipWeapon.name);

        // The element is set before the armor list is built, so the row shows it.
        d.Shield.GetComponent<ArmorStats>()._elementType = ArmorStats.ElementType.WATER;
        d.Inventory.SetArmorBagNode();
        Engine.RunFrames(1);
        var shield = d.Inventory._equipContent.GetComponentsInChildren<EquipItemButton>().Single();
        Assert.Equal("E:Shield", shield.transform.Find("EquipName").GetComponent<Text>().text);
        Assert.Equal("水", shield.transform.Find("Element").GetComponent<Text>().text);
        shield.EquipChange();
        Assert.Equal(999, PlayerPrefs.GetInt("EquipArmorInventoryNum"));
        Assert.Equal(0, d.Hero._defence);
        Assert.Empty(Errors());
    }

    [Fact]
    public void AHeroStartingBareHandedDoesNotWearAWeaponFoundOnTheWay()
    {
        // No weapon is given, so the hero starts with bare hands, and only the sword can come from
        // treasure.
        var d = DungeonScene.Build(rank: 3, waves: 9);
        d.Treasures.Wire("_encounterListArea1", new[] { d.Sword });
        // With only the second encounter weight set, the first wave gives the treasure; the next
        // wave, with only the first weight, is a battle.
        d.Encounters(0, 1, 0, 0, 0);
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        Assert.Equal("Sword", d.Inventory._weaponList.Single().ItemObject.name);
        d.Encounters(1, 0, 0, 0, 0);
        d.Ctrl.GoToNextWave_Button();
        Assert.True(Engine.RunUntil(() => d.Find("BattleUI").activeSelf));
        var es = Object.FindObjectOfType<EventSystem>();
        d.Ctrl.Attack_Hero();
        // The attack turn is over once the EventSystem is enabled again.
        Assert.True(Engine.RunUntil(() => es.enabled));
        // The hero is still bare-handed, and the sword's durability stays at 10 because it was
        // never used.
        Assert.Equal("Weapon00", d.Hero._equipWeapon.name);
        Assert.Equal(10, d.Inventory._weaponList[0].Durable);
    }
}
