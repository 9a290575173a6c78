/*
 * Tests a dungeon run from scene start to return. Waves advance by button, and the gate at area 4
 * is either passed or only recorded, depending on rank. The goal's treasure is given once across
 * runs, and ending the run saves HP and shows the interstitial ad. A theory checks each scenery
 * tile's chance and start area.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DungeonRunTests : GameTest
{
    [Fact]
    public void ARunWalksTheWavesOpensTheGateAtArea4AndGoesHomeSavingHp()
    {
        // Rank 5 starts at area 3 with two waves, so the second wave reaches the gate into area 4.
        var d = DungeonScene.Build(rank: 5, hp: 30, startArea: 3, waves: 2);
        d.Give(d.Sword);
        // The ad made during Build, whose show count is checked once the run has ended.
        var ad = InterstitialAd.Created.Last();
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        Assert.Equal(1, PlayerPrefs.GetInt("FirstEnterDungeon"));
        Assert.Equal("Cave", d.Find("DungeonTitle").GetComponent<Image>().sprite.name);
        Assert.Equal("エリア 3", d.Find("AreaNumBG/Text").GetComponent<Text>().text);
        Assert.Equal(30, d.Hero._HP);
        Assert.Equal("Sword", d.Hero._equipWeapon.GetComponent<BaseItemStats>().Name);
        Assert.NotNull(GameObject.Find("BGSet0(Clone)"));
        Assert.Equal("ここには 何もなかった・・・", d.Message.text);

        d.Ctrl.GoToNextWave_Button();
        Assert.True(d.RunUntilChoice());
        Assert.NotNull(GameObject.Find("area_endsign(Clone)"));
        var bg = GameObject.Find("BGSet0(Clone)").transform;   // each layer scrolled a tile and took a new one
        Assert.NotNull(bg.Find("Canvas_Ground/GroundObject/GroundObject"));
        Assert.NotNull(bg.Find("Canvas_BG/BGObject/BGObject"));
        Assert.NotNull(bg.Find("Canvas_Environment/EnvironmentObject").GetComponent<EnviromentCtrl>());
        Assert.Contains("ワープポイント", d.Message.text);

        // Rank 5 is enough, so the gate is both recorded as found (Dungeon1_1) and cleared. The
        // run then carries on into area 4 with the next background set.
        d.Ctrl.GoToNextWave_Button();
        Assert.True(Engine.RunUntil(() => PlayerPrefs.GetInt("Dungeon1_1_Clear") == 1));
        Assert.Equal(1, PlayerPrefs.GetInt("Dungeon1_1"));
        Assert.True(d.RunUntilChoice());
        Assert.Equal("エリア 4", d.Find("AreaNumBG/Text").GetComponent<Text>().text);
        Assert.NotNull(GameObject.Find("BGSet1(Clone)"));

        // Finishing asks for confirmation first, and only FinishDungeon loads the mansion, where
        // the HP of 30 is saved.
        d.Ctrl.ConfirmFinishDungeon();
        Assert.True(d.Find("ChooseUI/Button_Yes").activeSelf);
        d.Ctrl.FinishDungeon();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MansionScene"));
        Engine.RunFrames(2);
        Assert.Equal(30, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_HP));
        Assert.Equal(1, ad.ShowCount);
        Assert.Empty(Errors());
    }

    [Fact]
    public void AGateFoundWithTheRankShortIsSavedOpenAndALaterRunWithTheRankPassesIt()
    {
        // Rank 2 at the gate: the run goes home on its own with no choice shown, and the gate is
        // found but not cleared.
        var d = DungeonScene.Build(rank: 2, startArea: 4);
        d.Give(d.Sword);
        Engine.RunFrames(1);
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MansionScene"));
        Assert.Equal(1, PlayerPrefs.GetInt("Dungeon1_1"));
        Assert.Equal(0, PlayerPrefs.GetInt("Dungeon1_1_Clear"));

        Restart();
        // The prefs remain after Restart, and rank 3 is enough to clear this gate on the next run.
        d = DungeonScene.Build(rank: 3, startArea: 4);
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        Assert.Equal(1, PlayerPrefs.GetInt("Dungeon1_1_Clear"));
        Assert.Equal("エリア 4", d.Find("AreaNumBG/Text").GetComponent<Text>().text);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheGoalGivesItsTreasureOnlyOnTheFirstArrival()
    {
        // Two runs from area 9. The first brings the sword and reaches the goal, which gives 2
        // equipment records; the second adds nothing, so the count stays 2.
        for (int run = 0; run < 2; run++)
        {
            var d = DungeonScene.Build(startArea: 9, waves: 2);
            if (run == 0) d.Give(d.Sword);
            Engine.RunFrames(1);
            Assert.True(d.RunUntilChoice());
            d.Ctrl.GoToNextWave_Button();
            Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MansionScene"));
            Assert.Empty(Errors());
            Restart();
            Assert.Equal(1, PlayerPrefs.GetInt("Dungeon1ReachedGoal"));
            Assert.Equal(2, EquipmentSaveData.Instance.getEquipmentCount());
        }
    }

    [Theory]
    [InlineData(100, 1, 20)] // a rate of 100 always shows
    [InlineData(0, 1, 0)]    // a rate of 0 never shows
    [InlineData(100, 2, 0)]  // not before its area
    public void SceneryShowsAtItsRateFromItsArea(float rate, int area, int shown)
    {
        var d = DungeonScene.Build();
        // Makes a copy of the first scenery tile of the first background set. Setting runs 20
        // times, and the image is counted each time it ends up enabled.
        var tile = Object.Instantiate(d.Ctrl._dungeonBackGroundSet[0].GetComponent<DungeonEnviromentSet>().EnviromentPattern[0]);
        var env = tile.GetComponent<EnviromentCtrl>();
        env._activateRate = rate;
        env._activateArea = area;
        int count = 0;
        for (int i = 0; i < 20; i++) { env.Setting(); if (tile.GetComponent<Image>().enabled) count++; }
        Assert.Equal(shown, count);
    }
}
