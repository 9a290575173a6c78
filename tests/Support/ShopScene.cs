/*
 * Sets up a shop room for tests from the game's own components. The constructor stores the coins,
 * builds the HUD, the ItemList, the four bags with their BagHandler and one temp-data object. The
 * instance methods then add the parts that hang off that shared state: the owner, the product
 * window, the tabs, the confirm dialogs and the craft parts. Every part is wired to the same Temp
 * and Bag. Shop must run before AddTabs, Rows and Listed, because they read Window, Content and
 * Info. Confirm must run before CounterButton. The static helpers build item and row prefabs
 * inside Engine.Asset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>What a shop room holds (J18-J22): the HUD's coins, the item prefabs and their ItemList, the bag, the
/// temp-data object, the product window with its row prefab and owner, tabs and confirm dialogs.</summary>
public class ShopScene
{
    public ItemList Items;
    public BagList[] Bags;
    public BagHandler Bag;
    public Text Coins;
    public GameObject TempObject;
    public ProductTempData Temp;
    public DurableProductTempData Durable;
    public GameObject Window, Content;
    public ProductWindowInfo Info;
    public ShopProductKindTabButton[] Tabs;

    public class Dialog<T>
    {
        public GameObject Root;
        public T Button;
        public Text Payment, Gold;
        public List<Text> Digits = new List<Text>();
        public ShopConfirmCounterOver Counter;
    }

    public ShopScene(int coins, List<GameObject> weapons = null, List<GameObject> armors = null, List<GameObject> tools = null, List<GameObject> materials = null)
    {
        // The coin count goes into PlayerPrefs before the HUD is built. The HUD text is also set
        // here directly, because PlayerStats' Start only runs on the next frame.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, coins);
        Coins = PlayerHud.Build().Coin;
        Coins.text = coins.ToString();

        // A null list becomes an empty list, so each of the ItemList's four lists is always
        // non-null.
        Items = ScriptableObject.CreateInstance<ItemList>().Wire("_weaponList", weapons ?? new List<GameObject>())
            .Wire("_armorList", armors ?? new List<GameObject>()).Wire("_toolList", tools ?? new List<GameObject>())
            .Wire("_materialList", materials ?? new List<GameObject>());
        // The array order is weapon, armour, tool, material. The loop below casts each index to
        // BagList.ITEM_KIND, so Bags[2], the ToolBagList, gets kind (BagList.ITEM_KIND)2.
        Bags = new BagList[] { ScriptableObject.CreateInstance<WeaponBagList>(), ScriptableObject.CreateInstance<ArmorBagList>(),
            ScriptableObject.CreateInstance<ToolBagList>(), ScriptableObject.CreateInstance<MaterialBagList>() };
        for (int i = 0; i < 4; i++) Bags[i].Wire("_itemList", Items).Wire("_kind", (BagList.ITEM_KIND)i);
        var bag = new GameObject("BagHandler");
        // The equipment and multiple handlers sit on the same object as BagHandler and are added
        // before it.
        bag.AddComponent<EquipmentBagHandler>();
        bag.AddComponent<MultipleBagHandler>();
        Bag = bag.AddComponent<BagHandler>().Wire("_bagList", Bags);

        // One object carries all three temp components. CraftParts hands the object itself to the
        // summary creator, and the other parts get the ProductTempData component.
        TempObject = new GameObject("TempData");
        Temp = TempObject.AddComponent<ProductTempData>();
        Durable = TempObject.AddComponent<DurableProductTempData>();
        TempObject.AddComponent<CompositionProductTempData>();
    }

    // ---- item prefabs ----
    public static GameObject Item<T>(string name, int cost, int rank = 1, bool buy = true) where T : BaseItemStats => Engine.Asset(() =>
    {
        var go = new GameObject(name);
        var s = go.AddComponent<T>().Wire("_name", name).Wire("_info", name + " info").Wire("_cost", cost);
        // Only BaseShopItemStats items get a shop level and a buy flag. Other stats keep just
        // their name, their info (the name plus " info") and their cost.
        if (s is BaseShopItemStats) s.Wire("_shopLevel", rank).Wire("_shopBuy", buy);
        return go;
    });
    public static GameObject Weapon(string name, int cost, int rank = 1, int durable = 20, bool buy = true)
    {
        var go = Item<WeaponStats>(name, cost, rank, buy);
        // Current durability starts equal to maximum, so each weapon starts at full durability.
        var w = go.GetComponent<WeaponStats>().Wire("_maxDurable", durable).Wire("_durable", durable);
        // Power uses integer division: a cost of 150 gives 15, and a cost of 9 gives 0.
        w._power = cost / 10;
        w._elementType = WeaponStats.ElementType.FIRE;
        return go;
    }
    public static GameObject Armor(string name, int cost, int rank = 1, int durable = 20)
    {
        var go = Item<ArmorStats>(name, cost, rank);
        // Defence is cost / 10 as well, and durability is also full.
        go.GetComponent<ArmorStats>().Wire("_maxDurable", durable).Wire("_durable", durable)._defence = cost / 10;
        return go;
    }
    public static GameObject Tool(string name, int cost, int rank, ToolStats.ToolStatsKind kind)
    {
        var go = Item<HealToolStats>(name, cost, rank);
        // ToolStats goes onto the object Item has already built, next to its HealToolStats.
        Engine.Asset(() => go.AddComponent<ToolStats>().Wire("_toolKind", kind));
        return go;
    }
    /// <summary>
    /// Recipe adds CompositionItemStats to the product it is given and returns that same object.
    /// </summary>
    public static GameObject Recipe(GameObject product, int rank, int cost) =>
        Engine.Asset(() => { product.AddComponent<CompositionItemStats>().Wire("_compositionRank", rank).Wire("_compositionCost", cost); return product; });
    /// <summary>
    /// CompositionData is built through Activator with nonPublic true, so a non-public constructor
    /// is enough. The product should come from Recipe: without a CompositionItemStats, GetComponent
    /// yields null for _compositionObject. Each (item, num) pair becomes one MaterialData.
    /// </summary>
    public static CompositionList.CompositionData Makes(GameObject product, int num, params (GameObject item, int num)[] materials) =>
        ((CompositionList.CompositionData)Activator.CreateInstance(typeof(CompositionList.CompositionData), true))
            .Wire("_compositionObject", product.GetComponent<CompositionItemStats>()).Wire("_compositionNum", num)
            .Wire("_needMaterialList", materials.Select(m => new CompositionList.MaterialData(m.item, m.num)).ToList());

    // ---- the product window ----
    /// <summary>A row prefab: a Toggle wired to the handler of the row's extra component (or SaleProductToggleButton's),
    /// the select arrow, and the name and price Texts.</summary>
    public static GameObject Row(Func<GameObject, UnityAction<bool>> handler = null) => Engine.Asset(() =>
    {
        var go = new GameObject("Row");
        var toggle = go.AddComponent<Toggle>();
        // The arrow has no Text, so only Name and Price show up in Listed.
        var arrow = new GameObject("Arrow");
        arrow.transform.SetParent(go.transform);
        Child<Text>(go, "Name");
        Child<Text>(go, "Price");
        var sale = go.AddComponent<SaleProductToggleButton>().Wire("_selectArrow", arrow);
        // A handler gets the row object, so it can add its own component and return that
        // component's listener. Without a handler, the toggle calls
        // SaleProductToggleButton.changeSaleProduct.
        toggle.onValueChanged.AddListener(handler != null ? handler(go) : sale.changeSaleProduct);
        return go;
    });

    /// <summary>The owner's words: texts, the serif shown on a selection and the start serif.</summary>
    public T Owner<T>(int texts) where T : BaseOwnerSerif
    {
        // The owner object is built inactive and switched on only after every field is wired, so
        // the component's Awake and OnEnable see the wiring. For example, texts = 3 makes Text0 to
        // Text2.
        var go = Inactive("Owner");
        var owner = go.AddComponent<T>().Wire("_textList", Enumerable.Range(0, texts).Select(i => Child<Text>(go, "Text" + i)).ToList())
            .Wire("_tempData", Temp).Wire("_serifList", new List<GameObject> { Child<Transform>(go, "Serif").gameObject })
            .Wire("_startText", Child<Transform>(go, "Start").gameObject);
        go.SetActive(true);
        return owner;
    }

    /// <summary>The shop window, closed; opening it (SetActive) lists the products.</summary>
    public T Shop<T>(ConstData.ITEM_KIND kind, int level, GameObject row, BaseOwnerSerif owner, params ScriptableObject[] lists) where T : BaseProductWindowCreator
    {
        // The window stays inactive, so the returned creator runs only when a test activates it.
        // Each call replaces Window, Content and Info.
        Window = Inactive("ShopWindow");
        Content = Child<ToggleGroup>(Window, "Content").gameObject;
        Content.AddComponent<WindowContentDelete>();
        Info = Window.AddComponent<ProductWindowInfo>().Wire("_itemLists", lists).Wire("_parent", Content).Wire("_product", row)
            .Wire("_itemKind", kind).Wire("_tempData", Temp).Wire("_ownerSerif", owner).Wire("_level", level);
        // The temp data's product kind is set to match the window's starting kind.
        Temp.ProductKind = kind;
        return Window.AddComponent<T>();
    }

    /// <summary>One tab a kind, the shown kind on.</summary>
    public void AddTabs(BaseProductWindowCreator creator)
    {
        var group = Child<ToggleGroup>(Window, "Tabs");
        var start = Child<Transform>(Window, "StartSerif").gameObject;
        Tabs = Enumerable.Range(0, 4).Select(i =>
        {
            var go = Child<Toggle>(group.gameObject, "Tab" + i);
            // Only the tab whose index equals (int)Info.ItemKind starts on, and its _select flag
            // copies that state.
            go.isOn = i == (int)Info.ItemKind;
            go.group = group;
            var tab = go.gameObject.AddComponent<ShopProductKindTabButton>().Wire("_productInfo", Info).Wire("_productKind", (ConstData.ITEM_KIND)i)
                .Wire("_prefabParentList", new List<GameObject> { Content }).Wire("_creator", creator).Wire("_startSerif", start)
                .Wire("_tempData", Temp).Wire("_select", go.isOn);
            // The listener is added after isOn is set, so the starting state does not call
            // changeProductKindTab.
            go.onValueChanged.AddListener(tab.changeProductKindTab);
            return tab;
        }).ToArray();
    }

    /// <summary>
    /// Every Toggle under Content counts as a row, so the row prefab must carry exactly one Toggle.
    /// </summary>
    public Toggle[] Rows => Content.GetComponentsInChildren<Toggle>();
    /// <summary>
    /// Each row is its texts joined by spaces and trimmed: Name "Sword" and Price "100" give "Sword
    /// 100".
    /// </summary>
    public string[] Listed => Rows.Select(r => string.Join(" ", r.GetComponentsInChildren<Text>().Select(t => t.text)).Trim()).ToArray();
    /// <summary>
    /// Only the direct children of parent count, and their joined text is not trimmed.
    /// </summary>
    public static string[] TextsOf(GameObject parent) => parent.transform.Cast<Transform>()
        .Select(r => string.Join(" ", r.GetComponentsInChildren<Text>().Select(t => t.text))).ToArray();

    /// <summary>A closed confirm dialog: counter digits (entry i the 10^i digit, the first starting at 1), its
    /// ShopConfirmCounterOver, the payment sum and the OK button T that closes it.</summary>
    public Dialog<T> Confirm<T>(ConstData.SHOP_KIND shop, int digits) where T : BaseShopConfirmOKButton
    {
        var d = new Dialog<T> { Root = Inactive("Confirm") };
        for (int i = 0; i < digits; i++)
        {
            var digit = Child<Text>(d.Root, "Digit" + i);
            // The counter starts at 1. For digits = 3, the texts read "1", "0", "0" in the order
            // 1s, 10s, 100s.
            digit.text = i == 0 ? "1" : "0";
            digit.gameObject.AddComponent<ShopConfirmCounterDigit>().Wire("_initNumber", i == 0 ? 1 : 0);
            d.Digits.Add(digit);
        }
        // With no digits there is no counter, and the payment sum below is wired with a null
        // Counter.
        if (digits > 0)
            d.Counter = Child<ShopConfirmCounterOver>(d.Root, "Counter").Wire("_counterTextList", d.Digits).Wire("_tempData", Temp)
                .Wire("_bagHandler", Bag).Wire("_shopKind", shop);
        d.Gold = Child<Text>(d.Root, "Gold");
        d.Payment = Child<Text>(d.Root, "Sum");
        // The OK object's VisibleGameObject hides the dialog root, and the button T sits on the
        // same object.
        var ok = Child<VisibleGameObject>(d.Root, "OK").Wire("_disableList", new List<GameObject> { d.Root });
        d.Button = ok.gameObject.AddComponent<T>().Wire("_paymentText", d.Payment).Wire("_tempData", Temp).Wire("_bagHandler", Bag).Wire("_shopKind", shop);
        // The payment sum is wired last because it needs the button that was just made.
        d.Payment.gameObject.AddComponent<ShopConfirmPaymentSum>().Wire("_counterOver", d.Counter).Wire("_tempData", Temp)
            .Wire("_okButton", d.Button).Wire("_goldText", d.Gold);
        return d;
    }

    /// <summary>The craft shop's parts: the summary panel the recipe rows fill, the buy button (with its ShopOKButton)
    /// opening the craft dialog or the bag-full window, and the dialog that checks the materials and crafts.</summary>
    public class Craft
    {
        public GameObject Summary, Full, Root, Materials;
        public CompositionMaterialWindowCreator SummaryCreator;
        public CompositionBuyButton Buy;
        public CompositionShopConfirmBuyButton Button;
        public Text Payment;
    }

    public Craft CraftParts()
    {
        // Summary starts active. The bag-full window and the craft dialog start hidden.
        var c = new Craft { Summary = new GameObject("Summary"), Full = Inactive("FullWindow"), Root = Inactive("CraftConfirm") };
        var twoTexts = Row();
        // Summary rows use the default two-text Row prefab.
        c.SummaryCreator = new GameObject("SummaryCreator").AddComponent<CompositionMaterialWindowCreator>().Wire("_tempData", TempObject)
            .Wire("_parent", c.Summary).Wire("_prefab", twoTexts);
        var material = Engine.Asset(() =>
        {
            var go = new GameObject("Material");
            foreach (var n in new[] { "NameText", "UseText", "HaveText" }) Child<Text>(go, n);
            return go;
        });
        c.Materials = Child<WindowContentDelete>(c.Root, "Materials").gameObject;
        c.Payment = Child<Text>(c.Root, "Payment");
        var creator = Child<CompositionMaterialDataCreator>(c.Root, "Creator").Wire("_materialPrefab", material).Wire("_materialParent", c.Materials)
            .Wire("_paymentText", c.Payment).Wire("_goldText", Child<Text>(c.Root, "Gold")).Wire("_bagHandler", Bag).Wire("_tempData", Temp);
        // The material check and the craft confirm share the dialog's OK object.
        var ok = Child<MaterialCheckButton>(c.Root, "OK").Wire("_materialCreator", creator);
        c.Button = ok.gameObject.AddComponent<CompositionShopConfirmBuyButton>().Wire("_paymentText", c.Payment).Wire("_tempData", Temp)
            .Wire("_bagHandler", Bag).Wire("_shopKind", ConstData.SHOP_KIND.COMPOSITION);
        var buy = OkButton(c.Root);
        // The buy button is paused while CompositionBuyButton is added and wired, then switched
        // back on, so its start-up code sees the full window and the bag.
        buy.gameObject.SetActive(false);
        c.Buy = buy.gameObject.AddComponent<CompositionBuyButton>().Wire("_bagHandler", Bag).Wire("_tempData", Temp).Wire("_fullWindow", c.Full);
        buy.gameObject.SetActive(true);
        return c;
    }

    /// <summary>The up and down buttons of the dialog's digit i.</summary>
    public ShopConfirmCounterButton CounterButton<T>(Dialog<T> d, int digit) =>
        Child<ShopConfirmCounterButton>(d.Root, "Counter" + digit).Wire("_digitText", d.Digits[digit])
            .Wire("_sumText", d.Payment.GetComponent<ShopConfirmPaymentSum>()).Wire("_counterOver", d.Counter).Wire("_tempData", Temp);

    /// <summary>The shop's OK button, opening the dialog when a product is selected.</summary>
    public ShopOKButton OkButton(GameObject dialog)
    {
        // This uses the same inactive-then-active order. The VisibleGameObject shows the given
        // dialog.
        var go = Inactive("ShopOK");
        go.AddComponent<VisibleGameObject>().Wire("_visibleList", new List<GameObject> { dialog });
        var ok = go.AddComponent<ShopOKButton>().Wire("_tempData", Temp);
        go.SetActive(true);
        return ok;
    }

    public static GameObject Inactive(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// This uses PlayerScene's helper, so children are parented the same way in both scenes.
    /// </summary>
    public static T Child<T>(GameObject parent, string name) where T : Component => PlayerScene.Child<T>(parent, name);
}
