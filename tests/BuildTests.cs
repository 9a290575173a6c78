/*
 * Tests the mansion's build, level-up and move flows end to end. Each test drives the scene's
 * buttons and taps the way a player would, then checks coins in PlayerPrefs, bag counts and the
 * placed objects. After Restart, it also checks the save records. Start seeds each test with
 * floors, coins and level-1 rooms, runs three frames and then adds materials; Pick opens the build
 * list and chooses a row. TapSlot takes a zero-based slot while saved room numbers count from one,
 * so TapSlot(1, 3) ends as room (1, 4); one slot is 92.5 units wide.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using KIND = ConstData.ROOM_KIND;
using ITEM = ConstData.ITEM_KIND;

public class BuildTests : GameTest
{
    /// <summary>
    /// Current Unix time, the base for the rent and room timers that Start writes.
    /// </summary>
    static int Now => TimeTool.getNowUnixTime();

    /// <summary>
    /// Seeds a mansion of the given height. The rent timer and each listed room's timer are set
    /// ahead of Now (600 and 1000), coins go straight into PlayerPrefs, and rooms are saved at
    /// level 1. Three frames then run, and only after them are wood and stone added, each only when
    /// positive.
    /// </summary>
    static MansionScene Start(int floors, int coins, int wood, int stone, params (int floor, int number, KIND kind)[] rooms)
    {
        var s = MansionScene.Build(floors);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME, Now + 600);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, coins);
        foreach (var r in rooms) MansionScene.SaveRoom(r.floor, r.number, r.kind, 1, Now + 1000);
        Engine.RunFrames(3);
        if (wood > 0) s.MaterialBag.addMultipleItem(s.Wood, wood, ITEM.MATERIAL);
        if (stone > 0) s.MaterialBag.addMultipleItem(s.Stone, stone, ITEM.MATERIAL);
        return s;
    }

    static string[] Row(Transform row) => new[] { "NameText", "UseText", "HaveText" }.Select(n => row.Find(n).GetComponent<Text>().text).ToArray();
    /// <summary>
    /// Returns the stack size of the item, or 0 when searchBagListIndex reports it absent with a
    /// negative index. A used-up material therefore reads 0 whether its entry is kept or removed.
    /// </summary>
    static int Held(MultipleItemBagList bag, GameObject item) { int i = bag.searchBagListIndex(item); return i < 0 ? 0 : bag.getBag()[i].Num; }

    /// <summary>Opens the build list and picks a row, as the player's taps do; the materials panel fills at the next frame.</summary>
    static void Pick(MansionScene s, int row)
    {
        s.BuildCreator.gameObject.SetActive(true);
        s.BuildRows.transform.GetChild(row).GetComponent<BuildDataKeeper>().clickBuildMaterialConfirm();
        Engine.RunFrames(1);
    }

    [Fact]
    public void J14_ARoomIsChosenPaidForPlacedOnAFreeSlotAndBuilt()
    {
        // One floor with a two-slot weapon shop saved at number 1, 1000 coins, 5 wood and 1 stone.
        // That is enough for the house, which costs 3 wood, 1 stone and 300 coins.
        var s = Start(1, 1000, 5, 1, (1, 1, KIND.WEAPON));
        s.BuildCreator.gameObject.SetActive(true);
        // The list holds exactly two rows, the house and then the floor build, which Pick(s, 1)
        // opens in the floor test.
        Assert.Equal(new[] { "家", "2階" }, s.BuildRows.transform.Cast<Transform>().Select(r => r.Find("BuildText").GetComponent<Text>().text));
        s.BuildList.SetActive(false); s.BuildList.SetActive(true); Engine.RunFrames(1);
        Assert.Equal(2, s.BuildRows.transform.childCount);   // a reopened list shows each row once
        Pick(s, 0);
        Assert.True(s.MaterialWindow.activeSelf && s.RoomButtons.activeSelf);
        Assert.False(s.BuildList.activeSelf || s.FloorButtons.activeSelf);
        var rows = s.MaterialRows.transform.Cast<Transform>().ToArray();
        Assert.Equal(new[] { "Wood", "3", "5" }, Row(rows[0]));
        Assert.Equal(new[] { "Stone", "1", "1" }, Row(rows[1]));
        Assert.Equal("300", s.PaymentText.text);
        // The check passes, so the touch area for placing the room opens.
        s.MaterialCheck.clickMaterialCheckButton();
        Assert.True(s.BuildArea.gameObject.activeSelf);

        s.TapSlot(1, 1); // on the shop's second slot
        var room = s.BuildArea.Read<GameObject>("_roomPrefab");
        // Alpha 0.5 on the alert image marks an overlapping spot, and deciding there charges
        // nothing, as the unchanged 1000 coins show.
        Assert.Equal(0.5f, room.transform.Find("AlertImage").GetComponent<Image>().color.a);
        s.BuildMenu.clickDecideButton();
        Assert.Equal(1000, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));

        s.TapSlot(1, 3);
        // Tapping a free slot moves the same room object instead of making a new one, and alpha 0
        // marks the spot as free.
        Assert.Same(room, s.BuildArea.Read<GameObject>("_roomPrefab"));
        Assert.Equal(0f, room.transform.Find("AlertImage").GetComponent<Image>().color.a);
        Assert.Same(s.Floor(1).transform, room.transform.parent);
        // Slot 3 sits at the floor's start x plus 3 × 92.5 + 2.5, with y at -8.9. BuildTemp keeps
        // the floor zero-based (0) and the slot as tapped (3).
        Assert.Equal(new Vector2(ConstData.POS_X_START_FLOOR + 3 * 92.5f + 2.5f, -8.9f), (Vector2)room.transform.localPosition);
        Assert.Equal((0, 3), (s.BuildTemp.Floor, s.BuildTemp.Number));

        // Deciding on a free slot takes the cost: 1000 − 300 = 700 coins, 5 − 3 = 2 wood and 1 − 1
        // = 0 stone. The menu guard and the stopped BGM then hold while the animation plays.
        s.BuildMenu.clickDecideButton();
        Assert.Equal(700, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.Equal((2, 0), (Held(s.MaterialBag, s.Wood), Held(s.MaterialBag, s.Stone)));
        Assert.True(s.MenuGuard.activeSelf);
        Assert.False(s.Bgm.isPlaying);
        Engine.RunSeconds(6); // 3 s of smoke, 2.5 s of shine
        Assert.True(s.BuildComplete.activeSelf);
        Assert.False(s.MenuGuard.activeSelf || s.BuildArea.gameObject.activeSelf);
        Assert.True(s.Bgm.isPlaying);
        Assert.Contains("tonkachi", s.Se.Played.Select(c => c.name));
        s.BuildCompleteOK.clickBuildCompleteOKButton(); // the house cleared the "build a house" mission
        Assert.True(s.MissionWindow.activeSelf);
        Assert.False(s.BuildComplete.activeSelf);
        Assert.Empty(Errors());

        // After Restart the house is found as room (1, 4), one past the tapped zero-based slot 3,
        // at level 1, and the build record for row 0 is flagged as built.
        Restart();
        var saved = RoomSaveData.Instance.searchRoomData(1, 4);
        Assert.Equal((KIND.NORMAL_HOUSE, 1), (saved.Kind, saved.Level));
        Assert.True(BuildSaveData.Instance.searchBuildData(1, 0).Build);
    }

    [Fact]
    public void J14_CancelRemovesThePlacedRoom()
    {
        // No rooms are saved, so slot 2 on floor 1 is free.
        var s = Start(1, 1000, 5, 1);
        Pick(s, 0);
        s.MaterialCheck.clickMaterialCheckButton();
        s.TapSlot(1, 2);
        var room = s.BuildArea.Read<GameObject>("_roomPrefab");
        s.BuildMenu.clickCancelButton();
        // Unity destroys objects at the end of a frame, so one frame runs before the check.
        Engine.RunFrames(1);
        // Unity's == reports a destroyed object as null while Assert.Null would not, so the
        // comparison is written out.
        Assert.True(room == null);
        Assert.False(s.RoomButtons.activeSelf);
        // Zero-based slot 2 would have been saved as number 3, and nothing was saved there.
        Assert.Null(RoomSaveData.Instance.searchRoomData(1, 3));
    }

    [Fact]
    public void MaterialsCheck_AllowsTheBuildOnlyWithEnoughOfEveryMaterialAndCoins()
    {
        // 2 wood against the 3 the house needs, while coins and stone are sufficient.
        var s = Start(1, 1000, 2, 1);
        Pick(s, 0);
        var wood = s.MaterialRows.transform.GetChild(0);
        Assert.Equal(Color.red, wood.Find("HaveText").GetComponent<Text>().color);
        s.MaterialCheck.clickMaterialCheckButton();
        Assert.False(s.MaterialCheck.Check);
        Assert.False(s.BuildArea.gameObject.activeSelf);

        // Wood now reaches 3, but coins drop to 299, one short of the 300 payment.
        s.MaterialBag.addMultipleItem(s.Wood, 1, ITEM.MATERIAL);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, 299);
        s.MaterialWindow.SetActive(false); // closed and opened again: the rows are made anew
        s.MaterialWindow.SetActive(true);
        Engine.RunFrames(1);
        // Two rows after reopening show that the old rows were not kept alongside the new ones.
        Assert.Equal(2, s.MaterialRows.transform.childCount);
        Assert.Equal(Color.red, s.PaymentText.color);
        s.MaterialCheck.clickMaterialCheckButton();
        Assert.False(s.MaterialCheck.Check);

        // Exactly 300 coins is enough, so the check accepts a payment equal to the purse.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, 300);
        s.MaterialWindow.SetActive(false);
        s.MaterialWindow.SetActive(true);
        Engine.RunFrames(1);
        s.MaterialCheck.clickMaterialCheckButton();
        Assert.True(s.MaterialCheck.Check);
    }

    [Fact]
    public void J15_ANewFloorGoesOnTopWithTheRoofAndABackgroundPanelAsAStartWouldLay()
    {
        // Four floors, 2 stone and no wood. The checks below show that the floor build costs 500
        // coins and the 2 stone.
        var s = Start(4, 1000, 0, 2);
        Assert.Equal(1, s.Content.transform.childCount); // four floors fit without a middle panel
        // Row 1 is the floor build, which shows floor buttons instead of room buttons.
        Pick(s, 1);
        Assert.True(s.FloorButtons.activeSelf);
        Assert.False(s.RoomButtons.activeSelf);
        s.MaterialCheck.clickMaterialCheckButton();
        s.BuildYes.clickBuildConfirmYesButton(); // the floor's yes button

        // The floor count and payment change at once, before the animation runs: 1000 − 500 = 500
        // coins and 2 − 2 = 0 stone. The background gains a middle panel under a new top.
        Assert.Equal(5, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_FLOOR));
        Assert.Equal((500, 0), (PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN), Held(s.MaterialBag, s.Stone)));
        Assert.Equal(new[] { "BackMiddle(Clone)", "BackTop(Clone)" }, s.Content.transform.Cast<Transform>().Select(t => t.name));
        // Nine seconds cover the whole build animation. Afterwards floor 5 sits 105 units above
        // floor 4, the level-2 roof sits 105 above floor 5, and the level-2 entrance is present.
        Engine.RunSeconds(9);
        Assert.Equal(2, s.Floor(5).transform.GetSiblingIndex()); // under the new roof
        var roof = s.Top.transform.Find("roofTopLv2");
        Assert.Equal(105f, s.Floor(5).transform.localPosition.y - s.Floor(4).transform.localPosition.y, 3);
        Assert.Equal(105f, roof.localPosition.y - s.Floor(5).transform.localPosition.y, 3);
        Assert.NotNull(s.Top.transform.Find("entranceLv2"));
        Assert.True(s.BuildComplete.activeSelf);
        Assert.Contains("tonkachi2", s.Se.Played.Select(c => c.name));
        Assert.Empty(Errors());

        // Rebuilding from the saved floor count lays the same two background panels that the live
        // build added.
        Restart();
        s = MansionScene.Build(PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_FLOOR));
        Engine.RunFrames(3);
        Assert.Equal(2, s.Content.transform.childCount);
        Assert.True(BuildSaveData.Instance.searchBuildData(1, 1).Build);
    }

    [Fact]
    public void J16_LevelUpPaysAndPutsTheNextLevelsRoomInTheOldOnesPlace()
    {
        // A level-1 house at number 2, with 3 wood and no stone. The level-up costs 2 wood and 100
        // coins.
        var s = Start(1, 1000, 3, 0, (1, 2, KIND.NORMAL_HOUSE));
        var house = s.RoomAt<MansionHouseRoom>(1, 2);
        Vector3 at = house.transform.localPosition;
        house.enterRoom();
        s.LevelUp.clickLevelUpButton();
        Assert.True(s.LevelUpConfirm.activeSelf);
        // The confirmation rows fill one frame after the window opens: 2 wood needed, 3 held.
        Engine.RunFrames(1);
        Assert.Equal(new[] { "Wood", "2", "3" }, Row(s.LevelUpConfirm.transform.Find("LevelRows").GetChild(0)));
        // Confirming pays at once: 1000 − 100 = 900 coins and 3 − 2 = 1 wood.
        s.LevelUpOK.clickLevelUpButton();

        Assert.Equal(900, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.Equal(1, Held(s.MaterialBag, s.Wood));
        Assert.False(s.LevelUpConfirm.activeSelf);
        // After a frame the old house is destroyed (checked with Unity's ==), and a level-2 prefab
        // stands in the same slot and position.
        Engine.RunFrames(1);
        Assert.True(house == null);
        var next = s.RoomAt<MansionHouseRoom>(1, 2);
        Assert.Equal(("家2(Clone)", 2, 1), (next.name, next.Level, next.Floor));
        Assert.True(Vector3.Distance(at, next.transform.localPosition) < 0.01f);
        Assert.True(s.MenuGuard.activeSelf);
        // 5.5 s is the smoke and shine durations summed (3 + 2.5), after which the guard lifts and
        // the music resumes.
        Engine.RunSeconds(5.5f);
        Assert.True(s.BuildComplete.activeSelf);
        Assert.False(s.MenuGuard.activeSelf);
        Assert.True(s.Bgm.isPlaying);
        // Entering the level-2 house shows the max-level panel, so level 2 is this house's last
        // level.
        next.enterRoom();
        Assert.True(s.LevelMax.activeSelf);
        Assert.Empty(Errors());

        Restart();
        Assert.Equal(2, RoomSaveData.Instance.searchRoomData(1, 2).Level);
    }

    [Fact]
    public void J16_WithoutEnoughMaterialsTheLevelUpIsRefused()
    {
        // One wood against the two needed.
        var s = Start(1, 1000, 1, 0, (1, 2, KIND.NORMAL_HOUSE));
        var house = s.RoomAt<MansionHouseRoom>(1, 2);
        house.enterRoom();
        s.LevelUp.clickLevelUpButton();
        Engine.RunFrames(1);
        s.LevelUpOK.clickLevelUpButton();
        Engine.RunFrames(1);
        // The house is not replaced, the window stays open and nothing is taken.
        Assert.True(house != null && s.LevelUpConfirm.activeSelf);
        Assert.Equal((1000, 1), (PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN), Held(s.MaterialBag, s.Wood)));
    }

    [Fact]
    public void J17_MoveARoomToAFreeSlotOnAnotherFloor()
    {
        // A one-slot house at floor 1 number 4, and a three-slot big house from number 4 on floor
        // 2.
        var s = Start(2, 1000, 0, 0, (1, 4, KIND.NORMAL_HOUSE), (2, 4, KIND.BIG_HOUSE));
        var house = s.RoomAt<MansionHouseRoom>(1, 4);
        house.enterRoom();
        s.MoveArea.gameObject.SetActive(true); // the move button shows the touch area
        // The from-mark is parented to the entered room.
        Assert.Same(house.transform, s.MarkFrom.transform.parent);

        s.TapSlot(2, 4); // onto part of the three-slot house
        Assert.Same(s.Floor(2).transform, s.MarkTo.transform.parent);
        // An error mark shows instead of the OK mark, and OK leaves the house where it is.
        Assert.True(s.ErrorMarks[0].gameObject.activeSelf);
        Assert.False(s.OkMark.gameObject.activeSelf);
        s.MoveOK.clickMoveOKButton();
        Assert.Same(s.Floor(1).transform, house.transform.parent);

        // Zero-based slot 1 is free, so the move goes through. The house becomes room (2, 2), one
        // slot width (92.5) past the floor start.
        s.TapSlot(2, 1);
        Assert.True(s.OkMark.gameObject.activeSelf);
        Assert.False(s.ErrorMarks[0].gameObject.activeSelf);
        s.MoveOK.clickMoveOKButton();
        Assert.Same(s.Floor(2).transform, house.transform.parent);
        Assert.Equal((2, 2), (house.Floor, house.Number));
        Assert.Equal(new Vector2(ConstData.POS_X_START_FLOOR + 92.5f, ConstData.POS_Y_START_FLOOR), (Vector2)house.transform.localPosition);
        // Both marks return to their home parent, and the touch area closes once the move ends.
        Assert.Same(s.MarkHome.transform, s.MarkFrom.transform.parent);
        Assert.Same(s.MarkHome.transform, s.MarkTo.transform.parent);
        Assert.False(s.MoveArea.gameObject.activeSelf);
        Assert.Empty(Errors());

        // The save drops the old record (1, 4) and holds the house at (2, 2).
        Restart();
        Assert.Null(RoomSaveData.Instance.searchRoomData(1, 4));
        Assert.Equal(KIND.NORMAL_HOUSE, RoomSaveData.Instance.searchRoomData(2, 2).Kind);
    }

    [Fact]
    public void MoveSwap_RoomsWhollyInsideTheSpanTakeTheMovedRoomsOldPlace()
    {
        // A shop on slots 1-2 of floor 1 and a house at 5, plus two one-slot houses at 3 and 4 of
        // floor 2.
        var s = Start(2, 1000, 0, 0, (1, 1, KIND.WEAPON), (1, 5, KIND.NORMAL_HOUSE), (2, 3, KIND.NORMAL_HOUSE), (2, 4, KIND.NORMAL_HOUSE));
        var shop = s.RoomAt<MansionWeaponRoom>(1, 1);
        var a = s.RoomAt<MansionHouseRoom>(2, 3);
        var b = s.RoomAt<MansionHouseRoom>(2, 4);
        shop.enterRoom();
        s.MoveArea.gameObject.SetActive(true);
        s.TapSlot(2, 2); // the two-slot shop over slots 3-4 of floor 2
        // Both houses lie wholly inside the shop's two-slot span, so the move becomes an exchange
        // that lists them in slot order.
        Assert.True(s.MoveArea.Exchange);
        Assert.Equal(new[] { a.gameObject, b.gameObject }, s.MoveArea.ChangeRoomList);
        s.MoveOK.clickMoveOKButton();
        // The shop takes (2, 3), and the houses fill its old span in list order: a at 1 and b at
        // 2, with b one slot width right of the floor start.
        Assert.Equal(new[] { (2, 3), (1, 1), (1, 2) }, new BaseMansionRoom[] { shop, a, b }.Select(r => (r.Floor, r.Number)));
        Assert.Same(s.Floor(1).transform, a.transform.parent);
        Assert.Equal(ConstData.POS_X_START_FLOOR + 92.5f, b.transform.localPosition.x, 3);

        s.RoomAt<MansionHouseRoom>(1, 5).enterRoom(); // a one-slot house onto the shop's span: refused, it would split it
        s.MoveArea.gameObject.SetActive(false);
        s.MoveArea.gameObject.SetActive(true);
        // Zero-based slot 3 is number 4, the shop's second slot after the swap.
        s.TapSlot(2, 3);
        Assert.False(s.MoveArea.Exchange);
        Assert.Empty(Errors());
    }
}
