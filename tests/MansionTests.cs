/*
 * Builds the mansion scene and checks screen setup, layout, room windows, rent, the menu and
 * entrance levels. MansionScene.Build creates the scene, and SaveRoom and PlayerPrefs values are
 * written before the first RunFrames so the start-up code reads them; RoomAt then finds the
 * spawned room by floor and slot. Rent timing compares Unix seconds from Now with each room's
 * saved update time and with the shared rent-create time. Collecting rent raises the coin label
 * and the saved coin count together.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using KIND = ConstData.ROOM_KIND;

public class MansionTests : GameTest
{
    /// <summary>
    /// Read afresh on every use, so an assertion spanning a second boundary accepts either of two
    /// values.
    /// </summary>
    static int Now => TimeTool.getNowUnixTime();

    [Fact]
    public void J9_ScreenSetupLetterboxesTheDesignAndGivesTheCanvasTheMainCamera()
    {
        // The 1125×2436 screen is taller than the 640×1136 design, so the camera viewport must be
        // shortened vertically.
        Screen.width = 1125; Screen.height = 2436;
        new GameObject("FPS").AddComponent<FPSSetting>();
        Assert.Equal((0, 60), (QualitySettings.vSyncCount, Application.targetFrameRate));

        var camGo = new GameObject("Main Camera") { tag = "MainCamera" };
        var cam = camGo.AddComponent<Camera>();
        camGo.AddComponent<CameraAspect>();
        // h = 1.775 / 2.1653 ≈ 0.8197, so the expected rect is centred with y = (1 − h) / 2 ≈
        // 0.0901.
        float h = (1136f / 640f) / (2436f / 1125f);
        Assert.Equal(new Rect(0, (1 - h) / 2, 1, h), cam.rect);
        Engine.RunFrames(1);
        // CameraAspect has removed itself from the camera after one frame.
        Assert.Null(camGo.GetComponent<CameraAspect>());

        var canvasGo = new GameObject("Canvas");
        var canvas = canvasGo.AddComponent<Canvas>();
        canvasGo.AddComponent<SetRendererCamera>();
        // The canvas must survive the scene load below, where SetRendererCamera has to rebind it
        // to the new scene's camera.
        Object.DontDestroyOnLoad(canvasGo);
        var scaler = canvasGo.AddComponent<CanvasScaler>();
        scaler.referenceResolution = new Vector2(640, 1136);
        var display = canvasGo.AddComponent<GameDisplayScale>().Wire("_scaler", scaler);
        Engine.RunFrames(1);
        Assert.Same(cam, canvas.worldCamera);
        Assert.False(Input.multiTouchEnabled);
        // The scale follows the width ratio in both axes: 1125 / 640 ≈ 1.758.
        Assert.Equal(new Vector2(1125f / 640f, 1125f / 640f), display.getDisplayScale());
        Assert.Equal(new Vector2(640, 1136), display.getDisplayBaseSize());

        Camera next = null;
        // Loading Dungeon creates a fresh tagged Main Camera, which the canvas must pick up.
        Engine.RegisterScene("Dungeon", () => next = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>());
        SceneManager.LoadScene("Dungeon");
        Engine.RunFrames(1);
        Assert.Same(next, canvas.worldCamera);
        Assert.Empty(Errors());
    }

    [Fact]
    public void J10_StartLaysPanelsFloorsRoofEntranceAndSavedRoomsThenCloudsDrift()
    {
        var s = MansionScene.Build(floors: 6);
        MansionScene.SaveRoom(1, 2, KIND.NORMAL_HOUSE);
        MansionScene.SaveRoom(3, 3, KIND.WEAPON);
        MansionScene.SaveRoom(6, 4, KIND.BIG_HOUSE);
        // Three frames let the start-up code place panels, floors and saved rooms.
        Engine.RunFrames(3);

        Assert.Equal(new[] { "BackMiddle(Clone)", "BackTop(Clone)" }, Names(s.Content.transform));
        // Expected order of the direct children: clouds, roof, floors from top to bottom,
        // entrance, then the effect and old-man parents.
        Assert.Equal(new[] { "CloudParent(Clone)", "roofTopLv3", "MansionFloor6", "MansionFloor5", "MansionFloor4", "MansionFloor3",
            "MansionFloor2", "MansionFloor1", "entranceLv3", "EffectParent(Clone)", "OldmanParent(Clone)" }, Names(s.Top.transform));
        // Six floors give entrance level 3, matching the table in
        // EntranceLevel_FollowsTheFloorCount.
        Assert.Equal(3, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_ENTRANCE_LEVEL));
        // Floors are stacked 105 apart, and the roof sits the same 105 above the top floor.
        Assert.Equal(105f, s.Floor(2).transform.localPosition.y - s.Floor(1).transform.localPosition.y, 3);
        Assert.Equal(105f, s.Top.transform.Find("roofTopLv3").localPosition.y - s.Floor(6).transform.localPosition.y, 3);
        Assert.True(s.Floor(5).transform.Find("FlagManager").gameObject.activeSelf);
        Assert.False(s.Floor(3).transform.Find("FlagManager").gameObject.activeSelf);

        var house = s.RoomAt<MansionHouseRoom>(1, 2);
        var shop = s.RoomAt<MansionWeaponRoom>(3, 3);
        var big = s.RoomAt<MansionHouseRoom>(6, 4);
        Assert.Equal(("家", 1, 1), (house.HouseName, house.Level, house.Floor));
        Assert.Equal(("武器屋", 2), (shop.HouseName, shop.Width));
        Assert.Equal(("屋敷", KIND.BIG_HOUSE), (big.HouseName, big.Kind));

        // clouds: one at once, one more every 15 s, each drifting off and destroyed past the edge
        var cloudParent = s.Top.transform.GetChild(0);
        // One cloud exists right after start, before any 15-second interval has passed.
        Assert.Equal(1, cloudParent.childCount);
        var first = cloudParent.GetChild(0).gameObject;
        float x = first.transform.localPosition.x;
        Engine.FrameTime = 0.5f; // long drifts, run in coarse frames
        Engine.RunSeconds(15);
        Assert.Equal(2, cloudParent.childCount);
        Assert.NotEqual(x, first.transform.localPosition.x);
        Engine.RunSeconds(260);
        // Unity's overloaded equality reports a destroyed object as null while the C# reference is
        // still set, so Assert.Null would not pass here.
        Assert.True(first == null);
        // The default 60 fps frame time is restored for the rest of the test.
        Engine.FrameTime = 1f / 60f;

        // the houses' animation has started, and the scroll pushes the content so the roof panel is out of sight
        Assert.Equal("HouseAnime", house.GetComponent<Animator>().currentState);
        var scroll = new GameObject("Scroll").AddComponent<BackgroundScroll>().Wire("_content", s.Content).Wire("_displayScale", s.Display);
        scroll.changeScrollPosition(Vector2.zero);
        Assert.Equal(1136f - (289f + 8 * 108f - 935f), s.Content.transform.localPosition.y, 3);
        Assert.Empty(Errors());
    }

    [Fact]
    public void J11_TapOnAShopOpensItsWindowAndTheShopMusicAndAWaitingHouseShowsItsCountdown()
    {
        var s = MansionScene.Build(floors: 2);
        // The shared rent time is pushed 600 s ahead so the global rent timer does not ready any
        // house during the test.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME, Now + 600);
        // Due in 125 s, so its countdown reads 02:05.
        MansionScene.SaveRoom(1, 1, KIND.NORMAL_HOUSE, updateTime: Now + 125);
        MansionScene.SaveRoom(2, 5, KIND.WEAPON);
        Engine.RunFrames(3);
        // The mansion music plays at start; entering the shop below switches to the shop clip.
        Assert.Same(s.MansionBgm, s.Bgm.clip);

        var shop = s.RoomAt<MansionWeaponRoom>(2, 5);
        // Entering a shop opens the enter window with the enter button and no time gauge.
        shop.enterRoom();
        Assert.True(s.EnterManager.activeSelf);
        Assert.Equal("武器屋:Lv1", s.NameText.text);
        Assert.True(s.EnterButton.gameObject.activeSelf);
        Assert.False(s.TimeGauge.activeSelf);
        Assert.Equal(new Vector2(336, 90), s.WindowImage.rectTransform.sizeDelta);
        // 100 above the room, held 140 from the centre with the arrow shifted onto the room
        Assert.Equal(shop.transform.position.y + 100, s.EnterWindow.transform.position.y, 3);
        Assert.Equal(140f, s.EnterWindow.transform.localPosition.x, 3);
        Assert.Equal(shop.transform.position.x - 140, s.Arrow.transform.localPosition.x, 3);
        Assert.Same(shop.GetComponent<MansionLevelUpAccessor>(), s.LevelUp.Read<MansionLevelUpAccessor>("_accessor"));
        Assert.True(s.LevelMax.activeSelf);
        Assert.Same(shop.gameObject, s.MoveArea.TargetRoom);

        s.EnterButton.clickEnterButton();
        Assert.True(s.ShopWindow.activeSelf);
        Assert.False(s.EnterManager.activeSelf);
        Assert.Same(s.ShopBgm, s.Bgm.clip);

        var house = s.RoomAt<MansionHouseRoom>(1, 1);
        house.enterRoom();
        Assert.Equal("家:Lv1", s.NameText.text);
        Assert.False(s.EnterButton.gameObject.activeSelf);
        Assert.True(s.TimeGauge.activeSelf);
        Assert.False(s.LevelMax.activeSelf);
        Assert.Equal(new Vector2(231, 130), s.WindowImage.rectTransform.sizeDelta);
        // 125 s shows as 02:05, or as 02:04 if a second ticks between saving the room and reading
        // the text.
        Assert.True(s.TimeText.text == "02:05" || s.TimeText.text == "02:04", s.TimeText.text);
        string before = s.TimeText.text;
        Engine.RunSeconds(1.05f);
        // After 1.05 s the countdown has dropped by exactly one second from whichever value was
        // read.
        Assert.Equal(before == "02:05" ? "02:04" : "02:03", s.TimeText.text);
        Assert.Empty(Errors());
    }

    [Fact]
    public void J12_AReadyHousePaysItsRentWhenTapped()
    {
        var s = MansionScene.Build();
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME, Now + 600);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, 1000);
        // An update time one second in the past makes the house ready, with its coin label, as
        // soon as it starts.
        MansionScene.SaveRoom(1, 3, KIND.NORMAL_HOUSE, updateTime: Now - 1);
        Engine.RunFrames(3);
        var house = s.RoomAt<MansionHouseRoom>(1, 3);
        var label = house.transform.Find("CoinLabel").gameObject;
        Assert.True(house.RentEnable && label.activeSelf);

        // The label is hidden first, so seeing it active again shows that the coin mission check
        // ran.
        s.MissionLabel.SetActive(false);
        int before = Now;
        house.enterRoom();
        // 1000 + 10 rent = 1010, both on screen and in the saved coins.
        Assert.Equal("1010", s.CoinText.text);
        Assert.Equal(1010, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.False(house.RentEnable || label.activeSelf || s.EnterManager.activeSelf);
        var window = s.CoinLayer.transform.GetChild(0).GetChild(0);
        Assert.Equal("HouseCoinWindowAnimation", window.GetComponent<Animator>().currentState);
        Assert.Equal("HouseCoinAnimation", window.Find("CoinImage").GetComponent<Animator>().currentState);
        // The rent digits are image children; for a rent of 10 their order is num1, num0, plus.
        Assert.Equal(new[] { "num1", "num0", "plus" }, window.Find("RentText").Cast<Transform>().Select(d => d.GetComponent<Image>().sprite.name));
        Engine.RunFrames(2);
        Assert.True(s.MissionLabel.activeSelf); // MissionClear.updateCoinClear ran its check
        // Ending the window animation removes the coin window, and one frame later the coin layer
        // is empty.
        window.GetComponent<HouseCoinWindowAnime>().endAnimation();
        Engine.RunFrames(1);
        Assert.Equal(0, s.CoinLayer.transform.childCount);
        Engine.RunFrames(5);
        Assert.False(house.RentEnable);

        Assert.Empty(Errors());
        Restart(); // what a later start reads
        // The saved update time is pushed 600 s past the tap, so it lies between the pre-tap time
        // + 600 and now + 600.
        Assert.InRange(RoomSaveData.Instance.searchRoomData(1, 3).UpdateTime, before + 600, Now + 600);
    }

    [Fact]
    public void J12_RentTimerReadiesEveryHouseWhenDueButWaitsWhileATouchAreaIsOpen()
    {
        var s = MansionScene.Build();
        // The shared rent time is already due, while each house's own time is far ahead.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME, Now - 1);
        MansionScene.SaveRoom(1, 1, KIND.NORMAL_HOUSE, updateTime: Now + 1000);
        MansionScene.SaveRoom(1, 2, KIND.BIG_HOUSE, updateTime: Now + 1000);
        // While the touch area is open, the due rent timer holds back.
        s.CloseArea.gameObject.SetActive(true);
        Engine.RunFrames(3);
        var houses = new[] { s.RoomAt<MansionHouseRoom>(1, 1), s.RoomAt<MansionHouseRoom>(1, 2) };
        Assert.DoesNotContain(houses, h => h.RentEnable);

        s.CloseArea.gameObject.SetActive(false);
        Engine.RunFrames(1);
        Assert.All(houses, h => Assert.True(h.RentEnable));
        // Once it fires, the shared rent time moves 600 s ahead; 599 allows a second to tick
        // before the read.
        Assert.InRange(PlayerPrefs.GetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME), Now + 599, Now + 600);
        Assert.Empty(Errors());
    }

    [Fact]
    public void RentReadiness_AHouseIsReadyOnceItsSavedTimeIsDueAndItsCountdownStopsAtZero()
    {
        var s = MansionScene.Build();
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME, Now + 600);
        // An update time equal to Now already counts as due; five seconds later does not.
        MansionScene.SaveRoom(1, 1, KIND.NORMAL_HOUSE, updateTime: Now);
        MansionScene.SaveRoom(1, 2, KIND.NORMAL_HOUSE, updateTime: Now + 5);
        Engine.RunFrames(3);
        var due = s.RoomAt<MansionHouseRoom>(1, 1);
        var waiting = s.RoomAt<MansionHouseRoom>(1, 2);
        Assert.True(due.RentEnable && due.transform.Find("CoinLabel").gameObject.activeSelf);
        Assert.False(waiting.RentEnable || waiting.transform.Find("CoinLabel").gameObject.activeSelf);
        waiting.enterRoom();
        Assert.True(s.TimeText.text == "00:05" || s.TimeText.text == "00:04", s.TimeText.text);
        // 6.5 s runs past the 5 s wait, and the countdown holds at 00:00.
        Engine.RunSeconds(6.5f);
        Assert.Equal("00:00", s.TimeText.text);
    }

    [Fact]
    public void J13_MenuOpensAndClosesCollectsEveryReadyHouseAndHealsWithAPotion()
    {
        var s = MansionScene.Build();
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME, Now + 600);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, 1000);
        MansionScene.SaveRoom(1, 1, KIND.NORMAL_HOUSE, updateTime: Now - 1);
        MansionScene.SaveRoom(1, 2, KIND.BIG_HOUSE, updateTime: Now - 1);
        // The third house is not due, so collecting pays only the first two.
        MansionScene.SaveRoom(1, 5, KIND.NORMAL_HOUSE, updateTime: Now + 1000);
        Engine.RunFrames(3);

        // The menu button plays OpenMenu and switches the state to MANSION_MENU.
        s.MenuButton.handleButton();
        Assert.Equal(("OpenMenu", State.STATE_KIND.MANSION_MENU), (s.MenuAnime.currentState, State.getState()));
        s.BackStage.openMenuBoard();
        Assert.True(s.CloseArea.gameObject.activeSelf);
        // The click only starts the collect animation; moneyCollect then pays 10 + 50, taking 1000
        // to 1060, and closes the touch area.
        s.Collect.clickMoneyCollectButton();
        Assert.Equal("MoneyCollect", s.BackStageAnime.currentState);
        s.BackStage.moneyCollect();
        Assert.Equal("1060", s.CoinText.text);
        Assert.False(s.CloseArea.gameObject.activeSelf);
        Assert.Equal("click", s.Se.Played.Last().name);
        int played = s.BackStageAnime.PlayedStates.Count;
        // With no house ready, the click starts no animation.
        s.Collect.clickMoneyCollectButton(); // nothing ready now
        Assert.Equal(played, s.BackStageAnime.PlayedStates.Count);

        s.MenuButton.handleButton();
        s.BackStage.openMenuBoard();
        s.CloseArea.handleButton();
        s.CloseArea.handleButton(); // a second tap while it closes is ignored
        // Two openings each played OpenMenu, and the two close taps played CloseMenu only once.
        Assert.Equal(new[] { "OpenMenu", "OpenMenu", "CloseMenu" }, s.MenuAnime.PlayedStates);
        Assert.Equal(State.STATE_KIND.MANSION_START, State.getState());
        s.BackStage.closeMenuBoard();
        Assert.False(s.CloseArea.gameObject.activeSelf);

        PlayerStats.PLAYER_CURRENT_HP = 5;
        // With no potion in the bag, the no-heal window opens instead of the heal window.
        s.Heel.clickMenuHeelButton();
        Assert.True(s.NoHeelWindow.activeSelf);
        Assert.False(s.HeelWindow.gameObject.activeSelf);
        s.ToolBag.addMultipleItem(s.Potion, 3, ConstData.ITEM_KIND.TOOL);
        s.Heel.clickMenuHeelButton();
        // The heal window lists the potions held and the count after use: 3 and 2.
        Assert.Equal(new[] { "3", "2" }, s.HeelWindow.Read<System.Collections.Generic.List<Text>>("_textList").Select(t => t.text));
        s.HeelWindow.clickUseHeelButton();
        Assert.False(s.HeelWindow.gameObject.activeSelf);
        // HP rises from 5 to 30, and the new value is also saved.
        Assert.Equal(30, PlayerStats.PLAYER_CURRENT_HP);
        Assert.Equal(30, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_HP));
        Assert.Equal(2, s.ToolBag.getBag()[0].Num);
        Assert.Empty(Errors());
        Restart();
        Assert.Equal(2, ToolItemSaveData.Instance.getToolData(0).Num);
    }

    [Fact]
    public void CollectAll_PaysOnlyTheHousesStillStanding()
    {
        var s = MansionScene.Build();
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_CREATE_RENT_TIME, Now + 600);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, 1000);
        MansionScene.SaveRoom(1, 1, KIND.NORMAL_HOUSE, updateTime: Now - 1);
        MansionScene.SaveRoom(1, 2, KIND.BIG_HOUSE, updateTime: Now - 1);
        Engine.RunFrames(3);
        Object.Destroy(s.RoomAt<MansionHouseRoom>(1, 2).gameObject); // as a level-up replaces a room
        Engine.RunFrames(1);

        s.Collect.clickMoneyCollectButton();
        s.BackStage.moneyCollect();
        // With the big house destroyed, only the normal house's 10 is paid.
        Assert.Equal("1010", s.CoinText.text);
    }

    [Fact]
    public void EntranceLevel_FollowsTheFloorCount()
    {
        var s = MansionScene.Build();
        Engine.RunFrames(3);
        // Pairs of floor count and expected entrance level: 2→1, 3 and 5→2, 6 and 9→3, 10→4.
        foreach (var (floors, level) in new[] { (2, 1), (3, 2), (5, 2), (6, 3), (9, 3), (10, 4) })
        {
            s.Floors.changeEntrance(floors);
            Engine.RunFrames(1);
            Assert.Equal(level, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_ENTRANCE_LEVEL));
            // After each change exactly one roof and one entrance remain, both of the new level.
            Assert.Equal(new[] { "roofTopLv" + level, "entranceLv" + level },
                Names(s.Top.transform).Where(n => n.StartsWith("roof") || n.StartsWith("entrance")));
        }
    }

    [Fact]
    public void SlotPosition_ARoomIsCentredOnItsSlotsWithTheCreatorsSmallOffsets()
    {
        var s = MansionScene.Build(floors: 4);
        MansionScene.SaveRoom(1, 1, KIND.NORMAL_HOUSE);
        MansionScene.SaveRoom(2, 6, KIND.NORMAL_HOUSE);
        MansionScene.SaveRoom(3, 3, KIND.WEAPON);
        MansionScene.SaveRoom(4, 4, KIND.BIG_HOUSE);
        Engine.RunFrames(3);
        Assert.Equal(new[] { -231f, 234f, 0f, 141f }, new BaseMansionRoom[] { s.RoomAt<MansionHouseRoom>(1, 1), s.RoomAt<MansionHouseRoom>(2, 6),
            s.RoomAt<MansionWeaponRoom>(3, 3), s.RoomAt<MansionHouseRoom>(4, 4) }.Select(r => r.transform.localPosition.x));
        // A room on floor 1 sits at the start-floor height.
        Assert.Equal(ConstData.POS_Y_START_FLOOR, s.RoomAt<MansionHouseRoom>(1, 1).transform.localPosition.y, 3);
    }

    /// <summary>
    /// Lists only the direct children, in sibling order.
    /// </summary>
    static string[] Names(Transform t) => t.Cast<Transform>().Select(c => c.name).ToArray();
}
