/*
 * Checks the monster book: which entries are revealed by PlayerPrefs flags keyed by monster name,
 * what the info page shows, that its weakness text matches DungeonCtrl's doubled element rate, and
 * which AudioSource plays the click. Ctrl builds the book controller on an object that also
 * carries the AudioSource the click sound must use. SystemScene.Monster and Book set up the
 * entries the controller lists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MonsterBookTests : GameTest
{
    static MonsterBookCtrl Ctrl()
    {
        var go = new GameObject("MonsterBookCtrl");
        go.AddComponent<AudioSource>();
        return go.AddComponent<MonsterBookCtrl>();
    }

    static Button ButtonOf(string monster) => GameObject.Find(monster).GetComponent<Button>();
    /// <summary>
    /// True when the named child's Image is enabled, meaning that part of the entry is visible.
    /// </summary>
    static bool Shows(Button b, string part) => b.transform.Find(part).GetComponent<Image>().enabled;

    [Fact]
    public void TheBookShowsMetMonstersAndTheInfoPageNamesTheDropsOnceDropped()
    {
        var slime = SystemScene.Monster("スライム", MonsterStats.ElementType.WATER, new[] { 1, 2 }, "ぷにぷに", "ゼリー");
        var bat = SystemScene.Monster("コウモリ", MonsterStats.ElementType.NORMAL, new[] { 2 });
        SystemScene.Book(1, slime, bat);
        // The name flag marks the Slime as met; only the Drop1 flag is set, so its second drop is
        // named and its first stays hidden as ？？？.
        PlayerPrefs.SetInt("スライム", 1);
        PlayerPrefs.SetInt("スライム_Drop1", 1);
        var ctrl = Ctrl();

        ctrl.OpenMonsterBook(1);
        Engine.RunFrames(1);
        Button met = ButtonOf("スライム"), unmet = ButtonOf("コウモリ");
        Assert.True(Shows(met, "Image") && !Shows(met, "Hatena") && met.interactable);
        Assert.True(!Shows(unmet, "Image") && Shows(unmet, "Hatena") && !unmet.interactable);

        met.onClick.Invoke();
        var info = Object.FindObjectOfType<MonsterBook_InfoSetter>();
        Assert.Equal("スライム", info._monsterName.text);
        Assert.Equal("スライム_sprite", info._monsterImage.sprite.name);
        Assert.Equal("出現エリア 1 , 2", info._encountArea.text);
        var drops = info._dropItemContent.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text);
        Assert.Equal(new[] { "？？？", "ゼリー" }, drops);
        // Opening the info page records a BookOpen flag for that monster.
        Assert.Equal(1, PlayerPrefs.GetInt("スライム_BookOpen"));

        // Opening page 0 clears the entries of page 1.
        ctrl.OpenMonsterBook(0);
        Assert.Null(GameObject.Find("スライム"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheWeaknessShownIsTheElementThatHitsTheMonsterDoubly()
    {
        var elements = new[] { ("火", DungeonCtrl.ElementType.Fire), ("水", DungeonCtrl.ElementType.Water), ("木", DungeonCtrl.ElementType.Wood) };
        var battle = Engine.Asset(() => new GameObject("Dungeon").AddComponent<DungeonCtrl>());
        SystemScene.Book(1);
        var info = ((GameObject)Object.Instantiate(Resources.Load("Canvas_Monster_Info"))).GetComponent<MonsterBook_InfoSetter>();
        // For each element the test finds the element named in the weakness text and checks
        // DungeonCtrl rates it at 2.0 against that monster's own element; a Normal monster shows
        // no weakness.
        foreach (var (name, defence) in new[] { ("Fire", MonsterStats.ElementType.FIRE), ("Water", MonsterStats.ElementType.WATER), ("Wood", MonsterStats.ElementType.WOOD) })
        {
            info.SetInfo(SystemScene.Monster(name, defence, new int[0]));
            var weak = elements.Single(e => info._weakElement.text == "弱点：" + e.Item1).Item2;
            var own = (DungeonCtrl.ElementType)System.Enum.Parse(typeof(DungeonCtrl.ElementType), name);
            Assert.Equal(2.0f, battle.CalElementRate(weak, own));
        }
        info.SetInfo(SystemScene.Monster("Normal", MonsterStats.ElementType.NORMAL, new int[0]));
        Assert.Equal("弱点：なし", info._weakElement.text);
    }

    [Fact]
    public void TheClickSoundPlaysOnTheBooksSource()
    {
        var ctrl = Ctrl();
        var click = new GameObject("Button").AddComponent<MonsterBookClickSE>();
        Engine.RunFrames(1);
        click.PlayClickSE(AudioClip.Create("click", 0.2f));
        // The clip plays on the book controller's AudioSource, not on the button's object.
        Assert.Equal("click", ctrl.GetComponent<AudioSource>().Played.Single().name);
    }
}
