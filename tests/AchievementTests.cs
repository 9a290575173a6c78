/*
 * Drives the achievement screen through a built scene and checks the results both on screen and in
 * AchievementSaveData. Build wires an achievement list and a material bag, then runs two frames so
 * start-up work is done. Each fact then changes a counter through PlayerPrefs or PlayerStats, runs
 * frames so the screen notices, and reads rows, windows and the saved JSON. Restart followed by a
 * second Build shows what a later start reads back from that file.
 */
using System.IO;
using System.Linq;
using UnityEngine.UI;
using UnityEngine;
using Xunit;
using A = AchievementList.ACHIEVEMENT_KIND;

public class AchievementTests : GameTest
{
    /// <summary>
    /// Set by MaterialBag's out parameter inside Build; the default coin entry gives this material,
    /// and the first fact expects its name "Wood" in the reward text.
    /// </summary>
    GameObject _wood;

    /// <summary>
    /// With no entries given, three defaults are used: rank 2, coin 1000 rewarding 3 of _wood, and
    /// dungeon "Marga" with presentNum 50. The two frames let the scene start before any fact reads
    /// it.
    /// </summary>
    AchievementScene Build(params AchievementList.AchievementData[] entries)
    {
        var bag = MissionScene.MaterialBag(out _wood);
        if (entries.Length == 0)
            entries = new[] {
                MissionScene.Achievement(A.RANK, 2),
                MissionScene.Achievement(A.COIN, 1000, null, AchievementList.PRESENT_KIND.MATERIAL, 3, _wood),
                MissionScene.Achievement(A.DUNGEON, 1, "Marga", presentNum: 50) };
        var list = ScriptableObject.CreateInstance<AchievementList>().Wire("_achievementList", entries);
        var s = AchievementScene.Build(list, bag);
        Engine.RunFrames(2);
        return s;
    }

    /// <summary>
    /// The file name must match the one the save data writes, or the assertions read nothing.
    /// </summary>
    static string Saved() => File.ReadAllText(Path.Combine(Application.persistentDataPath, "AchievementSaveData.json"));

    [Fact]
    public void MetAchievementsListFirstAndTheirRewardGoesToCoinsOrTheBag()
    {
        var s = Build();
        Assert.Equal(3, AchievementSaveData.Instance.getAchievementCount());
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_CREATE_ACHIEVEMENT));
        // Nothing is met yet, so the label stays hidden.
        Assert.False(s.Label.activeSelf);

        // Rank 2 and Dungeon2ReachedGoal meet the rank and Marga entries but not coin 1000. The
        // expected listing puts the two met entries first, in list order, and the unmet coin entry
        // last.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, 2);
        PlayerPrefs.SetInt("Dungeon2ReachedGoal", 1);
        Engine.RunFrames(2);
        Assert.True(s.Label.activeSelf);
        s.Window.SetActive(true);
        Assert.Equal(new[] { "RANK 2", "DUNGEON 1Marga", "COIN 1000" }, new[] { s.Description(0), s.Description(1), s.Description(2) });
        Assert.True(s.Button(0).gameObject.activeSelf);
        Assert.False(s.Row(2).Find("PresentButton").gameObject.activeSelf);

        // The rank reward is 100 coins: the 100 coins start-up leaves plus 100 makes the expected
        // 200.
        s.Button(0).clickAchievementButton();
        Assert.Equal(200, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.Equal("100G", s.PresentText.text);
        Assert.True(s.PresentWindow.activeSelf);
        Assert.True(s.Row(0).Find("PresentImage/PresentReserveImage").gameObject.activeSelf);
        Assert.Equal("GetPresent", s.Row(0).GetComponent<Image>().sprite.name);
        Assert.Contains("\"_getPresent\":true", Saved());

        // 200 + 800 = 1000 meets the coin entry. Hiding and showing the window, one frame each,
        // relists the rows; there must still be three, with the coin entry now first.
        PlayerStats.InstancePlayerStats.addCoin(800);
        s.Window.SetActive(false);
        Engine.RunFrames(1);
        s.Window.SetActive(true);
        Engine.RunFrames(1);
        Assert.Equal(3, s.Parent.transform.childCount);
        Assert.Equal("COIN 1000", s.Description(0));
        s.Button(0).clickAchievementButton();
        Assert.Equal("Wood", s.PresentText.text);
        Assert.Equal(3, s.Bag.getBag()[0].Num);
        Assert.Empty(Errors());
    }

    [Fact]
    public void EachKindHoldsFromItsOwnCounterAndADungeonByItsPlaceInTheList()
    {
        // Six entries, one per condition: enemies 9 of 10 stays unmet, composition 5 of 5 is met,
        // and coin 101 stays unmet.
        Build(MissionScene.Achievement(A.ENEMY_NUM, 10), MissionScene.Achievement(A.COMPOSITION, 5),
            MissionScene.Achievement(A.DUNGEON, 1, "Abra"), MissionScene.Achievement(A.DUNGEON, 1, "Nuts"),
            MissionScene.Achievement(A.DUNGEON, 1, "Nowhere"), MissionScene.Achievement(A.COIN, 101));
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_ACHIEVE_ENEMY_NUM, 9);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_ACHIEVE_COMPOSITION_NUM, 5);
        // Only the Abra entry is expected to clear from this key; Nuts and the unknown Nowhere
        // stay unmet.
        PlayerPrefs.SetInt("Dungeon4ReachedGoal", 1);
        Engine.RunFrames(1);
        // Clear is read by list index straight from the save data, not from the screen.
        var held = Enumerable.Range(0, 6).Select(i => AchievementSaveData.Instance.getAchievementData(i).Clear);
        Assert.Equal(new[] { false, true, true, false, false, false }, held);
    }

    [Fact]
    public void AClearedAchievementStaysClearAfterALaterStartWhenItsConditionNoLongerHolds()
    {
        Build();
        // 100 + 900 = 1000 clears the coin entry (index 1) during the two frames; taking the 900
        // back then breaks the condition.
        PlayerStats.InstancePlayerStats.addCoin(900);
        Engine.RunFrames(2);
        PlayerStats.InstancePlayerStats.addCoin(-900);

        Restart();
        var s = Build();
        // Still three entries after the second start, so the loaded save is not added to again.
        Assert.Equal(3, AchievementSaveData.Instance.getAchievementCount());
        Assert.True(AchievementSaveData.Instance.getAchievementData(1).Clear);
        Assert.True(s.Label.activeSelf);
    }
}
