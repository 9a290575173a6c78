/*
 * Builds the mansion scene for tests from the game's own components and keeps references to the
 * parts tests read or click. Build creates the sound and HUD, the item bags, the room and floor
 * prefabs, the scroll view, room window, menu, build, level-up and move parts in turn. It then
 * wires the room and floor creators on one object kept inactive until the end, and back-fills
 * references to objects that exist only after they are made. SaveRoom writes room save data, and
 * Top, Floor and RoomAt read the built mansion back out of the scroll content. TapSlot turns a
 * slot number into a press and a release at that point. The private helpers build the prefabs and
 * UI nodes the rest relies on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using KIND = ConstData.ROOM_KIND;

/// <summary>The mansion scene as its scene and prefabs hold it, built with the game's own components: the scroll
/// content with the background creator, the floor and room creators with their prefabs, the room window, the rent
/// parts, the menu, the build, level-up and move parts, a minimal HUD (PlayerStats) and tool/material bags.
/// Nothing starts until the first frame; saved data may be written between Build and that frame.</summary>
public class MansionScene
{
    /// <summary>
    /// Filled in by Build. Tests reach the mansion's parts through these fields.
    /// </summary>
    public GameDisplayScale Display;
    public GameObject Content, EnterManager, EnterWindow, Arrow, LevelMax, TimeGauge, ShopWindow, CoinLayer, MissionLabel, MenuGuard;
    public MansionFloorCreator Floors;
    public Image WindowImage;
    public Text NameText, TimeText, CoinText, PaymentText;
    public MansionEnterButton EnterButton;
    public EnterLevelUpButton LevelUp;
    public MenuMoneyCollectButton Collect;
    public AudioSource Bgm, Se;
    public AudioClip MansionBgm, ShopBgm;
    public MansionMenuButton MenuButton;
    public MansionMenuCloseArea CloseArea;
    public MansionMenuBackStage BackStage;
    public Animator MenuAnime, BackStageAnime;
    public MansionMenuHeelButton Heel;
    public MansionCalcHeelNum HeelWindow;
    public GameObject NoHeelWindow, Potion, Wood, Stone;
    public ToolBagList ToolBag;
    public MaterialBagList MaterialBag;
    // build, level up, move
    public BuildTempData BuildTemp;
    public BuildTouchArea BuildArea;
    public BuildInMenuButton BuildMenu;
    public BuildConfirmYesButton BuildYes;
    public GameObject BuildList, BuildRows, MaterialWindow, MaterialRows, RoomButtons, FloorButtons, BuildComplete, MissionWindow, LevelUpConfirm;
    public BuildDataCreator BuildCreator;
    public MaterialCheckButton MaterialCheck;
    public BuildCompleteOKButton BuildCompleteOK;
    public MansionLevelUpConfirmButton LevelUpOK;
    public MoveTouchArea MoveArea;
    public MansionMoveOKButton MoveOK;
    public GameObject MarkFrom, MarkTo, MarkHome;
    public Image OkMark;
    public Image[] ErrorMarks;

    /// <summary>
    /// Saves the floor count before any component runs. A `floors` of 1 gives a one-floor mansion.
    /// </summary>
    public static MansionScene Build(int floors = 1)
    {
        // InitData comes first so the data it sets up exists before the other components are
        // added.
        new GameObject("InitData").AddComponent<InitData>();
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_FLOOR, floors);
        // The tutorial value is saved here, before the first frame, when components may read it.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_TUTORIAL_BASE, 99);
        var s = new MansionScene();
        var cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        var scaler = canvas.AddComponent<CanvasScaler>();
        // The reference resolution matches the 640x1136 size used below for the scroll view, the
        // content and the backgrounds.
        scaler.referenceResolution = new Vector2(640, 1136);
        s.Display = canvas.AddComponent<GameDisplayScale>().Wire("_scaler", scaler);
        var T = canvas.transform;
        // A keeper component on its own root object.
        new GameObject("MansionDataKeeper").AddComponent<MansionDataKeeper>();

        // sound and HUD
        s.MansionBgm = AudioClip.Create("mansion", 60); s.ShopBgm = AudioClip.Create("shop", 60);
        // The BGM source also carries BGMManager and the mansion fader, which are given the
        // mansion and shop clips.
        s.Bgm = new GameObject("BGM").AddComponent<AudioSource>();
        s.Bgm.gameObject.AddComponent<BGMManager>().Wire("_audioSource", s.Bgm);
        s.Bgm.gameObject.AddComponent<MansionBGMFader>().Wire("_mansionBGM", s.MansionBgm).Wire("_shopBGM", s.ShopBgm);
        // The SE source's manager gets two clips, and SoundManager exposes it as ManagerSE.
        s.Se = new GameObject("SE").AddComponent<AudioSource>();
        var se = s.Se.gameObject.AddComponent<SEManager>().Wire("_audioSource", s.Se)
            .Wire("_clipList", new[] { AudioClip.Create("tonkachi", 1), AudioClip.Create("tonkachi2", 1) });
        new GameObject("SoundManager").AddComponent<SoundManager>().Wire("_managerSE", se);
        // This click player on the SE source is shared by the menu close area and the collect
        // button.
        var player = Sound(s.Se, "click");
        s.CoinText = PlayerHud.Build().Coin;

        // items and bags
        s.Potion = Item<HealToolStats>("Potion", ConstData.ITEM_KIND.TOOL);
        // Wood and Stone are the materials the build and level-up costs below ask for.
        s.Wood = Item<MaterialStatus>("Wood", ConstData.ITEM_KIND.MATERIAL);
        s.Stone = Item<MaterialStatus>("Stone", ConstData.ITEM_KIND.MATERIAL);
        // One ItemList for every bag here, holding the Potion and the two materials.
        var items = ScriptableObject.CreateInstance<ItemList>().Wire("_toolList", new[] { s.Potion }).Wire("_materialList", new[] { s.Wood, s.Stone });
        s.ToolBag = ScriptableObject.CreateInstance<ToolBagList>().Wire("_itemList", items);
        s.MaterialBag = ScriptableObject.CreateInstance<MaterialBagList>().Wire("_itemList", items);
        // The bag list runs weapon, armor, tool, material. Both sub-handlers sit on the same
        // object as BagHandler.
        var bagGo = new GameObject("BagHandler");
        bagGo.AddComponent<EquipmentBagHandler>(); bagGo.AddComponent<MultipleBagHandler>();
        var bag = bagGo.AddComponent<BagHandler>().Wire("_bagList", new BagList[] {
            ScriptableObject.CreateInstance<WeaponBagList>().Wire("_itemList", items), ScriptableObject.CreateInstance<ArmorBagList>().Wire("_itemList", items), s.ToolBag, s.MaterialBag });

        // room prefabs: a house with its level 2, a shop, a three-slot house; the floor
        var house2 = Room<MansionHouseRoom>("家", KIND.NORMAL_HOUSE, 2, 1, null, null, 20, 1200);
        var info = ScriptableObject.CreateInstance<MansionRoomLevelUpInfo>().Wire("_money", 100)
            .Wire("_materialList", new[] { Need<MansionRoomLevelUpInfo.MaterialData>(s.Wood, 2) });
        var house1 = Room<MansionHouseRoom>("家", KIND.NORMAL_HOUSE, 1, 1, house2, info, 10, 600);
        // The weapon shop is two slots wide and the big house three, so Room sizes them 174 and
        // 267 wide.
        var weapon1 = Room<MansionWeaponRoom>("武器屋", KIND.WEAPON, 1, 2);
        var bigHouse1 = Room<MansionHouseRoom>("屋敷", KIND.BIG_HOUSE, 1, 3, null, null, 50, 3600);
        // The floor prefab is 555x108 and holds 6 slots. Its FlagManager child starts inactive.
        var floorPrefab = Engine.Asset(() =>
        {
            var f = Rect("Floor", null, new Vector2(555, 108));
            f.AddComponent<Image>();
            f.AddComponent<MansionFloor>().Wire("_kind", KIND.FLOOR).Wire("_width", 6).Wire("_houseName", "フロア");
            Rect("FlagManager", f.transform, 1).SetActive(false);
            return f;
        });

        // the scroll view, its content and the background creator
        var scroll = Rect("ScrollView", T, new Vector2(640, 1136));
        var scrollImage = scroll.AddComponent<Image>();
        var scrollRect = scroll.AddComponent<ScrollRect>();
        // The content is the same size as the scroll view it sits in. BackgroundCreator adds
        // backgrounds under it.
        s.Content = Rect("Content", scroll.transform, new Vector2(640, 1136));
        var rank = new GameObject("RankChange").AddComponent<RankChangeOKButton>();
        var creator = new GameObject("MansionCreator");
        // An inactive object defers Awake on its components. The creators added to it see every
        // reference only when it is activated at the end of Build.
        creator.SetActive(false);
        // Two background prefabs, top and middle, both screen-sized.
        var background = new GameObject("BackgroundCreator").AddComponent<BackgroundCreator>()
            .Wire("_backgroundList", new[] { Prefab("BackTop", new Vector2(640, 1136)), Prefab("BackMiddle", new Vector2(640, 1136)) })
            .Wire("_parent", s.Content).Wire("_scrollRect", scrollRect).Wire("_displayScale", s.Display)
            .Wire("_scrollImage", scrollImage).Wire("_rankChange", rank);

        // the room window
        s.EnterManager = Rect("EnterManager", T, 1);
        // EnterWindow, its arrow, image, name, buttons, time gauge and level-max image all sit
        // under EnterManager. That is why hiding EnterManager hides the whole room window.
        s.EnterWindow = Rect("EnterWindow", s.EnterManager.transform, new Vector2(336, 90));
        s.Arrow = Rect("Arrow", s.EnterWindow.transform, new Vector2(20, 20));
        s.WindowImage = UI<Image>("WindowImage", s.EnterWindow.transform);
        var nameImage = UI<Image>("NameImage", s.EnterWindow.transform);
        s.NameText = UI<Text>("NameText", nameImage.transform);
        // The shop window starts hidden. It is the window the room creator gets for the shop.
        s.ShopWindow = Off(Rect("WeaponShopWindow", T, new Vector2(640, 1136)));
        var enter = Rect("EnterButton", s.EnterWindow.transform, new Vector2(100, 50));
        // Pressing enter hides EnterManager and with it the room window.
        enter.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { s.EnterManager });
        s.EnterButton = enter.AddComponent<MansionEnterButton>();
        var levelUpButton = Rect("LevelUpButton", s.EnterWindow.transform, new Vector2(100, 50));
        var moveButton = Rect("MoveButton", s.EnterWindow.transform, new Vector2(100, 50));
        s.TimeGauge = Rect("TimeGauge", s.EnterWindow.transform, new Vector2(100, 20));
        s.TimeText = UI<Text>("TimeText", s.TimeGauge.transform);
        s.TimeText.gameObject.AddComponent<MansionEnterCoinTime>();
        s.LevelMax = Rect("LevelMaxImage", s.EnterWindow.transform, 1);
        // Hidden only after its children are built, so they exist whenever it is shown.
        s.EnterManager.SetActive(false);
        // The mover is given the manager, window, arrow and image to place over a tapped room.
        var mover = new GameObject("EnterMover").AddComponent<MansionEnterMover>().Wire("_enterManager", s.EnterManager)
            .Wire("_enterWindow", s.EnterWindow).Wire("_enterArrow", s.Arrow).Wire("_windowImage", s.WindowImage);
        var weaponInfo = new GameObject("WeaponShopInfo").AddComponent<ProductWindowInfo>();

        // effects and the guard, missions
        s.MenuGuard = Off(Rect("MenuGuard", T, 1));
        // Five build effect prefabs, each a 1x1 Image.
        var effects = new GameObject("BuildEffectCreator").AddComponent<BuildEffectCreator>().Wire("_effectPrefabList",
            new[] { Prefab("Smoke", 1), Prefab("Shine", 1), Prefab("HammerL", 1), Prefab("HammerR", 1), Prefab("Oldman", 1) });
        s.MissionLabel = Off(Rect("MissionLabel", T, 1));
        s.MissionWindow = Off(Rect("MissionWindow", T, 1));
        var missionGo = new GameObject("MissionClear");
        missionGo.SetActive(false); // active once wired
        // Showing is wired to the mission label, so clearing a mission brings that label up.
        missionGo.AddComponent<VisibleGameObject>().Wire("_visibleList", new[] { s.MissionLabel });
        missionGo.AddComponent<BuildMissionClear>();
        var missionRow = Rect("MissionRow", T, 1); // one mission of rank 1: build a house
        missionRow.AddComponent<MissionRealData>().MissionData = new MissionSaveData.MissionData(1, 0, 1, 0, false);
        UI<Text>("MissionNumText", missionRow.transform);
        Rect("ClearImage", missionRow.transform, 1).SetActive(false);
        // A build mission needing one normal house. It is the only mission of rank 1 below.
        var buildHouse = ScriptableObject.CreateInstance<BuildMissionData>().Wire("_missionKind", BaseMissionData.MISSION_KIND.BUILD)
            .Wire("_maxNum", 1).Wire("_detailKind", KIND.NORMAL_HOUSE);
        // The temp data holds the one mission row, and the rank list pairs rank 1 with the house
        // mission.
        var mission = missionGo.AddComponent<MissionClear>().Wire("_tempData", missionGo.AddComponent<MissionTempData>().Wire("_tempDataList", new[] { missionRow }))
            .Wire("_rankList", ScriptableObject.CreateInstance<MissionRankList>().Wire("_missionRankList",
                new[] { new MissionRankList.MissionListData().Wire("_rank", 1).Wire("_missionList", new ScriptableObject[] { buildHouse }) }))
            .Wire("_missionWindow", s.MissionWindow).Wire("_missionAttentionLabel", s.MissionLabel);
        missionGo.SetActive(true);

        // rent: coin animation, timer, menu collect
        s.CoinLayer = Rect("CoinLayer", T, 1);
        // The Digit prefab is what NumberImageCreator instantiates for each character of the rent.
        var digit = Engine.Asset(() => UI<Image>("Digit", null).gameObject);
        // Ten digit sprites, num0 to num9 in that order, plus one extra "plus" sprite.
        var coinWindow = Engine.Asset(() =>
        {
            var w = Rect("HouseCoinWindow", null, new Vector2(100, 50));
            w.AddComponent<Animator>(); w.AddComponent<HouseCoinWindowAnime>();
            var sprites = new List<Sprite>();
            for (int i = 0; i < 10; i++) sprites.Add(Sprite.Create("num" + i));
            Rect("RentText", w.transform, 1).AddComponent<NumberImageCreator>().Wire("_numberImageList", sprites)
                .Wire("_anotherImageList", new[] { Sprite.Create("plus") }).Wire("_prefab", digit);
            Rect("CoinImage", w.transform, 1).AddComponent<Animator>();
            return w;
        });
        // The coin windows go under a CoinHolder prefab, which is placed under CoinLayer.
        var coinAnime = new GameObject("CoinAnimationCreator").AddComponent<CoinAnimationCreator>()
            .Wire("_prefab", coinWindow).Wire("_parent", Prefab("CoinHolder", 1)).Wire("_parentParent", s.CoinLayer);

        // the menu
        var menuWindow = Rect("MenuWindow", T, 1);
        s.MenuAnime = menuWindow.AddComponent<Animator>();
        s.BackStageAnime = menuWindow.AddComponent<Animator>();
        // A full-screen area, hidden until the menu opens. It closes the menu through the menu
        // animator.
        var closeGo = Off(Rect("MenuCloseArea", T, new Vector2(640, 1136)));
        s.CloseArea = closeGo.AddComponent<MansionMenuCloseArea>().Wire("_stgMenuAnime", s.MenuAnime).Wire("_soundPlayer", player);
        s.MenuButton = Rect("MenuButton", T, 1).AddComponent<MansionMenuButton>().Wire("_windowAnime", s.MenuAnime);
        s.Collect = Rect("CollectButton", menuWindow.transform, 1).AddComponent<MenuMoneyCollectButton>()
            .Wire("_backStageAnimator", s.BackStageAnime).Wire("_soundPlayer", player);
        // BackStage reaches the close area and the collect button.
        s.BackStage = menuWindow.AddComponent<MansionMenuBackStage>().Wire("_closeArea", s.CloseArea).Wire("_bMoneyCollect", s.Collect);
        // The heel window hides itself. Its Now and After texts are filled from the tool bag's
        // Potion count.
        var heelGo = Off(Rect("HeelWindow", T, 1));
        heelGo.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { heelGo });
        s.HeelWindow = heelGo.AddComponent<MansionCalcHeelNum>().Wire("_textList", new[] { UI<Text>("Now", heelGo.transform), UI<Text>("After", heelGo.transform) })
            .Wire("_multiBagList", s.ToolBag).Wire("_heelBottle", s.Potion);
        s.NoHeelWindow = Off(Rect("NoHeelWindow", T, 1));
        // The window list pairs the heel window with the no-potion window, the two windows the
        // heel button is given to choose from.
        s.Heel = Rect("HeelButton", menuWindow.transform, 1).AddComponent<MansionMenuHeelButton>()
            .Wire("_toolBag", s.ToolBag).Wire("_heelBottle", s.Potion).Wire("_windowList", new[] { heelGo, s.NoHeelWindow });

        // build: temp data, the touch area on the mansion, decide/cancel and confirm, the complete window
        s.BuildTemp = new GameObject("BuildTemp").AddComponent<BuildTempData>();
        // A 100000-unit square that covers any screen. It starts hidden and takes the taps that
        // pick a place to build.
        var buildGo = Off(Rect("BuildTouchArea", T, new Vector2(100000, 100000)));
        buildGo.AddComponent<Image>();
        // The touch delegates convert pointer positions using the display scale.
        buildGo.AddComponent<FloorTouchDelegate>().Wire("_scaler", s.Display);
        buildGo.AddComponent<RoomTouchDelegate>().Wire("_scaler", s.Display);
        buildGo.AddComponent<BuildTouchRoomAccessor>().Wire("_menuGuard", s.MenuGuard);
        // The touch area reads the tap through the camera and stores the choice in the shared
        // BuildTemp. Its room creator is wired at the end.
        s.BuildArea = buildGo.AddComponent<BuildTouchArea>().Wire("_camera", cam).Wire("_tempData", s.BuildTemp);
        // The build-complete window hides itself. Its OK button reaches the mission window.
        s.BuildComplete = Off(Rect("BuildComplete", T, 1));
        s.BuildComplete.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { s.BuildComplete });
        s.BuildCompleteOK = s.BuildComplete.AddComponent<BuildCompleteOKButton>().Wire("_missionWindow", s.MissionWindow);
        s.RoomButtons = Rect("BuildInMenu", T, 1); // active at load (Awake), hidden until a room is chosen
        s.RoomButtons.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { s.RoomButtons });
        // BuildYes gets everything placing a room involves: the temp data, the mission check, the
        // complete window, the bag for paying and the background creator. The floor creator is
        // added at the end, once it exists.
        s.BuildYes = s.RoomButtons.AddComponent<BuildConfirmYesButton>().Wire("_tempData", s.BuildTemp).Wire("_missionClear", mission)
            .Wire("_buildComplete", s.BuildComplete).Wire("_buildCompOKButton", s.BuildCompleteOK).Wire("_touchArea", s.BuildArea)
            .Wire("_bagHandler", bag).Wire("_backgroundCreator", background);
        s.BuildMenu = s.RoomButtons.AddComponent<BuildInMenuButton>().Wire("_touchArea", s.BuildArea);
        // Hidden only after its components are added, which is what the comment above it relies
        // on.
        s.RoomButtons.SetActive(false);
        s.FloorButtons = Rect("FloorYesButton", T, 1); // a floor is not placed: its yes button calls the confirm itself
        s.FloorButtons.SetActive(false);

        // the build list and the materials panel
        s.BuildList = Rect("BuildList", T, 1);
        // The rows container can clear its own content, so reopening the list rebuilds it.
        s.BuildRows = Rect("BuildRows", s.BuildList.transform, 1);
        s.BuildRows.AddComponent<WindowContentDelete>();
        s.MaterialWindow = Off(Rect("MaterialWindow", T, 1));
        s.MaterialRows = Rect("MaterialRows", s.MaterialWindow.transform, 1);
        s.MaterialRows.AddComponent<WindowContentDelete>();
        s.PaymentText = UI<Text>("PaymentText", s.MaterialWindow.transform);
        // A material row prefab with name, needed and held texts. The build and level-up creators
        // both use it.
        var row = Engine.Asset(() =>
        {
            var r = Rect("MaterialRow", null, 1);
            UI<Text>("NameText", r.transform); UI<Text>("UseText", r.transform); UI<Text>("HaveText", r.transform);
            return r;
        });
        // Material rows go under MaterialRows. The payment and gold texts sit on the window, and
        // costs are checked against the shared bag.
        var matCreator = s.MaterialWindow.AddComponent<BuildMaterialDataCreator>().Wire("_materialPrefab", row).Wire("_materialParent", s.MaterialRows)
            .Wire("_paymentText", s.PaymentText).Wire("_goldText", UI<Text>("GoldText", s.MaterialWindow.transform)).Wire("_bagHandler", bag).Wire("_tempData", s.BuildTemp);
        // Showing the material window brings up the build touch area. Its close hides the window.
        s.MaterialWindow.AddComponent<VisibleGameObject>().Wire("_visibleList", new[] { buildGo }).Wire("_disableList", new[] { s.MaterialWindow });
        // Only this check sets _visibleExecute. The level-up check leaves it at its default.
        s.MaterialCheck = s.MaterialWindow.AddComponent<MaterialCheckButton>().Wire("_materialCreator", matCreator).Wire("_visibleExecute", true);
        // The house blueprint costs 300 money, 3 Wood and 1 Stone. The second-floor blueprint
        // costs 500 money and 2 Stone and places the floor prefab.
        var houseBuild = Blueprint("家", house1, KIND.NORMAL_HOUSE, 300, Need<BuildData.BuildMaterialData>(s.Wood, 3), Need<BuildData.BuildMaterialData>(s.Stone, 1));
        var floorBuild = Blueprint("2階", floorPrefab, KIND.FLOOR, 500, Need<BuildData.BuildMaterialData>(s.Stone, 2));
        // Both blueprints belong to rank 1.
        var rankData = new BuildDataListScript.BuildRankData().Wire("_rank", 1).Wire("_buildList", new ScriptableObject[] { houseBuild, floorBuild });
        // Each build row is a 300x100 button with a keeper and a text.
        var rowPrefab = Engine.Asset(() =>
        {
            var r = Rect("BuildRow", null, new Vector2(300, 100));
            r.AddComponent<Button>(); r.AddComponent<VisibleGameObject>(); r.AddComponent<BuildDataKeeper>();
            UI<Text>("BuildText", r.transform);
            return r;
        });
        var listCreator = new GameObject("BuildDataCreator");
        // Left inactive under BuildList in Build. Its rows are not created here.
        listCreator.SetActive(false);
        listCreator.transform.SetParent(s.BuildList.transform);
        // The room and floor yes buttons are the two button sets, and the list and material window
        // are the two panels.
        s.BuildCreator = listCreator.AddComponent<BuildDataCreator>()
            .Wire("_buildList", ScriptableObject.CreateInstance<BuildDataListScript>().Wire("_buildDataList", new[] { rankData }))
            .Wire("_buildPrefab", rowPrefab).Wire("_buildParent", s.BuildRows).Wire("_tempData", s.BuildTemp)
            .Wire("_buildButtonList", new[] { s.RoomButtons, s.FloorButtons }).Wire("_buildSetList", new[] { s.BuildList, s.MaterialWindow });

        // level up: the temp data, the button in the room window, the confirm window with its material check
        var levelTempGo = new GameObject("LevelUpTemp");
        // The three temp-data components share one object, and ProductTempData is the one the
        // button and confirm are wired to.
        var productTemp = levelTempGo.AddComponent<ProductTempData>();
        levelTempGo.AddComponent<CompositionProductTempData>(); levelTempGo.AddComponent<BuildLevelUpTempData>();
        s.LevelUpConfirm = Off(Rect("LevelUpConfirm", T, 1));
        // The level-up button opens the confirm window and hides the room window.
        levelUpButton.AddComponent<VisibleGameObject>().Wire("_visibleList", new[] { s.LevelUpConfirm }).Wire("_disableList", new[] { s.EnterManager });
        s.LevelUp = levelUpButton.AddComponent<EnterLevelUpButton>().Wire("_tempData", productTemp);
        var levelRows = Rect("LevelRows", s.LevelUpConfirm.transform, 1);
        levelRows.AddComponent<WindowContentDelete>();
        var levelPay = UI<Text>("LevelPayment", s.LevelUpConfirm.transform);
        // The same row prefab as the build panel, listed under the confirm's own rows, texts and
        // the shared bag.
        var compCreator = s.LevelUpConfirm.AddComponent<CompositionMaterialDataCreator>().Wire("_materialPrefab", row).Wire("_materialParent", levelRows)
            .Wire("_paymentText", levelPay).Wire("_goldText", UI<Text>("LevelGold", s.LevelUpConfirm.transform)).Wire("_bagHandler", bag).Wire("_tempData", productTemp);
        s.LevelUpConfirm.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { s.LevelUpConfirm });
        s.LevelUpConfirm.AddComponent<MaterialCheckButton>().Wire("_materialCreator", compCreator);
        // The level-up effect shows the same complete window and uses the menu guard.
        var levelEffect = new GameObject("BuildLevelUpEffect").AddComponent<BuildLevelUpEffect>().Wire("_completeWindow", s.BuildComplete).Wire("_menuGuard", s.MenuGuard);

        // move: the touch area with its markers, OK and cancel
        s.MarkHome = Rect("MoveMarkers", T, 1);
        // The markers are 81x100, the size of a one-slot room: 81 * 1 + 12 * 0.
        s.MarkFrom = Rect("MarkFrom", s.MarkHome.transform, new Vector2(81, 100));
        var fromImage = s.MarkFrom.AddComponent<Image>();
        s.MarkTo = Rect("MarkTo", s.MarkHome.transform, new Vector2(81, 100));
        s.OkMark = UI<Image>("OK", s.MarkTo.transform);
        // Three error marks sit under MarkTo alongside the OK mark.
        s.ErrorMarks = new[] { UI<Image>("Error1", s.MarkTo.transform), UI<Image>("Error2", s.MarkTo.transform), UI<Image>("Error3", s.MarkTo.transform) };
        // A hidden full-screen area like the build one. It takes the from and to taps of a move.
        var moveGo = Off(Rect("MoveTouchArea", T, new Vector2(100000, 100000)));
        moveGo.AddComponent<Image>();
        moveGo.AddComponent<FloorTouchDelegate>().Wire("_scaler", s.Display);
        moveGo.AddComponent<RoomTouchDelegate>().Wire("_scaler", s.Display);
        // Markers and their images are paired by index: MarkFrom with its image, MarkTo with the
        // OK mark.
        s.MoveArea = moveGo.AddComponent<MoveTouchArea>().Wire("_windowParentList", new[] { s.MarkFrom, s.MarkTo })
            .Wire("_windowList", new[] { fromImage, s.OkMark }).Wire("_errorList", s.ErrorMarks).Wire("_camera", cam);
        // The move menu hides the move area when it closes.
        var moveMenu = Rect("MoveMenu", T, 1);
        moveMenu.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { moveGo });
        // Both markers are wired to MarkHome as their parent.
        var moveCancel = moveMenu.AddComponent<MansionMoveCancelButton>().Wire("_parentList", new[] { s.MarkHome, s.MarkHome }).Wire("_windowList", new[] { s.MarkFrom, s.MarkTo });
        s.MoveOK = moveMenu.AddComponent<MansionMoveOKButton>().Wire("_touchArea", s.MoveArea).Wire("_cancelButton", moveCancel);

        // The rent updater is given the build, move and menu-close areas.
        var rentGo = new GameObject("HouseCoinUpdator");
        rentGo.AddComponent<HouseCoinUpdator>().Wire("_touchAreaList", new[] { buildGo, moveGo, closeGo });

        // the floor and room creators (one object), and the clouds
        var rooms = creator.AddComponent<MansionRoomCreator>()
            .Wire("_houseRoomList", new[] { house1, house2 }).Wire("_weaponRoomList", new[] { weapon1 }).Wire("_bigHouseRoomList", new[] { bigHouse1 })
            .Wire("_enterObjectList", new[] { mover.gameObject, enter, levelUpButton, s.LevelMax, moveGo, levelUpButton, moveButton,
                s.WindowImage.gameObject, s.TimeGauge, effects.gameObject, nameImage.gameObject, missionGo })
            .Wire("_windowList", new[] { s.ShopWindow }).Wire("_shopInfoList", new[] { weaponInfo })
            .Wire("_coinList", new[] { coinAnime.gameObject, rentGo, s.Collect.gameObject });
        // The cloud creator gets a big, a small and a normal cloud prefab, and uses the display
        // scale.
        var clouds = new GameObject("GameCloudCreator").AddComponent<GameCloudCreator>().Wire("_scaler", s.Display)
            .Wire("_cloudBigObject", Cloud("CloudBig")).Wire("_cloudSmallObject", Cloud("CloudSmall")).Wire("_cloudNormalObject", Cloud("CloudNormal"));
        // Four roof and four entrance prefabs are built, one per loop pass.
        var roofs = new List<GameObject>(); var entrances = new List<GameObject>();
        for (int i = 1; i <= 4; i++) { roofs.Add(Prefab("RoofTop", new Vector2(555, 108))); entrances.Add(Prefab("Entrance", new Vector2(555, 108))); }
        // The floor creator reaches the floor touch delegates of both the build and the move
        // areas.
        s.Floors = creator.AddComponent<MansionFloorCreator>().Wire("_floorObj", floorPrefab).Wire("_effectParent", Prefab("EffectParent", 1))
            .Wire("_oldmanParent", Prefab("OldmanParent", 1)).Wire("_cloudParent", Prefab("CloudParent", 1))
            .Wire("_entranceObjList", entrances).Wire("_roofTopObjList", roofs).Wire("_scaler", scaler).Wire("_buildEffCreator", effects)
            .Wire("_cloudCreator", clouds).Wire("_dFloorList", new[] { buildGo.GetComponent<FloorTouchDelegate>(), moveGo.GetComponent<FloorTouchDelegate>() });
        // Back-filled: Floors and rooms exist only now, after the components that need them were
        // built.
        background.Wire("_floorCreator", s.Floors);
        s.BuildYes.Wire("_floorCreator", s.Floors);
        s.BuildArea.Wire("_mansionCreator", rooms);
        s.LevelUpOK = s.LevelUpConfirm.AddComponent<MansionLevelUpConfirmButton>().Wire("_paymentText", levelPay).Wire("_tempData", productTemp)
            .Wire("_bagHandler", bag).Wire("_roomCreator", rooms).Wire("_missionClear", mission).Wire("_buildUpEffect", levelEffect)
            .Wire("_buildCompOKButton", s.BuildCompleteOK);
        // Activating the creator object lets its creators awake, with all the wiring in place.
        creator.SetActive(true);
        return s;
    }

    // ---- saved data ----
    public static void SaveRoom(int floor, int number, KIND kind, int level = 1, int updateTime = int.MaxValue)
    {
        // The room record is created and then saved. Call before the first frame so the creators
        // find it. The default updateTime is int.MaxValue.
        RoomSaveData.Instance.createRoomData(floor, number, level, kind, updateTime);
        RoomSaveData.Instance.Save();
    }

    // ---- reading the mansion ----
    public GameObject Top => Content.transform.GetChild(Content.transform.childCount - 1).gameObject;
    /// <summary>
    /// Floors are found by name under Top, the last child of Content.
    /// </summary>
    public GameObject Floor(int n) => Top.transform.Find("MansionFloor" + n).gameObject;
    /// <summary>
    /// Scans only the floor's direct children. Returns null when no room of type T has that number.
    /// </summary>
    public T RoomAt<T>(int floor, int number) where T : BaseMansionRoom
    {
        foreach (Transform t in Floor(floor).transform)
        {
            var r = t.GetComponent<T>();
            if (r && r.Number == number) return r;
        }
        return null;
    }

    /// <summary>A tap on the mansion: press and release the pointer at slot (0-5) of the floor, one frame each.</summary>
    public void TapSlot(int floor, int slot)
    {
        // The floor is split into six equal slots and the point is the centre of slot `slot`. For
        // a 555-wide floor, slot 0 lands 277.5 - 46.25 = 231.25 left of the floor's centre.
        var f = (RectTransform)Floor(floor).transform;
        var at = f.position + new Vector3(-f.sizeDelta.x / 2 + f.sizeDelta.x / 6 * (slot + 0.5f), 0);
        // The press and the release each get a frame, so handlers see pointer down and up
        // separately.
        Input.PressMouse(0, at);
        Engine.RunFrames(1);
        Input.ReleaseMouse(0);
        Engine.RunFrames(1);
    }

    // ---- prefabs ----
    static GameObject Room<T>(string name, KIND kind, int level, int width, GameObject next = null, MansionRoomLevelUpInfo info = null, int rent = 0, int space = 0)
        where T : BaseMansionRoom => Engine.Asset(() =>
    {
        // Rooms are 81 wide per slot plus 12 between slots: width 2 gives 162 + 12 = 174.
        var go = Rect(name + level, null, new Vector2(81 * width + 12 * (width - 1), 100));
        // Every room prefab starts at the floor's first slot position.
        go.transform.localPosition = new Vector2(ConstData.POS_X_START_FLOOR, ConstData.POS_Y_START_FLOOR);
        go.AddComponent<Image>();
        var room = go.AddComponent<T>().Wire("_level", level).Wire("_kind", kind).Wire("_width", width).Wire("_houseName", name);
        // Only houses get rent, the update interval, a hidden CoinLabel and the house animation,
        // which runs for up to 2 s.
        if (room is MansionHouseRoom house)
        {
            house.Wire("_rent", rent).Wire("_updateTimeSpace", space);
            Rect("CoinLabel", go.transform, 1).SetActive(false);
            go.AddComponent<MansionHouseAnimation>().Wire("_animation", go.AddComponent<Animator>()).Wire("_animeName", "HouseAnime").Wire("_startMaxTime", 2f);
        }
        go.AddComponent<MansionEnterWindowChanger>(); go.AddComponent<MansionEnterAccessor>(); go.AddComponent<MansionMoveAccessor>();
        // Null `info` and `next` mark the top level: no level-up info and no room to become.
        go.AddComponent<MansionLevelUpAccessor>().Wire("_levelUpInfo", info).Wire("_levelUpRoomObject", next);
        // The alert image starts fully transparent.
        UI<Image>("AlertImage", go.transform).color = new Color(1, 0, 0, 0);
        return go;
    });

    /// <summary>
    /// A blueprint ties a room prefab and kind to its money and material costs.
    /// </summary>
    static BuildData Blueprint(string info, GameObject room, KIND kind, int money, params BuildData.BuildMaterialData[] needs) =>
        ScriptableObject.CreateInstance<BuildData>().Wire("_info", info).Wire("_roomObject", room).Wire("_detailKind", kind).Wire("_money", money).Wire("_materialList", needs);

    /// <summary>
    /// Works for both material-need types, each set to the material and the number needed.
    /// </summary>
    static T Need<T>(GameObject material, int num) where T : new() => new T().Wire("_material", material).Wire("_needNum", num);

    /// <summary>
    /// Every mansion item costs 10.
    /// </summary>
    static GameObject Item<T>(string name, ConstData.ITEM_KIND kind) where T : BaseItemStats =>
        Engine.Asset(() => new GameObject(name).AddComponent<T>().Wire("_name", name).Wire("_itemKind", kind).Wire("_cost", 10).gameObject);

    static GameObject Cloud(string name) => Engine.Asset(() => { var c = Rect(name, null, new Vector2(120, 60)); c.AddComponent<GameCloud>(); return c; });

    /// <summary>
    /// Square Image prefab, size x size.
    /// </summary>
    static GameObject Prefab(string name, float size) => Prefab(name, new Vector2(size, size));
    static GameObject Prefab(string name, Vector2 size) => Engine.Asset(() => { var p = Rect(name, null, size); p.AddComponent<Image>(); return p; });

    /// <summary>
    /// Two clips named from `clip`: the name itself, then with "2" appended.
    /// </summary>
    static SoundPlayer Sound(AudioSource source, string clip) =>
        source.gameObject.AddComponent<SoundPlayer>().Wire("_audioSource", source).Wire("_clipList", new[] { AudioClip.Create(clip, 1), AudioClip.Create(clip + "2", 1) });

    static GameObject Off(GameObject go) { go.SetActive(false); return go; }
    static GameObject Rect(string name, Transform parent, float size) => Rect(name, parent, new Vector2(size, size));
    /// <summary>
    /// Adds a RectTransform sized `size` and parents it only when a parent is given, so a null
    /// parent leaves a root object.
    /// </summary>
    public static GameObject Rect(string name, Transform parent, Vector2 size)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.AddComponent<RectTransform>().sizeDelta = size;
        return go;
    }

    /// <summary>
    /// Every such node is 100x40, and the component added to it is returned.
    /// </summary>
    static T UI<T>(string name, Transform parent) where T : Component => Rect(name, parent, new Vector2(100, 40)).AddComponent<T>();
}
