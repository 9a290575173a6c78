using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What the game's scenes hold for the player, built with the game's own components: the HUD canvas
/// (PlayerStats, built by the example's PlayerHud), item prefabs in an ItemList, the four bag assets with the
/// BagHandler and BagDataLoad, and the bag screen.</summary>
public static class PlayerScene
{
    /// <summary>The HUD canvas of the first scene (PlayerStats with its gauge and texts), as the example builds it;
    /// PlayerStats' Start runs at the next frame.</summary>
    public static PlayerHud BuildHud() => PlayerHud.Build();

    public static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    // ---- item prefabs ----
    public static GameObject Weapon(string name, int power, int maxDurable, WeaponStats.ElementType element = WeaponStats.ElementType.NORMAL) =>
        Engine.Asset(() =>
        {
            var w = Item<WeaponStats>(name, ConstData.ITEM_KIND.WEAPON).Wire("_maxDurable", maxDurable);
            w._power = power;
            w._elementType = element;
            return w.gameObject;
        });

    public static GameObject Armor(string name, int defence, int maxDurable, ArmorStats.ElementType element = ArmorStats.ElementType.NORMAL) =>
        Engine.Asset(() =>
        {
            var a = Item<ArmorStats>(name, ConstData.ITEM_KIND.ARMOR).Wire("_maxDurable", maxDurable);
            a._defence = defence;
            a._elementType = element;
            return a.gameObject;
        });

    public static GameObject Tool(string name) => Engine.Asset(() => Item<HealToolStats>(name, ConstData.ITEM_KIND.TOOL).gameObject);
    public static GameObject Material(string name) => Engine.Asset(() => Item<MaterialStatus>(name, ConstData.ITEM_KIND.MATERIAL).gameObject);

    static T Item<T>(string name, ConstData.ITEM_KIND kind) where T : BaseItemStats =>
        new GameObject(name).AddComponent<T>().Wire("_name", name).Wire("_itemKind", kind).Wire("_cost", 10);

    public static ItemList Items(GameObject[] weapons, GameObject[] armors, GameObject[] tools, GameObject[] materials) =>
        ScriptableObject.CreateInstance<ItemList>().Wire("_weaponList", weapons).Wire("_armorList", armors)
            .Wire("_toolList", tools).Wire("_materialList", materials);

    /// <summary>A small master list: two weapons, two armours, two tools, three materials.</summary>
    public static ItemList Items() => Items(
        new[] { Weapon("木の剣", 5, 20), Weapon("炎の斧", 9, 30, WeaponStats.ElementType.FIRE) },
        new[] { Armor("布の服", 3, 15), Armor("水の鎧", 7, 25, ArmorStats.ElementType.WATER) },
        new[] { Tool("薬草"), Tool("毒消し") },
        new[] { Material("木材"), Material("石材"), Material("鉄") });

    // ---- the bags ----
    public class Bags
    {
        public ItemList Items;
        public WeaponBagList Weapon;
        public ArmorBagList Armor;
        public ToolBagList Tool;
        public MaterialBagList Material;
        public BagHandler Handler;
        public BagDataLoad Loader;
        /// <summary>In ITEM_KIND order, as BagHandler, BagDataLoad, DebugDeleteDataButton and the bag screen take them.</summary>
        public List<BagList> All => new List<BagList> { Weapon, Armor, Tool, Material };
    }

    /// <summary>The bag assets over the item list, the BagHandler, and BagDataLoad (which fills the bags from the save
    /// files now and gives the first weapon and armour of the list at its Start, on the next frame).</summary>
    public static Bags BuildBags(ItemList items = null)
    {
        items = items ?? Items();
        var b = new Bags
        {
            Items = items, Weapon = Bag<WeaponBagList>(items), Armor = Bag<ArmorBagList>(items),
            Tool = Bag<ToolBagList>(items), Material = Bag<MaterialBagList>(items),
        };
        var go = new GameObject("BagHandler");
        go.AddComponent<EquipmentBagHandler>();
        go.AddComponent<MultipleBagHandler>();
        b.Handler = go.AddComponent<BagHandler>().Wire("_bagList", b.All);
        var load = new GameObject("BagDataLoad");
        load.SetActive(false);
        b.Loader = load.AddComponent<BagDataLoad>().Wire("_bags", b.All).Wire("_itemList", items);
        b.Loader._firstWeapon = items.WeaponList[0];
        b.Loader._firstArmor = items.ArmorList[0];
        load.SetActive(true);
        return b;
    }

    static T Bag<T>(ItemList items) where T : BagList => ScriptableObject.CreateInstance<T>().Wire("_itemList", items);

    // ---- the bag screen ----
    public class BagScreen
    {
        public GameObject Window, Content, EquipButton, Confirm;
        public ProductTempData Temp;
        public BagTempData BagTemp;
        /// <summary>The kind tabs in ITEM_KIND order; turning one on is a tap (it calls BagTabButton.clickBagTabButton).</summary>
        public List<Toggle> Tabs = new List<Toggle>();
        public BagElementButton Equip;
        public BagConfirmOKButton Ok;
        /// <summary>The confirm texts by BagConfirmText.KIND_ELEMENT (attack, durability, element).</summary>
        public Text[] Old, New;
        public List<GameObject> Rows()
        {
            var rows = new List<GameObject>();
            foreach (Transform t in Content.transform) rows.Add(t.gameObject);
            return rows;
        }
    }

    /// <summary>The bag screen as its scene holds it, opened on the weapon tab: the list window, the kind tabs, the
    /// equip button and the (hidden) confirm with the old/new texts and its OK button.</summary>
    public static BagScreen BuildBagScreen(Bags bags)
    {
        var s = new BagScreen();
        var tempObject = new GameObject("BagTempData");
        s.Temp = tempObject.AddComponent<ProductTempData>();
        s.BagTemp = tempObject.AddComponent<BagTempData>();
        tempObject.AddComponent<DurableProductTempData>();

        var owner = new GameObject("OwnerSerif");
        var serif = owner.AddComponent<WeaponOwnerSerif>().Wire("_tempData", s.Temp).Wire("_startText", Child<Text>(owner, "Start").gameObject)
            .Wire("_textList", new[] { Child<Text>(owner, "Power"), Child<Text>(owner, "Durable"), Child<Text>(owner, "Element") });

        var row = Engine.Asset(() =>
        {
            var go = new GameObject("BagRow");
            Child<Text>(go, "Name");
            Child<Text>(go, "Num");
            var mark = Child<Image>(go, "EquipMark").gameObject;
            mark.SetActive(false);
            go.AddComponent<Toggle>();
            go.AddComponent<PawnSaleProductToggleButton>();
            go.AddComponent<BagItemToggleButton>().Wire("_equipmentMark", mark);
            return go;
        });

        s.Window = new GameObject("BagWindow");
        s.Window.SetActive(false);
        s.Content = Child<ToggleGroup>(s.Window, "Content").gameObject;
        var info = s.Window.AddComponent<ProductWindowInfo>().Wire("_itemLists", bags.All).Wire("_parent", s.Content).Wire("_product", row)
            .Wire("_itemKind", ConstData.ITEM_KIND.WEAPON).Wire("_tempData", s.Temp).Wire("_ownerSerif", serif);
        var creator = s.Window.AddComponent<BagProductWindowCreator>().Wire("_bagTempData", s.BagTemp);

        s.Confirm = new GameObject("BagConfirm");
        s.Confirm.SetActive(false);
        s.Old = ConfirmTexts(s.Confirm, tempObject, BagConfirmText.KIND_TIME.OLD);
        s.New = ConfirmTexts(s.Confirm, tempObject, BagConfirmText.KIND_TIME.NEW);

        s.EquipButton = new GameObject("EquipButton");
        s.EquipButton.AddComponent<VisibleGameObject>().Wire("_visibleList", new[] { s.Confirm });
        s.EquipButton.AddComponent<ShopOKButton>().Wire("_tempData", s.Temp);
        s.Equip = s.EquipButton.AddComponent<BagElementButton>().Wire("_tempData", s.Temp);

        var tabs = new GameObject("Tabs").AddComponent<ToggleGroup>();
        var tabButtons = new List<ShopProductKindTabButton>();
        for (var kind = ConstData.ITEM_KIND.WEAPON; kind <= ConstData.ITEM_KIND.MATERIAL; kind++)
        {
            var toggle = Child<Toggle>(tabs.gameObject, "Tab" + kind);
            var tab = toggle.gameObject.AddComponent<ShopProductKindTabButton>().Wire("_productInfo", info).Wire("_productKind", kind)
                .Wire("_prefabParentList", new[] { s.Content }).Wire("_creator", creator).Wire("_startSerif", owner)
                .Wire("_tempData", s.Temp).Wire("_select", kind == ConstData.ITEM_KIND.WEAPON);
            var bagTab = toggle.gameObject.AddComponent<BagTabButton>().Wire("_itemKind", kind).Wire("_equipmentButton", s.EquipButton);
            toggle.isOn = kind == ConstData.ITEM_KIND.WEAPON;
            toggle.group = tabs;
            toggle.onValueChanged.AddListener(on => bagTab.clickBagTabButton());
            s.Tabs.Add(toggle);
            tabButtons.Add(tab);
        }

        var ok = Child<VisibleGameObject>(s.Confirm, "OK").Wire("_disableList", new[] { s.Confirm });
        s.Ok = ok.gameObject.AddComponent<BagConfirmOKButton>().Wire("_tempData", s.Temp).Wire("_bagTemp", s.BagTemp).Wire("_tabList", tabButtons);
        s.Window.SetActive(true);
        return s;
    }

    static Text[] ConfirmTexts(GameObject parent, GameObject temp, BagConfirmText.KIND_TIME time)
    {
        var texts = new Text[3];
        for (var e = BagConfirmText.KIND_ELEMENT.ATTACK; e <= BagConfirmText.KIND_ELEMENT.ElEMENT; e++)
        {
            texts[(int)e] = Child<Text>(parent, time + "" + e);
            texts[(int)e].gameObject.AddComponent<BagConfirmText>().Wire("_tempData", temp.GetComponent<BaseTempData>()).Wire("_time", time).Wire("_element", e);
        }
        return texts;
    }
}
