using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The main scene's mission, rank-up and tutorial parts: InitData, PlayerStats with its labels, the BGM and
/// SE managers, the mission window (MissionCreator, the row prefab), the MissionClear helper object, MissionAllClear,
/// BuildLevelUpMissionObserver, the rank-up window and GameTutorialManager with its six actors.</summary>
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
    public List<BaseTutorialActor> Actors = new List<BaseTutorialActor>();
    public List<Button> MenuButtons = new List<Button>();
    public Button BuildableClose, BuildHouse;
    public FadeManager Fade;

    /// <summary>The save classes keep their last JSON text in a static string, which GameTest's reset leaves: a new
    /// start of the player begins with it empty.</summary>
    public static void ForgetSaveTexts()
    {
        foreach (var t in typeof(BaseSaveData).Assembly.GetTypes())
            if (t.IsSubclassOf(typeof(BaseSaveData)))
                t.GetField("_jsonText", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)?.SetValue(null, string.Empty);
    }

    public static T Ui<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    public static T Mission<T>(BaseMissionData.MISSION_KIND kind, int max, ConstData.ROOM_KIND room = 0, int level = 0, GameObject material = null) where T : BaseMissionData
    {
        var m = ScriptableObject.CreateInstance<T>().Wire("_info", kind + " " + room).Wire("_missionKind", kind).Wire("_maxNum", max);
        m.Wire(m is CollectMissionData ? "_material" : "_detailKind", m is CollectMissionData ? (object)material : room);
        if (m is LevelUpMissionData) m.Wire("_targetLevel", level);
        return m;
    }

    public static MissionRankList RankList(params BaseMissionData[][] ranks)
    {
        var rows = new List<MissionRankList.MissionListData>();
        for (int i = 0; i < ranks.Length; i++)
            rows.Add(new MissionRankList.MissionListData().Wire("_rank", i + 1).Wire("_missionList", ranks[i]));
        return ScriptableObject.CreateInstance<MissionRankList>().Wire("_missionRankList", rows);
    }

    /// <summary>One rank group per entry, each holding that many empty BuildData assets.</summary>
    public static BuildDataListScript BuildList(params int[] buildsPerRank)
    {
        var rows = new List<BuildDataListScript.BuildRankData>();
        for (int i = 0; i < buildsPerRank.Length; i++)
        {
            var builds = new List<ScriptableObject>();
            for (int j = 0; j < buildsPerRank[i]; j++) builds.Add(ScriptableObject.CreateInstance<BuildData>());
            rows.Add(new BuildDataListScript.BuildRankData().Wire("_rank", i + 1).Wire("_buildList", builds));
        }
        return ScriptableObject.CreateInstance<BuildDataListScript>().Wire("_buildDataList", rows);
    }

    /// <summary>InitData, PlayerStats with its labels, BGMManager (playing) and SoundManager with the two clips.</summary>
    public void BuildCommon()
    {
        new GameObject("InitData").AddComponent<InitData>();
        var stats = new GameObject("PlayerStats");
        stats.AddComponent<Canvas>();
        var ps = stats.AddComponent<PlayerStats>();
        ps._playerHPGauge = Ui<Image>("HPGauge", stats.transform);
        ps._playerHPNum = Ui<Text>("HPNum", stats.transform);
        ps._playerHealTime = Ui<Text>("HealTime", stats.transform);
        ps._playerRankNum = Ui<Text>("RankNum", stats.transform);
        ps._playerCoinNum = Ui<Text>("CoinNum", stats.transform);
        Bgm = Ui<AudioSource>("BGMManager");
        Bgm.clip = AudioClip.Create("bgm", 10);
        Bgm.loop = true;
        Bgm.Play();
        Bgm.gameObject.AddComponent<BGMManager>().Wire("_audioSource", Bgm);
        Se = Ui<AudioSource>("SEManager");
        var se = Se.gameObject.AddComponent<SEManager>().Wire("_audioSource", Se)
            .Wire("_clipList", new[] { AudioClip.Create("hanko", 1), AudioClip.Create("sound_rankup", 1) });
        new GameObject("SoundManager").AddComponent<SoundManager>().Wire("_managerSE", se);
        Fade = new GameObject("FadeManager").AddComponent<FadeManager>();
    }

    /// <summary>The mission parts, all built inactive: the test opens the window (SetActive) as the menu button does.
    /// The MissionClear object is built active (its Awake runs), does its first check next frame and hides itself.</summary>
    public static MissionScene Build(MissionRankList ranks, BuildDataListScript builds = null, MaterialBagList bag = null)
    {
        var s = new MissionScene { Ranks = ranks };
        s.BuildCommon();
        s.MissionLabel = new GameObject("MissionAttentionLabel");
        s.BuildLabel = new GameObject("BuildAttentionLabel");

        var row = Engine.Asset(() =>
        {
            var root = new GameObject("Mission");
            var real = root.AddComponent<MissionRealData>();
            var image = new GameObject("ClearImage");
            image.transform.SetParent(root.transform);
            image.SetActive(false);
            var effect = image.AddComponent<EffectAnimation>().Wire("_animator", image.AddComponent<Animator>())
                .Wire("_animeName", "Hanko").Wire("_enableStart", false).Wire("_destoryOK", false);
            image.AddComponent<MissionClearImageAccessor>().Wire("_realData", real);
            Ui<Text>("MissionText", root.transform);
            Ui<Text>("MissionNumText", root.transform);
            return root;
        });

        s.Window = new GameObject("MissionWindow");
        s.Window.SetActive(false);
        var parent = new GameObject("MissionParent");
        parent.transform.SetParent(s.Window.transform);
        s.AnimeParent = new GameObject("AnimeParent");
        s.AnimeParent.transform.SetParent(s.Window.transform);
        s.LastMessage = new GameObject("LastMessage");
        s.LastMessage.transform.SetParent(s.Window.transform);
        s.Temp = new GameObject("MissionTempData").AddComponent<MissionTempData>();
        s.Window.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { s.MissionLabel });
        s.Window.AddComponent<MissionCreator>().Wire("_rankList", ranks).Wire("_missionPrefab", row)
            .Wire("_missionParent", parent).Wire("_tempData", s.Temp).Wire("_lastMessage", s.LastMessage).Wire("_animeParent", s.AnimeParent);
        var close = new GameObject("MissionCloseButton");
        close.transform.SetParent(s.Window.transform);
        close.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { s.Window });
        s.Close = close.AddComponent<MissionCloseButton>().Wire("_animeParent", s.AnimeParent);

        s.ClearObject = new GameObject("MissionClear");
        s.ClearObject.SetActive(false);
        s.ClearObject.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { s.ClearObject });
        s.ClearObject.AddComponent<BuildMissionClear>();
        s.ClearObject.AddComponent<CollectMissionClear>().Wire("_materialBag", bag);
        s.ClearObject.AddComponent<LevelUpMissionClear>();
        s.Clear = s.ClearObject.AddComponent<MissionClear>().Wire("_rankList", ranks).Wire("_missionWindow", s.Window)
            .Wire("_tempData", s.Temp).Wire("_missionAttentionLabel", s.MissionLabel);

        s.BuildTutorial();
        s.RankUpWindow = new GameObject("RankUpWindow");
        s.RankUpWindow.SetActive(false);
        s.RankText = Ui<Text>("RankText", s.RankUpWindow.transform);
        s.RankUp = s.RankUpWindow.AddComponent<RankUp>().Wire("_txtRank", s.RankText).Wire("_tutorialManager", s.Tutorial)
            .Wire("_buildAttentionLabel", s.BuildLabel).Wire("_missionAttentionLabel", s.MissionLabel)
            .Wire("_buildScriptable", builds ?? BuildList(1, 1, 0, 1));
        new GameObject("MissionAllClear").AddComponent<MissionAllClear>().Wire("_missionClear", s.ClearObject)
            .Wire("_missionWindow", s.Window).Wire("_rankUpWindow", s.RankUpWindow).Wire("_tempData", s.Temp);
        s.ClearObject.SetActive(true);
        return s;
    }

    /// <summary>GameTutorialManager with the menu buttons and the six actors [Welcome, Mission, Build, Dungeon, Return,
    /// RankUp], each with two message objects (the Build actor with six, as its button states name steps 0..4 for the messages after them).</summary>
    public void BuildTutorial()
    {
        var menu = new GameObject("Menu");
        foreach (var name in new[] { "MenuMissionButton", "MenuBuildButton", "MenuDungeonButton", "MenuBagButton" })
            MenuButtons.Add(Ui<Button>(name, menu.transform));
        BuildableClose = Ui<Button>("BuildableCloseButton");
        BuildHouse = Ui<Button>("BuildHouseButton");
        var go = new GameObject("GameTutorialManager");
        go.SetActive(false);
        AddActor<GameTutorialWelcomeActor>(2);
        AddActor<GameTutorialMissionActor>(2);
        AddActor<GameTutorialBuildActor>(6).Wire("_buildableCloseButton", BuildableClose).BuildHouseButton = BuildHouse;
        AddActor<GameTutorialDungeonActor>(2);
        AddActor<GameTutorialReturnActor>(2);
        AddActor<GameTutorialRankUpActor>(2);
        Tutorial = go.AddComponent<GameTutorialManager>().Wire("_menuButtonList", MenuButtons).Wire("_tutorialList", Actors);
    }

    T AddActor<T>(int messages) where T : BaseTutorialActor
    {
        var go = new GameObject(typeof(T).Name);
        var list = new List<GameObject>();
        for (int i = 0; i < messages; i++)
        {
            var m = new GameObject("Message" + i);
            m.transform.SetParent(go.transform);
            m.SetActive(false);
            list.Add(m);
        }
        var actor = go.AddComponent<T>().Wire("_messageManagerList", list);
        Actors.Add(actor);
        return actor;
    }

    /// <summary>Taps through every message of the actor (the message buttons call nextTutorial).</summary>
    public static void Finish(BaseTutorialActor actor)
    {
        while (!actor.FinishTutorial) actor.nextTutorial();
    }

    public GameObject Row(int i) => Temp.TempDataList[i];
    public MissionSaveData.MissionData Data(int i) => Row(i).GetComponent<MissionRealData>().MissionData;
    public string NumText(int i) => Row(i).transform.Find("MissionNumText").GetComponent<Text>().text;
    public GameObject Stamp(int i) => Row(i).transform.Find("ClearImage")?.gameObject;

    /// <summary>The stamp's clip has played out: its animation event.</summary>
    public void EndStamps()
    {
        foreach (Transform t in AnimeParent.transform) t.GetComponent<EffectAnimation>().endEffectAnimation();
    }

    /// <summary>A material prefab and the material bag (with its ItemList) that holds it.</summary>
    public static MaterialBagList MaterialBag(out GameObject material)
    {
        var m = material = Engine.Asset(() => new GameObject("Wood"));
        m.AddComponent<MaterialStatus>().Wire("_name", "Wood");
        var items = ScriptableObject.CreateInstance<ItemList>().Wire("_materialList", new[] { m });
        return ScriptableObject.CreateInstance<MaterialBagList>().Wire("_itemList", items).Wire("_kind", BagList.ITEM_KIND.MATERIAL);
    }

    public static AchievementList.AchievementData Achievement(AchievementList.ACHIEVEMENT_KIND kind, int num, string detail = null,
        AchievementList.PRESENT_KIND present = AchievementList.PRESENT_KIND.COIN, int presentNum = 100, GameObject presentObj = null) =>
        new AchievementList.AchievementData().Wire("_discription", kind + " " + num + detail).Wire("_achieveKind", kind)
            .Wire("_achieveDetailKind", detail).Wire("_achieveNum", num).Wire("_presentKind", present)
            .Wire("_presentNum", presentNum).Wire("_presentObj", presentObj);
}

/// <summary>The achievement parts: the save creator, the clear updator with its assistant and labels, and the list
/// window (AchievementCreator with its row prefab, emptied on close by WindowContentDelete) with the bag.</summary>
public class AchievementScene
{
    public GameObject Window, Parent, Label, PresentWindow;
    public Text PresentText;
    public MaterialBagList Bag;

    public static AchievementScene Build(AchievementList list, MaterialBagList bag)
    {
        var s = new AchievementScene { Bag = bag };
        new MissionScene().BuildCommon();
        new GameObject("AchievementSaveCreator").AddComponent<AchievementSaveCreator>().Wire("_achievementList", list);
        s.Label = new GameObject("AttentionLabel");
        var updator = new GameObject("AchievementClearUpdator");
        updator.AddComponent<AchievementClearUpdator>().Wire("_achieveList", list)
            .Wire("_astClearUpdate", updator.AddComponent<AchievementClearUpdateAssistant>()).Wire("_attentionLabelList", new[] { s.Label });
        var sprites = new[] { Sprite.Create("Still"), Sprite.Create("Clear"), Sprite.Create("GetPresent") };
        var row = Engine.Asset(() =>
        {
            var root = new GameObject("AchievementRow");
            root.AddComponent<Image>();
            var temp = root.AddComponent<AchievementTempData>();
            var changer = root.AddComponent<AchieveImageChanger>().Wire("_changeImageList", sprites);
            MissionScene.Ui<Text>("DescriptionText", root.transform);
            MissionScene.Ui<Text>("PresentNameText", root.transform);
            var off = new GameObject("ClearImageOff");
            off.transform.SetParent(root.transform);
            new GameObject("ClearImageOn").transform.SetParent(off.transform);
            var present = MissionScene.Ui<Image>("PresentImage", root.transform);
            var reserve = new GameObject("PresentReserveImage");
            reserve.transform.SetParent(present.transform);
            reserve.SetActive(false);
            var line = MissionScene.Ui<Image>("LineImage", root.transform).gameObject.AddComponent<AchieveImageChanger>().Wire("_changeImageList", sprites);
            var button = MissionScene.Ui<Button>("PresentButton", root.transform);
            button.gameObject.SetActive(false);
            button.gameObject.AddComponent<AchievementDataButton>().Wire("_tempData", temp)
                .Wire("_changerList", new[] { changer, line }).Wire("_reservedImage", reserve);
            return root;
        });
        var bagObject = new GameObject("BagHandler");
        bagObject.AddComponent<EquipmentBagHandler>();
        bagObject.AddComponent<MultipleBagHandler>();
        var handler = bagObject.AddComponent<BagHandler>().Wire("_bagList", new BagList[] { null, null, null, bag });
        s.Window = new GameObject("AchievementWindow");
        s.Window.SetActive(false);
        s.Parent = new GameObject("Content");
        s.Parent.transform.SetParent(s.Window.transform);
        s.Parent.AddComponent<WindowContentDelete>();
        s.PresentWindow = new GameObject("PresentWindow");
        s.PresentWindow.SetActive(false);
        s.PresentText = MissionScene.Ui<Text>("PresentText", s.PresentWindow.transform);
        var thumbs = new List<Sprite>();
        foreach (var k in new[] { "Coin", "Weapon", "Armor", "Tool", "Material" }) thumbs.Add(Sprite.Create(k));
        s.Window.AddComponent<AchievementCreator>().Wire("_achievementList", list).Wire("_prefab", row).Wire("_parent", s.Parent)
            .Wire("_bagHandler", handler).Wire("_itemThumbnailList", thumbs).Wire("_presentWindow", s.PresentWindow).Wire("_presentText", s.PresentText);
        return s;
    }

    public Transform Row(int i) => Parent.transform.GetChild(i);
    public string Description(int i) => Row(i).Find("DescriptionText").GetComponent<Text>().text;
    public AchievementDataButton Button(int i) => Row(i).Find("PresentButton").GetComponent<AchievementDataButton>();
}

/// <summary>The rank-change window on the mission scene: two counter digits (ones first) with their buttons, the
/// over check, the OK button, and a minimal mansion for it to rebuild: MansionFloorCreator with MansionRoomCreator,
/// MansionDataKeeper, the top image as the floors' parent, and room prefabs whose level-up chain gives their max level.
/// (MansionScene, the mansion helper's, builds the full mansion; these parts overlap it.)</summary>
public class RankChangeScene
{
    public MissionScene Missions;
    public Text Ones, Tens;
    public RankChangeCounterButton OnesButton, TensButton;
    public RankChangeOKButton Ok;
    public GameObject Window, TopImage;

    static GameObject Room<T>(string name, ConstData.ROOM_KIND kind, int width, GameObject next = null, bool accessor = true) where T : BaseMansionRoom
    {
        var room = new GameObject(name);
        room.AddComponent<T>().Wire("_kind", kind).Wire("_width", width);
        if (accessor) room.AddComponent<MansionLevelUpAccessor>().Wire("_levelUpRoomObject", next);
        return room;
    }

    static BuildData Build(ConstData.ROOM_KIND kind, GameObject room) =>
        ScriptableObject.CreateInstance<BuildData>().Wire("_detailKind", kind).Wire("_roomObject", room);

    public static RankChangeScene Build(MissionRankList ranks, int buildLevel)
    {
        GameObject weapon1 = null, weapon2 = null, tool = null, armor = null, floor = null;
        GameObject Empty(string n) => new GameObject(n);
        var prefabs = Engine.Asset(() =>
        {
            weapon2 = Room<MansionWeaponRoom>("Weapon2", ConstData.ROOM_KIND.WEAPON, 1);
            weapon1 = Room<MansionWeaponRoom>("Weapon1", ConstData.ROOM_KIND.WEAPON, 1, weapon2);
            tool = Room<MansionToolRoom>("Tool1", ConstData.ROOM_KIND.TOOL, 2, accessor: false);
            armor = Room<MansionArmorRoom>("Armor1", ConstData.ROOM_KIND.ARMOR, 1);
            floor = Room<MansionFloor>("Floor", ConstData.ROOM_KIND.FLOOR, 0, accessor: false);
            floor.AddComponent<Image>();
            var list = new List<GameObject>();
            for (int i = 0; i < 12; i++) list.Add(Empty("Part" + i));
            return list;
        });
        var builds = ScriptableObject.CreateInstance<BuildDataListScript>().Wire("_buildDataList", new[] {
            new BuildDataListScript.BuildRankData().Wire("_rank", 1).Wire("_buildList", new[] { Build(ConstData.ROOM_KIND.WEAPON, weapon1) }),
            new BuildDataListScript.BuildRankData().Wire("_rank", 2).Wire("_buildList", new[] { Build(ConstData.ROOM_KIND.FLOOR, floor), Build(ConstData.ROOM_KIND.TOOL, tool) }),
            new BuildDataListScript.BuildRankData().Wire("_rank", 3).Wire("_buildList", new[] { Build(ConstData.ROOM_KIND.ARMOR, armor) }) });
        var s = new RankChangeScene { Missions = MissionScene.Build(ranks, builds) };

        new GameObject("MansionDataKeeper").AddComponent<MansionDataKeeper>();
        s.TopImage = new GameObject("TopImage");
        new GameObject("OldFloor").transform.SetParent(s.TopImage.transform);
        var scaler = MissionScene.Ui<CanvasScaler>("Canvas");
        var clouds = new GameObject("Clouds");
        clouds.SetActive(false);
        var mansion = new GameObject("Mansion");
        mansion.SetActive(false);
        mansion.AddComponent<MansionRoomCreator>().Wire("_weaponRoomList", new[] { weapon1, weapon2 }).Wire("_toolRoomList", new[] { tool })
            .Wire("_armorRoomList", new[] { armor }).Wire("_enterObjectList", prefabs);
        var floors = mansion.AddComponent<MansionFloorCreator>().Wire("_floorObj", floor).Wire("_effectParent", prefabs[0])
            .Wire("_oldmanParent", prefabs[1]).Wire("_cloudParent", prefabs[2]).Wire("_entranceObjList", prefabs.GetRange(0, 4))
            .Wire("_roofTopObjList", prefabs.GetRange(4, 4)).Wire("_scaler", scaler)
            .Wire("_buildEffCreator", new GameObject("BuildEffect").AddComponent<BuildEffectCreator>())
            .Wire("_cloudCreator", clouds.AddComponent<GameCloudCreator>());
        mansion.SetActive(true);

        s.Window = new GameObject("RankChangeWindow");
        var over = s.Window.AddComponent<RankChangeCounterOver>().Wire("_missionList", ranks);
        s.Ones = MissionScene.Ui<Text>("Ones", s.Window.transform);
        s.Tens = MissionScene.Ui<Text>("Tens", s.Window.transform);
        s.Ones.text = "1";
        s.Tens.text = "0";
        over.Wire("_counterTextList", new[] { s.Ones, s.Tens });
        s.OnesButton = s.Ones.gameObject.AddComponent<RankChangeCounterButton>().Wire("_digitText", s.Ones).Wire("_counterOver", over);
        s.TensButton = s.Tens.gameObject.AddComponent<RankChangeCounterButton>().Wire("_digitText", s.Tens).Wire("_counterOver", over);
        var ok = new GameObject("RankChangeOKButton");
        ok.transform.SetParent(s.Window.transform);
        ok.AddComponent<VisibleGameObject>().Wire("_disableList", new[] { s.Window });
        s.Ok = ok.AddComponent<RankChangeOKButton>().Wire("_counterOver", over).Wire("_missionList", ranks).Wire("_buildList", builds)
            .Wire("_missionCreator", s.Missions.Window.GetComponent<MissionCreator>()).Wire("_floorCreator", floors).Wire("_buildLevel", buildLevel);
        s.Ok.TopImage = s.TopImage;
        floors.Parent = s.TopImage;
        return s;
    }
}
