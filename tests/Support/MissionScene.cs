/*
 * Builds test scenes for the mission, achievement and rank-change windows out of plain
 * GameObjects, filling each component's fields by the names given to chained Wire calls.
 * MissionScene.Build creates the shared managers through BuildCommon, then the mission row prefab
 * and window, the MissionClear object, the tutorial and the rank-up window, and keeps handles that
 * accessors such as Row, NumText and Stamp read afterwards. AchievementScene reuses BuildCommon
 * and adds the achievement creator, updator and row prefab. RankChangeScene calls
 * MissionScene.Build with its own build list and adds a small mansion and the rank counter.
 * Objects whose components must see their wired fields when they wake are created inactive and
 * switched on only after wiring.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RK = ConstData.ROOM_KIND;

/// <summary>The main scene's mission, rank-up and tutorial parts: InitData, PlayerStats with its labels, the BGM, SE and
/// fade managers, the mission window (MissionCreator, the row prefab with its ClearImage stamp), the MissionClear object,
/// MissionAllClear, the rank-up window and GameTutorialManager with its six actors and the menu buttons.</summary>
public class MissionScene
{
    public MissionRankList Ranks;
    public GameObject Window, AnimeParent, LastMessage, ClearObject, RankUpWindow, MissionLabel, BuildLabel;
    public MissionTempData Temp;
    public MissionClear Clear;
    public MissionCloseButton Close;
    public RankUp RankUp;
    public Text RankText;
    public AudioSource Bgm, Se;
    public GameTutorialManager Tutorial;
    /// <summary>
    /// Filled by AddActor in call order, so it holds Welcome, Mission, Build, Dungeon, Return,
    /// RankUp; calling BuildTutorial again would append a second set.
    /// </summary>
    public List<BaseTutorialActor> Actors = new List<BaseTutorialActor>();
    /// <summary>
    /// Mission, Build, Dungeon and Bag buttons in that order, handed to GameTutorialManager as
    /// _menuButtonList.
    /// </summary>
    public List<Button> MenuButtons = new List<Button>();
    public Button BuildableClose, BuildHouse;
    public FadeManager Fade;

    /// <summary>
    /// The parent is set before SetActive, so active false makes the object itself inactive, and an
    /// inactive parent keeps it hidden even when active is true, as with the rows and buttons under
    /// the closed windows. Components added to an object that is inactive in the hierarchy do not
    /// get Awake until it becomes active.
    /// </summary>
    public static GameObject Obj(string name, Component parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// With an active parent or none, Unity runs the component's Awake inside AddComponent, before
    /// any Wire call chained after Ui; parts that need their fields in Awake are added to objects
    /// built inactive instead.
    /// </summary>
    public static T Ui<T>(string name, Component parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    public static T Mission<T>(BaseMissionData.MISSION_KIND kind, int max, RK room = 0, int level = 0, GameObject material = null) where T : BaseMissionData
    {
        // Every mission gets its info text, kind and target count; the info is the kind and the
        // room joined by a space, so Mission<T>(k, 3, RK.WEAPON) gives k then WEAPON with max 3.
        var m = ScriptableObject.CreateInstance<T>().Wire("_info", kind + " " + room).Wire("_missionKind", kind).Wire("_maxNum", max);
        // Collect missions keep the material prefab in _material and every other type keeps room
        // in _detailKind; casting to object gives both branches of the conditional one type,
        // boxing the room value.
        m.Wire(m is CollectMissionData ? "_material" : "_detailKind", m is CollectMissionData ? (object)material : room);
        // Only LevelUpMissionData also gets _targetLevel; level is ignored for the other types.
        return m is LevelUpMissionData ? m.Wire("_targetLevel", level) : m;
    }

    public static MissionRankList RankList(params BaseMissionData[][] ranks)
    {
        var rows = new List<MissionRankList.MissionListData>();
        // Rank numbers come from argument position: the first array becomes rank 1, the second
        // rank 2; no arguments give an empty list.
        for (int i = 0; i < ranks.Length; i++) rows.Add(new MissionRankList.MissionListData().Wire("_rank", i + 1).Wire("_missionList", ranks[i]));
        return ScriptableObject.CreateInstance<MissionRankList>().Wire("_missionRankList", rows);
    }

    /// <summary>The build list asset, ranks 1, 2, ... in order.</summary>
    public static BuildDataListScript BuildRanks(params BuildData[][] ranks)
    {
        var rows = new List<BuildDataListScript.BuildRankData>();
        // Rows are numbered by position as in RankList, each keeping the array passed for it.
        for (int i = 0; i < ranks.Length; i++) rows.Add(new BuildDataListScript.BuildRankData().Wire("_rank", i + 1).Wire("_buildList", ranks[i]));
        return ScriptableObject.CreateInstance<BuildDataListScript>().Wire("_buildDataList", rows);
    }

    /// <summary>
    /// Sets up the managers the mission and achievement scenes share: InitData, the HUD, a looping
    /// BGM source that is already playing when BGMManager receives it, and an SE source whose
    /// SEManager gets two clips, hanko then sound_rankup, in that order. SoundManager is wired to
    /// that same SEManager, and Fade keeps the FadeManager for tests.
    /// </summary>
    public void BuildCommon()
    {
        new GameObject("InitData").AddComponent<InitData>();
        PlayerHud.Build();
        Bgm = Ui<AudioSource>("BGMManager");
        Bgm.clip = AudioClip.Create("bgm", 10);
        Bgm.loop = true;
        Bgm.Play();
        Bgm.gameObject.AddComponent<BGMManager>().Wire("_audioSource", Bgm);
        Se = Ui<AudioSource>("SEManager");
        var se = Se.gameObject.AddComponent<SEManager>().Wire("_audioSource", Se)
            .Wire("_clipList", new[] { AudioClip.Create("hanko", 1), AudioClip.Create("sound_rankup", 1) });
        Ui<SoundManager>("SoundManager").Wire("_managerSE", se);
        Fade = Ui<FadeManager>("FadeManager");
    }

    /// <summary>The windows are built closed: the test opens them (SetActive) as the menu button does. The MissionClear
    /// object is active at the start (its Awake runs), checks once a frame later and hides itself.</summary>
    public static MissionScene Build(MissionRankList ranks, BuildDataListScript builds = null, MaterialBagList bag = null)
    {
        // Ranks is kept so AddObserver can wire its observer to the same list MissionCreator and
        // MissionClear use.
        var s = new MissionScene { Ranks = ranks };
        s.BuildCommon();
        s.MissionLabel = Obj("MissionAttentionLabel");
        s.BuildLabel = Obj("BuildAttentionLabel");
        // The row prefab: MissionRealData on the root, the hidden ClearImage stamp whose
        // EffectAnimation plays Hanko only when started and is not destroyed when done, and the
        // two texts. NumText and Stamp find these children by name, so renaming them here breaks
        // those accessors.
        var row = Engine.Asset(() =>
        {
            var root = Obj("Mission");
            var real = root.AddComponent<MissionRealData>();
            var image = Obj("ClearImage", root.transform, false);
            image.AddComponent<EffectAnimation>().Wire("_animator", image.AddComponent<Animator>())
                .Wire("_animeName", "Hanko").Wire("_enableStart", false).Wire("_destoryOK", false);
            image.AddComponent<MissionClearImageAccessor>().Wire("_realData", real);
            Ui<Text>("MissionText", root.transform);
            Ui<Text>("MissionNumText", root.transform);
            return root;
        });

        // Window is inactive, so MissionCreator and VisibleGameObject added below wake only once
        // it is opened, by which time their fields are wired.
        s.Window = Obj("MissionWindow", null, false);
        s.AnimeParent = Obj("AnimeParent", s.Window.transform);
        s.LastMessage = Obj("LastMessage", s.Window.transform);
        s.Temp = Ui<MissionTempData>("MissionTempData");
        s.Window.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { s.MissionLabel });
        s.Window.AddComponent<MissionCreator>().Wire("_rankList", ranks).Wire("_missionPrefab", row).Wire("_missionParent", Obj("MissionParent", s.Window.transform))
            .Wire("_tempData", s.Temp).Wire("_lastMessage", s.LastMessage).Wire("_animeParent", s.AnimeParent);
        // The close button sits under the window and lists the window in _disableList; its
        // MissionCloseButton shares AnimeParent with MissionCreator.
        s.Close = Ui<VisibleGameObject>("MissionCloseButton", s.Window.transform).Wire("_disableList", new[] { s.Window })
            .gameObject.AddComponent<MissionCloseButton>().Wire("_animeParent", s.AnimeParent);

        // MissionClear starts inactive so the three mission-kind clear components, MissionClear
        // and VisibleGameObject are all wired before they wake; its _disableList names the clear
        // object itself.
        var clear = s.ClearObject = Obj("MissionClear", null, false);
        clear.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { clear });
        clear.AddComponent<BuildMissionClear>();
        // bag may be null when a test has no collect missions; it is passed on as given.
        clear.AddComponent<CollectMissionClear>().Wire("_materialBag", bag);
        clear.AddComponent<LevelUpMissionClear>();
        s.Clear = clear.AddComponent<MissionClear>().Wire("_rankList", ranks).Wire("_missionWindow", s.Window)
            .Wire("_tempData", s.Temp).Wire("_missionAttentionLabel", s.MissionLabel);

        // BuildTutorial must come first: it assigns s.Tutorial, which RankUp receives as
        // _tutorialManager just below.
        s.BuildTutorial();
        s.RankUpWindow = Obj("RankUpWindow", null, false);
        s.RankText = Ui<Text>("RankText", s.RankUpWindow.transform);
        // Without a builds argument RankUp gets a two-rank list whose ranks both hold this one
        // empty BuildData.
        var b = ScriptableObject.CreateInstance<BuildData>();
        s.RankUp = s.RankUpWindow.AddComponent<RankUp>().Wire("_txtRank", s.RankText).Wire("_tutorialManager", s.Tutorial)
            .Wire("_buildAttentionLabel", s.BuildLabel).Wire("_missionAttentionLabel", s.MissionLabel)
            .Wire("_buildScriptable", builds ?? BuildRanks(new[] { b }, new[] { b }));
        Ui<MissionAllClear>("MissionAllClear").Wire("_missionClear", clear).Wire("_missionWindow", s.Window)
            .Wire("_rankUpWindow", s.RankUpWindow).Wire("_tempData", s.Temp);
        // Activated last, once every object the clear components refer to exists and is wired.
        clear.SetActive(true);
        return s;
    }

    /// <summary>The level-up watcher the scene holds beside the mission window.</summary>
    public void AddObserver() => Ui<BuildLevelUpMissionObserver>("Observer").Wire("_tempData", Temp).Wire("_rankList", Ranks)
        .Wire("_missionClear", Clear).Wire("_missionWindow", Window);

    /// <summary>GameTutorialManager (built inactive) with the menu buttons and the actors [Welcome, Mission, Build,
    /// Dungeon, Return, RankUp], two messages each; the Build actor has six, its button states naming steps 0..4.</summary>
    public void BuildTutorial()
    {
        var menu = Obj("Menu");
        foreach (var name in new[] { "MenuMissionButton", "MenuBuildButton", "MenuDungeonButton", "MenuBagButton" })
            MenuButtons.Add(Ui<Button>(name, menu.transform));
        BuildableClose = Ui<Button>("BuildableCloseButton");
        BuildHouse = Ui<Button>("BuildHouseButton");
        // The manager's object stays inactive here, so GameTutorialManager, added after all six
        // actors, has not woken yet.
        var go = Obj("GameTutorialManager", null, false);
        AddActor<GameTutorialWelcomeActor>(2);
        AddActor<GameTutorialMissionActor>(2);
        // BuildDataCreator hands the house button over when it lists the builds.
        AddActor<GameTutorialBuildActor>(6).Wire("_buildableCloseButton", BuildableClose).BuildHouseButton = BuildHouse;
        AddActor<GameTutorialDungeonActor>(2);
        AddActor<GameTutorialReturnActor>(2);
        AddActor<GameTutorialRankUpActor>(2);
        // Must follow every AddActor call, since _tutorialList is the Actors list those calls
        // fill.
        Tutorial = go.AddComponent<GameTutorialManager>().Wire("_menuButtonList", MenuButtons).Wire("_tutorialList", Actors);
    }

    /// <summary>
    /// Each actor is an active object named after its type, with children Message0 up to one below
    /// messages, all inactive; six messages give Message0 to Message5. The actor is added to Actors
    /// and returned so the caller can keep wiring it.
    /// </summary>
    T AddActor<T>(int messages) where T : BaseTutorialActor
    {
        var actor = Ui<T>(typeof(T).Name);
        var list = new List<GameObject>();
        for (int i = 0; i < messages; i++) list.Add(Obj("Message" + i, actor, false));
        Actors.Add(actor.Wire("_messageManagerList", list));
        return actor;
    }

    /// <summary>Taps through every message of the actor (the message buttons call nextTutorial).</summary>
    public static void Finish(BaseTutorialActor actor)
    {
        while (!actor.FinishTutorial) actor.nextTutorial();
    }

    /// <summary>
    /// Rows come from MissionTempData's TempDataList in the order MissionCreator stored them; the
    /// three accessors below go through it.
    /// </summary>
    public GameObject Row(int i) => Temp.TempDataList[i];
    public MissionSaveData.MissionData Data(int i) => Row(i).GetComponent<MissionRealData>().MissionData;
    /// <summary>
    /// Transform.Find with a plain name searches direct children only, so this depends on
    /// MissionNumText sitting right under the row root, as the prefab puts it.
    /// </summary>
    public string NumText(int i) => Row(i).transform.Find("MissionNumText").GetComponent<Text>().text;
    public GameObject Stamp(int i) => Row(i).transform.Find("ClearImage").gameObject;

    /// <summary>The stamps' clip has played out: its animation event.</summary>
    public void EndStamps()
    {
        // Each child of AnimeParent must carry an EffectAnimation, otherwise GetComponent returns
        // null and the call throws.
        foreach (Transform t in AnimeParent.transform) t.GetComponent<EffectAnimation>().endEffectAnimation();
    }

    /// <summary>A material prefab and the material bag (with its ItemList) that can hold it.</summary>
    public static MaterialBagList MaterialBag(out GameObject material)
    {
        // The same prefab is both the test's material, returned through out, and the only entry of
        // the bag's ItemList.
        var m = material = Engine.Asset(() => Obj("Wood"));
        m.AddComponent<MaterialStatus>().Wire("_name", "Wood");
        var items = ScriptableObject.CreateInstance<ItemList>().Wire("_materialList", new[] { m });
        return ScriptableObject.CreateInstance<MaterialBagList>().Wire("_itemList", items).Wire("_kind", BagList.ITEM_KIND.MATERIAL);
    }

    /// <summary>
    /// detail is appended after the count with no separator, and a null detail adds nothing, so
    /// kind K with num 5 gives K, a space and 5. Presents default to 100 coins.
    /// </summary>
    public static AchievementList.AchievementData Achievement(AchievementList.ACHIEVEMENT_KIND kind, int num, string detail = null,
        AchievementList.PRESENT_KIND present = AchievementList.PRESENT_KIND.COIN, int presentNum = 100, GameObject presentObj = null) =>
        new AchievementList.AchievementData().Wire("_discription", kind + " " + num + detail).Wire("_achieveKind", kind)
            .Wire("_achieveDetailKind", detail).Wire("_achieveNum", num).Wire("_presentKind", present)
            .Wire("_presentNum", presentNum).Wire("_presentObj", presentObj);
}

/// <summary>The achievement parts: the save creator, the clear updator with its assistant and label, and the list window
/// (AchievementCreator with its row prefab, its content emptied on close by WindowContentDelete) with the bag.</summary>
public class AchievementScene
{
    public GameObject Window, Parent, Label, PresentWindow;
    public Text PresentText;
    public MaterialBagList Bag;

    public static AchievementScene Build(AchievementList list, MaterialBagList bag)
    {
        // Bag is only stored for the test; the creator gets it through BagHandler below.
        var s = new AchievementScene { Bag = bag };
        // A throwaway MissionScene is used only for BuildCommon's managers; the objects it creates
        // stay in the scene.
        new MissionScene().BuildCommon();
        MissionScene.Ui<AchievementSaveCreator>("AchievementSaveCreator").Wire("_achievementList", list);
        s.Label = MissionScene.Obj("AttentionLabel");
        // The assistant and the updator share one object, and the updator is wired to that
        // assistant as _astClearUpdate.
        var updator = MissionScene.Ui<AchievementClearUpdateAssistant>("AchievementClearUpdator");
        updator.gameObject.AddComponent<AchievementClearUpdator>().Wire("_achieveList", list)
            .Wire("_astClearUpdate", updator).Wire("_attentionLabelList", new[] { s.Label });
        // Both AchieveImageChanger components of a row get these three sprites in this order.
        var sprites = new[] { Sprite.Create("Still"), Sprite.Create("Clear"), Sprite.Create("GetPresent") };
        // Row prefab: children are parented to temp, which is on the root, so they are direct
        // children the accessors find by name; ClearImageOn is nested under ClearImageOff,
        // PresentReserveImage starts hidden under PresentImage, and the present button is switched
        // off after wiring.
        var row = Engine.Asset(() =>
        {
            var root = MissionScene.Ui<Image>("AchievementRow").gameObject;
            var temp = root.AddComponent<AchievementTempData>();
            var changer = root.AddComponent<AchieveImageChanger>().Wire("_changeImageList", sprites);
            MissionScene.Ui<Text>("DescriptionText", temp);
            MissionScene.Ui<Text>("PresentNameText", temp);
            MissionScene.Obj("ClearImageOn", MissionScene.Obj("ClearImageOff", temp).transform);
            var reserve = MissionScene.Obj("PresentReserveImage", MissionScene.Ui<Image>("PresentImage", temp), false);
            var line = MissionScene.Ui<Image>("LineImage", temp).gameObject.AddComponent<AchieveImageChanger>().Wire("_changeImageList", sprites);
            var button = MissionScene.Ui<Button>("PresentButton", temp).gameObject;
            button.AddComponent<AchievementDataButton>().Wire("_tempData", temp).Wire("_changerList", new[] { changer, line }).Wire("_reservedImage", reserve);
            button.SetActive(false);
            return root;
        });
        // EquipmentBagHandler, MultipleBagHandler and the BagHandler added for the creator all
        // share this object.
        var bags = MissionScene.Ui<EquipmentBagHandler>("BagHandler").gameObject;
        bags.AddComponent<MultipleBagHandler>();
        s.Window = MissionScene.Obj("AchievementWindow", null, false);
        s.Parent = MissionScene.Ui<WindowContentDelete>("Content", s.Window.transform).gameObject;
        s.PresentWindow = MissionScene.Obj("PresentWindow", null, false);
        s.PresentText = MissionScene.Ui<Text>("PresentText", s.PresentWindow.transform);
        var thumbs = new List<Sprite>();
        foreach (var k in new[] { "Coin", "Weapon", "Armor", "Tool", "Material" }) thumbs.Add(Sprite.Create(k));
        // _bagList has four slots and only index 3 holds the bag; the five thumbnails run Coin,
        // Weapon, Armor, Tool, Material.
        s.Window.AddComponent<AchievementCreator>().Wire("_achievementList", list).Wire("_prefab", row).Wire("_parent", s.Parent)
            .Wire("_bagHandler", bags.AddComponent<BagHandler>().Wire("_bagList", new BagList[] { null, null, null, bag }))
            .Wire("_itemThumbnailList", thumbs).Wire("_presentWindow", s.PresentWindow).Wire("_presentText", s.PresentText);
        return s;
    }

    /// <summary>
    /// Rows are the children of Content in sibling order; Description and Button rely on the
    /// prefab's child names.
    /// </summary>
    public Transform Row(int i) => Parent.transform.GetChild(i);
    public string Description(int i) => Row(i).Find("DescriptionText").GetComponent<Text>().text;
    public AchievementDataButton Button(int i) => Row(i).Find("PresentButton").GetComponent<AchievementDataButton>();
}

/// <summary>The rank-change window on the mission scene: two counter digits (ones first) with their buttons, the over
/// check and the OK button, and a minimal mansion for it to rebuild: MansionFloorCreator with MansionRoomCreator,
/// MansionDataKeeper, the top image as the floors' parent, room prefabs whose level-up chain gives their top level.
/// These mansion parts overlap MansionScene (the mansion helper's).</summary>
public class RankChangeScene
{
    public MissionScene Missions;
    public Text Ones, Tens;
    public RankChangeCounterButton OnesButton, TensButton;
    public RankChangeOKButton Ok;
    public GameObject Window, TopImage;

    /// <summary>
    /// Each room carries its kind and width; with accessor on, a MansionLevelUpAccessor points at
    /// the next level's room, and a null next leaves it with none.
    /// </summary>
    static GameObject Room<T>(string name, RK kind, int width, GameObject next = null, bool accessor = true) where T : BaseMansionRoom
    {
        var room = MissionScene.Ui<T>(name).Wire("_kind", kind).Wire("_width", width).gameObject;
        if (accessor) room.AddComponent<MansionLevelUpAccessor>().Wire("_levelUpRoomObject", next);
        return room;
    }

    static BuildData Build(RK kind, GameObject room) => ScriptableObject.CreateInstance<BuildData>().Wire("_detailKind", kind).Wire("_roomObject", room);

    /// <summary>Builds: rank 1 a weapon shop (levels 1-2), rank 2 a floor and a tool shop two wide, rank 3 an armour shop.</summary>
    public static RankChangeScene Build(MissionRankList ranks, int buildLevel)
    {
        // The locals are assigned inside the lambda and read right after Engine.Asset returns, so
        // they hold the rooms only once the lambda has run.
        GameObject weapon1 = null, weapon2 = null, tool = null, armor = null, floor = null;
        var parts = Engine.Asset(() =>
        {
            // Weapon2 is created before Weapon1 so Weapon1's accessor can point at it, chaining
            // level 1 to level 2.
            weapon2 = Room<MansionWeaponRoom>("Weapon2", RK.WEAPON, 1);
            weapon1 = Room<MansionWeaponRoom>("Weapon1", RK.WEAPON, 1, weapon2);
            tool = Room<MansionToolRoom>("Tool1", RK.TOOL, 2, accessor: false);
            armor = Room<MansionArmorRoom>("Armor1", RK.ARMOR, 1);
            floor = Room<MansionFloor>("Floor", RK.FLOOR, 0, accessor: false);
            floor.AddComponent<Image>();
            var list = new List<GameObject>();
            // Twelve placeholder parts; the floor creator takes parts 0-2 as parents, 0-3 as
            // entrances and 4-7 as roof tops, while the room creator gets all twelve.
            for (int i = 0; i < 12; i++) list.Add(MissionScene.Obj("Part" + i));
            return list;
        });
        var builds = MissionScene.BuildRanks(new[] { Build(RK.WEAPON, weapon1) }, new[] { Build(RK.FLOOR, floor), Build(RK.TOOL, tool) },
            new[] { Build(RK.ARMOR, armor) });
        // The mission scene is built with this build list, so RankUp and the OK button share it.
        var s = new RankChangeScene { Missions = MissionScene.Build(ranks, builds) };

        MissionScene.Ui<MansionDataKeeper>("MansionDataKeeper");
        s.TopImage = MissionScene.Obj("TopImage");
        // TopImage starts with one child, OldFloor, before any floor is built under it.
        MissionScene.Obj("OldFloor", s.TopImage.transform);
        // Mansion stays inactive until both creators are wired.
        var mansion = MissionScene.Obj("Mansion", null, false);
        mansion.AddComponent<MansionRoomCreator>().Wire("_weaponRoomList", new[] { weapon1, weapon2 }).Wire("_toolRoomList", new[] { tool })
            .Wire("_armorRoomList", new[] { armor }).Wire("_enterObjectList", parts);
        var floors = mansion.AddComponent<MansionFloorCreator>().Wire("_floorObj", floor).Wire("_effectParent", parts[0])
            .Wire("_oldmanParent", parts[1]).Wire("_cloudParent", parts[2]).Wire("_entranceObjList", parts.GetRange(0, 4))
            .Wire("_roofTopObjList", parts.GetRange(4, 4)).Wire("_scaler", MissionScene.Ui<CanvasScaler>("Canvas"))
            .Wire("_buildEffCreator", MissionScene.Ui<BuildEffectCreator>("BuildEffect"))
            .Wire("_cloudCreator", MissionScene.Obj("Clouds", null, false).AddComponent<GameCloudCreator>());
        // Activating after wiring lets the room and floor creators wake with their lists and
        // parents set.
        mansion.SetActive(true);

        s.Window = MissionScene.Obj("RankChangeWindow");
        var over = s.Window.AddComponent<RankChangeCounterOver>().Wire("_missionList", ranks);
        s.Ones = MissionScene.Ui<Text>("Ones", s.Window.transform);
        s.Tens = MissionScene.Ui<Text>("Tens", s.Window.transform);
        // The counter starts at 01: Ones reads 1 and Tens 0, and the list below puts the ones
        // digit first.
        s.Ones.text = "1";
        s.Tens.text = "0";
        over.Wire("_counterTextList", new[] { s.Ones, s.Tens });
        // Each digit's button edits its own text and reports to the shared RankChangeCounterOver.
        s.OnesButton = s.Ones.gameObject.AddComponent<RankChangeCounterButton>().Wire("_digitText", s.Ones).Wire("_counterOver", over);
        s.TensButton = s.Tens.gameObject.AddComponent<RankChangeCounterButton>().Wire("_digitText", s.Tens).Wire("_counterOver", over);
        // The OK button closes the window through VisibleGameObject and takes the rank list, the
        // build list, the mission scene's MissionCreator, the floor creator and buildLevel.
        s.Ok = MissionScene.Ui<VisibleGameObject>("RankChangeOKButton", s.Window.transform).Wire("_disableList", new[] { s.Window })
            .gameObject.AddComponent<RankChangeOKButton>().Wire("_counterOver", over).Wire("_missionList", ranks).Wire("_buildList", builds)
            .Wire("_missionCreator", s.Missions.Window.GetComponent<MissionCreator>()).Wire("_floorCreator", floors).Wire("_buildLevel", buildLevel);
        // BackgroundCreator hands the top background to both at its Start.
        s.Ok.TopImage = s.TopImage;
        floors.Parent = s.TopImage;
        return s;
    }
}
