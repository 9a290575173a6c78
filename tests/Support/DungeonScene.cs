/*
 * Builds the dungeon scene and its select screen out of plain GameObjects for tests. Node walks or
 * creates slash-separated child paths, and everything else is built on it: Prefab and Item wrap it
 * in Engine.Asset, MakeMonster adds battle stats, and Build saves the player values, registers the
 * resources loaded by name, builds the UI tree DungeonCtrl finds by path, and wires DungeonCtrl
 * last, once every part it references exists. The instance keeps references for the tests, and
 * Give, Encounters and RunUntilChoice change or drive the built scene. Select builds the separate
 * dungeon-select screen.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>What the dungeon scene holds (DungeonCtrl with its UI canvas, the settings, the bag, the HUD, the
/// EventSystem, FadeManager and SceneFader) and the prefabs it loads from Resources. The HUD (PlayerStats) and
/// the bag are kept minimal here; the game's prefabs (hero, chest, monster, items) are built as assets.</summary>
public class DungeonScene
{
    /// <summary>
    /// Filled in by Build. Tests read and drive the scene through these references.
    /// </summary>
    public DungeonCtrl Ctrl;
    public Transform Ui, Tutorial;
    public PlayerInventory Inventory;
    public PlayerStats Stats;
    public EncountSelecter Selecter;
    public AreaEncountSetting Monsters, Treasures, Stock;
    public TorCSetting TorC;
    public GameObject Sword, Shield, Herb, Bomb, Smoke, Whetstone, Monster, Goal;
    public ItemList Items;

    /// <summary>
    /// Looked up on each read, so it reflects the text object under Ui at that moment.
    /// </summary>
    public Text Message => Ui.Find("MessageWindow/Text").GetComponent<Text>();
    public GameObject Find(string path) => Ui.Find(path).gameObject;
    /// <summary>
    /// Read through the hero DungeonCtrl currently holds, so it is valid only after the run has
    /// placed a hero.
    /// </summary>
    public HeroBattleStats Hero => Ctrl._currentHero.GetComponent<HeroBattleStats>();

    /// <summary>
    /// Splits the path on '/' and descends one segment at a time, reusing a child of that name when
    /// one exists and creating it otherwise. The components go only on the last node. Example:
    /// after "ToolWindow/Button_Tool", a call for "ToolWindow/Scroll" reuses ToolWindow and adds
    /// only Scroll. With a null parent there is nothing to search, so the first segment is always a
    /// new root object, even if one of that name already exists.
    /// </summary>
    public static GameObject Node(Transform parent, string path, params Type[] components)
    {
        Transform t = parent;
        foreach (var part in path.Split('/'))
        {
            var next = t == null ? null : t.Find(part);
            if (next == null)
            {
                var go = new GameObject(part);
                if (t != null) go.transform.SetParent(t, false);
                next = go.transform;
            }
            t = next;
        }
        foreach (var c in components) t.gameObject.AddComponent(c);
        return t.gameObject;
    }

    /// <summary>
    /// A parentless Node built inside Engine.Asset, the way this file makes every prefab.
    /// </summary>
    public static GameObject Prefab(string name, params Type[] components) => Engine.Asset(() => Node(null, name, components));
    /// <summary>
    /// Effects only need an Animator to be instantiated and played.
    /// </summary>
    static GameObject Effect(string name) => Prefab(name, typeof(Animator));

    /// <summary>
    /// Every item prefab gets a Sprite child. Name, info text and cost are wired for all items.
    /// Only weapons and armor get durability, current and max both set to `durable`, and weapons
    /// also get an effect prefab named name + "Effect".
    /// </summary>
    public static GameObject Item<T>(string name, int cost, int durable = 0) where T : BaseItemStats
    {
        var go = Engine.Asset(() => { var g = Node(null, name, typeof(T)); Node(g.transform, "Sprite", typeof(SpriteRenderer)); return g; });
        var s = go.GetComponent<T>().Wire("_name", name).Wire("_info", name + " info").Wire("_cost", cost);
        if (s is WeaponStats) s.Wire("_maxDurable", durable).Wire("_durable", durable).Wire("_weaponEffect", Effect(name + "Effect"));
        if (s is ArmorStats) s.Wire("_maxDurable", durable).Wire("_durable", durable);
        return go;
    }

    /// <summary>A monster prefab: MonsterStats with one action, a drop, the HP bar anchor and a sprite child.</summary>
    public static GameObject MakeMonster(string name, int hp, int defence, int power, GameObject drop, int supplyRate)
    {
        // One action with weight 1 and one drop with rate 1, so the monster always bites and
        // always leaves `drop`. The Sprite and Bar children are added through Engine.Asset like
        // the prefab itself, and Bar is the HP bar anchor.
        var go = Prefab(name, typeof(MonsterStats), typeof(MonsterBattleAction));
        Engine.Asset(() => Node(go.transform, "Sprite", typeof(SpriteRenderer)));
        var bar = Engine.Asset(() => Node(go.transform, "Bar"));
        go.GetComponent<MonsterBattleAction>().Wire("ActionName", "bite").Wire("_power", power);
        go.GetComponent<MonsterStats>().Wire("_name", name).Wire("_HP", hp).Wire("_defence", defence)
            .Wire("_actionList", new[] { go.GetComponent<MonsterBattleAction>() }).Wire("_actionRate", new[] { 1f })
            .Wire("SupplyRate", supplyRate).Wire("_dropItem", new[] { drop }).Wire("_dropRate", new[] { 1f })
            .Wire("_barPosition", bar.transform).Wire("_destroySE", AudioClip.Create("destroy", 0.1f));
        return go;
    }


    /// <summary>Builds the scene. Encounters default to "nothing" (weights in every area), the first battle is
    /// marked done; HP, rank and coins are the saved values the HUD starts from.</summary>
    public static DungeonScene Build(int rank = 5, int coins = 100, int hp = 30, int startArea = 1, int waves = 3)
    {
        // The saved values go in before anything reads them. This method creates objects but runs
        // no frame.
        var s = new DungeonScene();
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, rank);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, coins);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_HP, hp);
        PlayerPrefs.SetInt("LastUnitTime", TimeTool.getNowUnixTime());
        PlayerPrefs.SetInt("LastHealCount", 30);
        // -1 marks an absent key. Only then is the flag set, so a value a test saved before Build
        // is kept.
        if (PlayerPrefs.GetInt("isFirstBattleStart", -1) == -1) PlayerPrefs.SetInt("isFirstBattleStart", 1);
        DungeonCtrl.StartArea = startArea;
        // An empty MansionScene is registered; it is the FadeTo target of the SceneFader added to
        // DungeonCtrl below.
        Engine.RegisterScene("MansionScene", () => { });

        // Resources the dungeon loads by name.
        foreach (var n in new[] { "ParalyzeEffect", "ConfusionEffect", "PoisonEffect", "WeaponBreakEffect", "ArmorBreakEffect", "UseItem", "SmokeEffect", "HealEffect", "SceneChangeCurtain", "area_endsign" })
            Resources.Register(n, Effect(n));
        // The hero's children are the condition slots and marks (path spelled as it stands) and
        // the HandPosition its stats hold.
        var hero = Prefab("Hero", typeof(HeroBattleStats), typeof(Animator));
        Engine.Asset(() =>
        {
            foreach (var n in new[] { "Slot_Left", "Slot_Middle", "Slot_Right", "Poison", "Paralyze", "Confuse" }) Node(hero.transform, "ConditonFrame/" + n);
            return Node(hero.transform, "HandPosition");
        });
        hero.GetComponent<HeroBattleStats>().Wire("_handPosition", hero.transform.Find("HandPosition"));
        Resources.Register("Hero", hero);
        // The root has no SpriteRenderer, so GetComponentInChildren reaches the one at
        // treasurebox_open/ItemSprite.
        var box = Prefab("TreasureBox", typeof(TreasureBoxDelete));
        Engine.Asset(() => { Node(box.transform, "treasurebox_open", typeof(Animator)); return Node(box.transform, "treasurebox_open/ItemSprite", typeof(SpriteRenderer)); });
        box.GetComponent<TreasureBoxDelete>().Wire("_mySpriteRenderer", box.GetComponentInChildren<SpriteRenderer>());
        Resources.Register("TreasureBox", box);
        // Registered with its tag set, so code looking for the tag finds it.
        var priest = Prefab("Priest");
        priest.tag = "Priest";
        Resources.Register("Priest", priest);
        // The end gate holds its own CheckPointMonolith child. A separate CheckPointMonolith
        // prefab is registered as well.
        var gate = Prefab("EndGate", typeof(Animator));
        Engine.Asset(() => Node(gate.transform, "CheckPointMonolith", typeof(Animator), typeof(AudioSource)));
        Resources.Register("EndGate", gate);
        var goal = Prefab("CheckPointMonolith", typeof(Animator), typeof(AudioSource));
        Engine.Asset(() => { Node(goal.transform, "treasurebox_open", typeof(Animator)); return Node(goal.transform, "treasurebox_open/ItemSprite", typeof(SpriteRenderer)); });
        Resources.Register("CheckPointMonolith", goal);
        // Weapon00 and Armor00 cost nothing and have no durability. The bare weapon has power 3.
        var bare = Item<WeaponStats>("Weapon00", 0);
        bare.GetComponent<WeaponStats>().Wire("_power", 3);
        Resources.Register("Weapon00", bare);
        Resources.Register("Armor00", Item<ArmorStats>("Armor00", 0));

        // Items and the bag.
        s.Sword = Item<WeaponStats>("Sword", 100, 10);
        // Sword: cost 100, durability 10, power 20. It is also the service weapon of the
        // inventory.
        s.Sword.GetComponent<WeaponStats>().Wire("_power", 20);
        s.Shield = Item<ArmorStats>("Shield", 100, 10);
        s.Shield.GetComponent<ArmorStats>().Wire("_defence", 4);
        s.Herb = Item<HealToolStats>("Herb", 15);
        s.Herb.GetComponent<HealToolStats>().Wire("_healPoint", 10).Wire("_healEffect", Effect("HealFx"));
        s.Bomb = Item<AttackToolStats>("Bomb", 50);
        s.Bomb.GetComponent<AttackToolStats>().Wire("_power", 30).Wire("_elementType", WeaponStats.ElementType.FIRE);
        s.Smoke = Item<EscapeTool>("Smoke", 20);
        s.Whetstone = Item<RepairItem>("Whetstone", 20);
        s.Whetstone.GetComponent<RepairItem>().Wire("_isWeaponRepair", true).Wire("Effect", Effect("RepairFx"));
        // The goal sword is the _treasureDX handed to DungeonCtrl. It is listed with the weapons
        // so the bags can resolve it.
        s.Goal = Item<WeaponStats>("GoalSword", 900, 30);
        // One ItemList for all bags: two weapons, one armor, four tools.
        s.Items = ScriptableObject.CreateInstance<ItemList>()
            .Wire("_weaponList", new[] { s.Sword, s.Goal }).Wire("_armorList", new[] { s.Shield })
            .Wire("_toolList", new[] { s.Herb, s.Bomb, s.Smoke, s.Whetstone });
        // Every bag points at the same ItemList and differs only in its kind.
        T Bag<T>(BagList.ITEM_KIND kind) where T : BagList => ScriptableObject.CreateInstance<T>().Wire("_itemList", s.Items).Wire("_kind", kind);

        // The camera, EventSystem, FadeManager, BGM manager (wired to its own AudioSource) and
        // AdmobManager are scene roots, not children of the UI canvas.
        new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";
        new GameObject("EventSystem", typeof(EventSystem));
        new GameObject("FadeManager", typeof(FadeManager));
        var bgm = new GameObject("BGMManager", typeof(AudioSource));
        bgm.AddComponent<BGMManager>().Wire("_audioSource", bgm.GetComponent<AudioSource>());
        new GameObject("AdmobManager", typeof(AdmobManager));
        // The HUD's PlayerStats starts from the HP, rank and coins saved above.
        s.Stats = PlayerHud.Build().Stats;

        // The bag windows: content three levels under the window holding the tab buttons.
        var ui = Node(null, "Canvas_UI", typeof(Canvas));
        // Each tab object gets a SelectTab with its own weapon (W) and armor (A) buttons.
        // EquipWindow ends up holding two tabs and ToolWindow one.
        s.Ui = ui.transform;
        foreach (var w in new[] { "ToolWindow/Button_Tool", "EquipWindow/Button_Weapon", "EquipWindow/Button_Armor" })
        {
            var tab = Node(s.Ui, w).AddComponent<SelectTab>();
            tab.Wire("_weaponButton", Node(tab.transform, "W", typeof(Image), typeof(Button)).GetComponent<Button>())
               .Wire("_armorButton", Node(tab.transform, "A", typeof(Image), typeof(Button)).GetComponent<Button>());
        }
        // The Scroll nodes are created before the inventory asks for their Viewport/Content paths,
        // which Node then fills in under them.
        Node(s.Ui, "ToolWindow/Scroll", typeof(ScrollRect));
        Node(s.Ui, "EquipWindow/Scroll", typeof(ScrollRect));
        // The row prefabs carry the Text children the item buttons fill: name and count for tools;
        // name, performance, durability and element for equipment.
        var toolNode = Prefab("ToolNode", typeof(Image), typeof(Button), typeof(ToolItemButton));
        var equipNode = Prefab("EquipNode", typeof(Image), typeof(Button), typeof(EquipItemButton));
        Engine.Asset(() =>
        {
            foreach (var n in new[] { "ItemName", "ItemNum" }) Node(toolNode.transform, n, typeof(Text));
            foreach (var n in new[] { "EquipName", "PerformanceNum", "DurableNum", "Element" }) Node(equipNode.transform, n, typeof(Text));
            return toolNode;
        });
        // The content parents sit three levels under their windows, at Scroll/Viewport/Content.
        s.Inventory = new GameObject("PlayerInventory").AddComponent<PlayerInventory>()
            .Wire("_weaponBag", Bag<WeaponBagList>(BagList.ITEM_KIND.WEAPON)).Wire("_armorBag", Bag<ArmorBagList>(BagList.ITEM_KIND.ARMOR))
            .Wire("_toolBag", Bag<ToolBagList>(BagList.ITEM_KIND.TOOL)).Wire("_materialBag", Bag<MaterialBagList>(BagList.ITEM_KIND.MATERIAL))
            .Wire("_toolContent", Node(s.Ui, "ToolWindow/Scroll/Viewport/Content")).Wire("_toolNode", toolNode)
            .Wire("_equipContent", Node(s.Ui, "EquipWindow/Scroll/Viewport/Content")).Wire("_equipNode", equipNode)
            .Wire("_serviceWeapon", s.Sword);

        // The dungeon UI DungeonCtrl finds by path.
        Node(s.Ui, "BattleUI", typeof(RectTransform));
        // A Text and a Frame Image under MessageWindow. Message reads this Text.
        Node(s.Ui, "MessageWindow/Text", typeof(Text));
        Node(s.Ui, "MessageWindow/Frame", typeof(Image));
        // Plain objects for the buttons and backgrounds DungeonCtrl looks up by path.
        foreach (var n in new[] { "DungeonAreaBG", "ChooseUI/GoNext", "ChooseUI/BackHome", "ChooseUI/EquipButton", "ChooseUI/ToolButton", "ChooseUI/Button_Yes", "ChooseUI/Button_No",
                                  "PedlarConfirm/Button_Yes", "PedlarConfirm/Button_No", "ToolConfirm/Button_Yes" })
            Node(s.Ui, n);
        foreach (var n in new[] { "PedlarConfirm/MessageWindow/Text", "PedlarConfirm/ItemName", "PedlarConfirm/ItemInfo", "PedlarConfirm/ItemInfo_Stats", "PedlarConfirm/ItemInfo_Durable",
                                  "ToolConfirm/ItemName", "ToolConfirm/ItemInfo", "ToolConfirm/MessageWindow/Text", "AreaNumBG/Text" })
            Node(s.Ui, n, typeof(Text));
        foreach (var n in new[] { "HPBar", "HPBar/CurrentHP", "DungeonTitle", "DungeonAreaNum", "AreaNumBG" }) Node(s.Ui, n, typeof(Image));
        // AreaNumBG first gets an Image in the loop above, then an Animator here.
        s.Ui.Find("AreaNumBG").gameObject.AddComponent<Animator>();
        // "WeaponWIndow" is spelled as the path is looked up. Each window gets Frame, Text, Num
        // and NearBreak.
        foreach (var w in new[] { "WeaponWIndow", "ArmorWindow" })
        {
            Node(s.Ui, w + "/Frame", typeof(Image));
            foreach (var n in new[] { "Text", "Num" }) Node(s.Ui, w + "/" + n, typeof(Text));
            Node(s.Ui, w + "/NearBreak");
        }
        // These start hidden. RunUntilChoice waits for ChooseUI or BattleUI to become active
        // again.
        foreach (var n in new[] { "BattleUI", "ToolWindow", "ToolConfirm", "PedlarConfirm", "EquipWindow", "HPBar", "ChooseUI" }) s.Find(n).SetActive(false);
        // A root canvas of its own. Its tutorial and area-clear panels start inactive.
        s.Tutorial = Node(null, "Canvas_Tutorial").transform;
        foreach (var n in new[] { "Tutorial1", "Tutorial2", "AreaClear" }) Node(s.Tutorial, n).SetActive(false);

        // The background sets: ground, environment and backdrop layers, the environment tile re-rolled by
        // EnviromentCtrl.
        var sets = Enumerable.Range(0, 3).Select(i =>
        {
            // Three background sets, each with ground, environment and backdrop Images and a
            // single environment tile as its only pattern.
            var set = Prefab("BGSet" + i, typeof(DungeonEnviromentSet));
            var tile = Prefab("EnvTile" + i, typeof(Image), typeof(EnviromentCtrl));
            Engine.Asset(() => { foreach (var l in new[] { "Canvas_Ground/GroundObject", "Canvas_Environment/EnvironmentObject", "Canvas_BG/BGObject" }) Node(set.transform, l, typeof(Image)); return set; });
            set.GetComponent<DungeonEnviromentSet>().Wire("EnviromentPattern", new[] { tile.GetComponent<RectTransform>() });
            return set;
        }).ToArray();

        // Each setting component sits on its own object so every area field can be wired on it
        // separately.
        s.Selecter = new GameObject("EncountSelecter").AddComponent<EncountSelecter>();
        s.Monsters = new GameObject("MonsterSetting").AddComponent<AreaEncountSetting>();
        s.Treasures = new GameObject("TreasureSetting").AddComponent<AreaEncountSetting>();
        s.Stock = new GameObject("Stock").AddComponent<AreaEncountSetting>();
        s.TorC = new GameObject("TorC").AddComponent<TorCSetting>();
        // Slime: HP 30, defence 4, power 6, drops a Herb, supply rate 0.
        s.Monster = MakeMonster("Slime", 30, 4, 6, s.Herb, 0);
        // Areas 1 to 9 all get the same setup. The selecter weight array has five entries, and
        // only the last is 1. The TorC weights are {1, 0}, and the coin amount grows with the
        // area: area 3 gets {30}.
        for (int a = 1; a <= 9; a++)
        {
            s.Selecter.Wire("SelectWeight" + a, new[] { 0f, 0, 0, 0, 1 });
            s.Monsters.Wire("_encounterListArea" + a, new[] { s.Monster }).Wire("SelectWeight" + a, new[] { 1f });
            s.Treasures.Wire("_encounterListArea" + a, new[] { s.Herb }).Wire("SelectWeight" + a, new[] { 1f });
            s.Stock.Wire("_encounterListArea" + a, new[] { s.Herb }).Wire("SelectWeight" + a, new[] { 1f });
            s.TorC.Wire("SelectWeight" + a, new[] { 1f, 0 }).Wire("Coins_" + a, new[] { 10 * a });
        }
        // The pedlar is tagged, has a Sprite child, two sprites to choose from, and sells from the
        // Stock setting (one Herb at weight 1).
        var pedlar = Prefab("Pedlar", typeof(Pediar_Ctrl));
        pedlar.tag = "Pedlar";
        pedlar.GetComponent<Pediar_Ctrl>().Wire("_pedlarSprite", Engine.Asset(() => Node(pedlar.transform, "Sprite", typeof(SpriteRenderer))).GetComponent<SpriteRenderer>())
            .Wire("_pedlarSprites", new[] { Sprite.Create("armour"), Sprite.Create("weapon") }).Wire("_stockSetting", s.Stock);

        // The AudioSource and SceneFader go on the same object as DungeonCtrl.
        var dungeon = new GameObject("DungeonCtrl", typeof(AudioSource));
        dungeon.AddComponent<SceneFader>().FadeTo = "MansionScene";
        // Jingles last 0.5 s and the battle intro 3 s. Warping needs ranks 3 and 6, and the
        // recommended rank goes 1 to 10. Each of the 9 areas gets `waves` waves, with one
        // background set per index.
        s.Ctrl = dungeon.AddComponent<DungeonCtrl>()
            .Wire("_uiCanvas", ui.GetComponent<Canvas>()).Wire("_dungeonName", Sprite.Create("Cave")).Wire("_dungeonNum", '1')
            .Wire("_dungeonJingleWin", AudioClip.Create("win", 0.5f)).Wire("_dungeonJingleLose", AudioClip.Create("lose", 0.5f))
            .Wire("_dungeonBattleIntro", AudioClip.Create("intro", 3f)).Wire("_dungeonBattleBGM", AudioClip.Create("battle", 10f)).Wire("_dungeonBGM", AudioClip.Create("bgm", 10f))
            .Wire("_treasureDX", s.Goal).Wire("_requiredRankToWarp", new[] { 3, 6 }).Wire("_recommendedRank", Enumerable.Range(1, 10).ToArray())
            .Wire("_area_WaveSetting", Enumerable.Repeat(waves, 9).ToArray()).Wire("_dungeonBackGroundSet", sets)
            .Wire("_encountSelecter", s.Selecter).Wire("_monsterSetting", s.Monsters).Wire("_treasureBoxSetting", s.Treasures)
            .Wire("_treasureOrCoinSetting", s.TorC).Wire("_dungeonPedlar", pedlar).Wire("_myInventory", s.Inventory);
        return s;
    }

    /// <summary>Puts an item in its bag, saved, before the run (as earlier play would have).</summary>
    public void Give(GameObject item, int num = 1)
    {
        // Armor is checked first. A WeaponStats item that also has AttackToolStats goes to the
        // tool bag. The durable bags use MaxDurable and ignore `num`, so only tools honour the
        // count.
        if (item.GetComponent<ArmorStats>()) Inventory._armorBag.addDurableItem(item, item.GetComponent<ArmorStats>().MaxDurable, ConstData.ITEM_KIND.ARMOR, true);
        else if (item.GetComponent<WeaponStats>() && !item.GetComponent<AttackToolStats>()) Inventory._weaponBag.addDurableItem(item, item.GetComponent<WeaponStats>().MaxDurable, ConstData.ITEM_KIND.WEAPON, true);
        else Inventory._toolBag.addMultipleItem(item, num, ConstData.ITEM_KIND.TOOL, true);
    }

    /// <summary>Sets the encounter weights (monster, chest, pedlar, priest, nothing) of every area.</summary>
    public void Encounters(params float[] weights)
    {
        // The same weights go to all nine areas. Build's default leaves only the fifth weight at
        // 1.
        for (int a = 1; a <= 9; a++) Selecter.Wire("SelectWeight" + a, weights);
    }

    /// <summary>Runs until the player can choose again (the choice buttons or the battle buttons are up).</summary>
    public bool RunUntilChoice(float max = 30f) => Engine.RunUntil(() => Ui.Find("ChooseUI").gameObject.activeSelf || Ui.Find("BattleUI").gameObject.activeSelf, max);

    /// <summary>The dungeon select screen: one dungeon's AreaRankSetting and the selecter with its start buttons
    /// (each with a SceneFader and a "RankShortage" child holding a Text), the notice and the tutorial arrows.</summary>
    public static (AreaRankSetting area, DungeonAreaSelecter selecter, Button[] buttons) Select(params int[] ranks)
    {
        // A fresh FadeManager: the select screen is built without Build, which is what would
        // otherwise add one.
        new GameObject("FadeManager", typeof(FadeManager));
        // One start button per entry in `ranks`, named Start0, Start1 and so on, each with a
        // RankShortage/Text child.
        var buttons = ranks.Select((r, i) =>
        {
            var b = Node(null, "Start" + i, typeof(Image), typeof(Button), typeof(SceneFader));
            Node(b.transform, "RankShortage/Text", typeof(Text));
            return b.GetComponent<Button>();
        }).ToArray();
        // Two title sprites and the disable and close sprites are all the selecter is given for
        // restyling its buttons.
        var selecter = Node(null, "Selecter").AddComponent<DungeonAreaSelecter>()
            .Wire("_dungeonTitle", Node(null, "Title", typeof(Image)).GetComponent<Image>())
            .Wire("_dungeonTitleImage", new[] { Sprite.Create("Dungeon1"), Sprite.Create("Dungeon2") })
            .Wire("_startButtons", buttons).Wire("_disableSprite", Sprite.Create("disable")).Wire("_closeSprite", Sprite.Create("close"));
        // Dungeon 1 with `ranks` as its per-area rank requirements. The tuple hands back all three
        // parts for the test to drive.
        var area = Node(null, "Dungeon1Button").AddComponent<AreaRankSetting>().Wire("_mySelecter", selecter).Wire("DungeonNum", 1).Wire("RankSetting", ranks);
        return (area, selecter, buttons);
    }
}
