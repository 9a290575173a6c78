/*
 * Tests the dungeon select screen. Select builds an area whose start buttons take the listed
 * required ranks. SetRankSetting opens a button only when the rank is reached and, for the later
 * button tested, its gate pref is set. A start button fades to the dungeon scene at the chosen
 * area. A third test checks the area notice and the tutorial arrows across restarts.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DungeonSelectTests : GameTest
{
    [Fact]
    public void ChoosingADungeonOpensItsStartButtonsAndAStartButtonLoadsTheDungeonFromThatArea()
    {
        // Rank 6 with the first gate open reaches the rank-1 and rank-5 buttons but not the
        // rank-10 one.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, 6);
        PlayerPrefs.SetInt("Dungeon1_1", 1);
        bool loaded = false;
        // The callback flags that the dungeon scene was loaded.
        Engine.RegisterScene("DungeonScene1", () => loaded = true);
        var (area, selecter, buttons) = DungeonScene.Select(1, 5, 10);
        area.SetRankSetting();
        Assert.True(selecter.gameObject.activeSelf);
        Assert.Equal("Dungeon1", selecter._dungeonTitle.sprite.name);
        Assert.Equal(new[] { true, true, false }, buttons.Select(b => b.interactable));
        Assert.All(buttons, b => Assert.Equal("DungeonScene1", b.GetComponent<SceneFader>().FadeTo));
        Engine.RunFrames(1);

        // The start area is set before fading and is read back from DungeonCtrl.StartArea once the
        // scene loads.
        selecter.ChangeStartArea(4);
        buttons[1].GetComponent<SceneFader>().FadeScene();
        Assert.True(Engine.RunUntil(() => loaded, 5));
        Assert.Equal("DungeonScene1", SceneManager.GetActiveScene().name);
        Assert.Equal(4, DungeonCtrl.StartArea);
        Assert.Empty(Errors());
    }

    [Theory]
    [InlineData(0, 0, false, true)]  // the first area: rank short shows the shortage
    [InlineData(5, 0, false, false)] // a gate not yet opened stays shut without the shortage
    [InlineData(4, 1, false, true)]  // an opened gate with the rank short shows the shortage
    [InlineData(5, 1, true, false)]  // an opened gate with the rank reached opens
    public void AStartButtonOpensOnlyWithTheRankAndItsGate(int rank, int gate, bool open, bool shortage)
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, rank);
        PlayerPrefs.SetInt("Dungeon1_1", gate);
        var (area, _, buttons) = DungeonScene.Select(1, 5);
        area.SetRankSetting();
        // Rank 0 checks the first button, which needs rank 1; the other rows check the second
        // button, which needs rank 5 and whose gate is Dungeon1_1.
        var b = buttons[rank == 0 ? 0 : 1];
        Assert.Equal(open, b.interactable);
        Assert.Equal(shortage, b.transform.Find("RankShortage").gameObject.activeSelf);
        // The shortage label ends with the needed rank whether or not it is shown.
        Assert.Equal("必要ランク" + (rank == 0 ? 1 : 5), b.transform.Find("RankShortage/Text").GetComponent<Text>().text);
    }

    [Fact]
    public void TheNoticeShowsEachNewlyReachedAreaOnceAndTheArrowsOnlyBeforeTheFirstDungeon()
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, 6);
        string[] shown = new string[3];
        bool[] arrow = new bool[3];
        // Three starts with Restart between them, so what the notice and tutorial record carries
        // over; FirstEnterDungeon is set before the third start.
        for (int start = 0; start < 3; start++)
        {
            if (start == 2) PlayerPrefs.SetInt("FirstEnterDungeon", 1);
            var (area, _, _) = DungeonScene.Select(1, 5, 10);
            var notice = DungeonScene.Node(null, "Notice", typeof(Canvas));
            DungeonScene.Node(notice.transform, "AreaName", typeof(Image));
            DungeonScene.Node(notice.transform, "AreaNum", typeof(Image));
            notice.AddComponent<SelectAreaNotice>().Wire("_areaRanks", new[] { area })
                .Wire("_areaName", new[] { Sprite.Create("Cave") }).Wire("_areaNum", new[] { Sprite.Create("1"), Sprite.Create("4"), Sprite.Create("7") });
            var a = new GameObject("Arrow");
            a.SetActive(false);
            new GameObject("Tutorial").AddComponent<DungeonSelectTutorial>().Wire("_tutorialArrows", new[] { a });
            Engine.RunFrames(1);
            // A disabled canvas means no notice, which is recorded as null.
            shown[start] = notice.GetComponent<Canvas>().enabled ? notice.transform.Find("AreaNum").GetComponent<Image>().sprite.name : null;
            arrow[start] = a.activeSelf;
            Restart();
        }
        // Rank 6 reaches the areas needing ranks 1 and 5. The notice shows sprite 1, then 4, then
        // nothing, so each area is announced once, and 7, which needs rank 10, never appears.
        Assert.Equal(new[] { "1", "4", null }, shown);
        Assert.Equal(new[] { true, true, false }, arrow);
    }
}
