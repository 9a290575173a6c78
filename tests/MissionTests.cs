/*
 * Checks mission progress, stamping and rank-up with a rank list built in each test. Progress
 * calls on MissionClear return true when a mission is reached; that sets TempClear and shows a
 * stamp, and the stamp animation then sets Clear and writes MissionSaveData.json. A stamp blocks
 * closing the window until EndStamps finishes it. After every mission of a rank is cleared and the
 * window closes, the rank goes up and the next rank's missions replace the list.
 */
using System.IO;
using UnityEngine;
using Xunit;
using K = BaseMissionData.MISSION_KIND;
using R = ConstData.ROOM_KIND;

public class MissionTests : GameTest
{
    /// <summary>
    /// Rank 1: build two weapon shops, bring an armour shop to level 2 levelUpMax times, and hold
    /// 300 coins; rank 2: build one tool shop.
    /// </summary>
    static MissionRankList TwoRanks(int levelUpMax = 1) => MissionScene.RankList(
        new BaseMissionData[] {
            MissionScene.Mission<BuildMissionData>(K.BUILD, 2, R.WEAPON),
            MissionScene.Mission<LevelUpMissionData>(K.LEVELUP, levelUpMax, R.ARMOR, 2),
            MissionScene.Mission<CollectMissionData>(K.COLLECT, 300) },
        new BaseMissionData[] { MissionScene.Mission<BuildMissionData>(K.BUILD, 1, R.TOOL) });

    static MissionScene Open(MissionRankList ranks)
    {
        var s = MissionScene.Build(ranks);
        Engine.RunFrames(2);
        s.Window.SetActive(true);
        return s;
    }

    /// <summary>
    /// Reads the saved JSON straight from disk to prove the progress was written.
    /// </summary>
    static string SavedMissions() => File.ReadAllText(Path.Combine(Application.persistentDataPath, "MissionSaveData.json"));

    /// <summary>
    /// Lets a pending stamp start, finishes it, then runs one frame for cleanup.
    /// </summary>
    static void Stamp(MissionScene s)
    {
        Engine.RunFrames(2);
        s.EndStamps();
        Engine.RunFrames(1);
    }

    [Fact]
    public void MissionsShowTheRankAndMoveOnWithBuildsLevelUpsAndCoinsUntilStampedClear()
    {
        var s = Open(TwoRanks());
        Assert.Equal(3, s.Temp.TempDataList.Count);
        Assert.Equal(new[] { "0/2", "0/1", "0/300" }, new[] { s.NumText(0), s.NumText(1), s.NumText(2) });
        Assert.Equal(-240f, s.Row(2).transform.localPosition.y);
        Assert.False(s.LastMessage.activeSelf);

        // The first weapon build returns false at 1/2 and is saved at once; the second reaches 2/2
        // and returns true.
        Assert.False(s.Clear.updateBuildClear(R.WEAPON));
        Assert.Equal("1/2", s.NumText(0));
        Assert.Contains("\"_num\":1", SavedMissions());
        Assert.True(s.Clear.updateBuildClear(R.WEAPON));
        Assert.True(s.Data(0).TempClear);
        Assert.True(s.Stamp(0).activeSelf);

        // The stamp plays by itself, and while it runs the window cannot be closed.
        Engine.RunFrames(2);
        Assert.Equal(1, s.AnimeParent.transform.childCount);
        Assert.True(s.Data(0).Clear);
        Assert.Contains("\"_clear\":true", SavedMissions());
        // While the stamp runs, the close button is ignored.
        s.Close.clickCloseButton();
        Assert.True(s.Window.activeSelf);
        s.EndStamps();
        Engine.RunFrames(1);
        Assert.Equal("hanko", s.Se.Played[0].name);
        Assert.Equal(0, s.AnimeParent.transform.childCount);

        // The level-up: the observer finds an armour shop at level 2 among the saved rooms.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_FLOOR, 1);
        // A one-floor mansion lets the observer scan floor 1 for this level-2 armour shop.
        RoomSaveData.Instance.createRoomData(1, 1, 2, R.ARMOR, 0);
        s.AddObserver();
        Engine.RunFrames(1);
        Assert.True(s.Data(1).TempClear);
        Stamp(s);

        // Coins: the collect check runs when the MissionClear object is shown (as a house's rent does).
        PlayerStats.InstancePlayerStats.addCoin(250);
        s.ClearObject.SetActive(true);
        Engine.RunFrames(2);
        Assert.Equal("300/300", s.NumText(2));
        // The MissionClear object hides itself again after its check.
        Assert.False(s.ClearObject.activeSelf);
        Stamp(s);
        Assert.True(s.Data(2).Clear);

        s.Close.clickCloseButton();
        Assert.False(s.Window.activeSelf);
        Assert.Empty(Errors());
    }

    [Fact]
    public void WithEveryMissionClearAndTheWindowsClosedTheRankGoesUpOnceWithItsTutorial()
    {
        // All three rank-1 missions are saved as cleared before the scene starts.
        for (int i = 0; i < 3; i++) MissionSaveData.Instance.createMission(1, i, 1).Clear = true;
        var s = MissionScene.Build(TwoRanks());
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_VIEW_TITLE, 1);
        // With the title seen and the base tutorial ended, the rank tutorial can run.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_TUTORIAL_BASE, (int)ConstData.TUTORIAL_BASE.END);
        s.Tutorial.gameObject.SetActive(true);
        s.Window.SetActive(true);
        Engine.RunFrames(2);
        // The rank-up waits until the mission window closes.
        Assert.False(s.RankUpWindow.activeSelf);
        s.Close.clickCloseButton();
        Engine.RunFrames(1);

        Assert.True(s.RankUpWindow.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK));
        Assert.Equal("2", s.RankText.text);
        Assert.Equal(35, PlayerStats.PLAYER_MAX_HP);
        Assert.True(s.BuildLabel.activeSelf && s.MissionLabel.activeSelf);
        // Music stays stopped until the rank-up window is confirmed with OK.
        Assert.False(s.Bgm.isPlaying);
        Engine.RunSeconds(0.4f);
        Assert.Equal("sound_rankup", s.Se.Played[0].name);
        Assert.True(s.Actors[5].transform.GetChild(0).gameObject.activeSelf);
        MissionScene.Finish(s.Actors[5]);
        Engine.RunFrames(1);
        // Finishing actor 5's tutorial records the rank tutorial as seen.
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_TUTORIAL_RANK));

        s.RankUp.clickRankUpOKButton();
        Assert.True(s.Bgm.isPlaying);
        s.RankUpWindow.SetActive(false);
        s.Window.SetActive(true);
        // The window now lists the one rank-2 mission, at 0/1.
        Assert.Single(s.Temp.TempDataList);
        Assert.Equal("0/1", s.NumText(0));
        Assert.Empty(Errors());
    }

    [Fact]
    public void OnlyABuildOfTheAskedKindCountsAndProgressIsKeptForALaterStart()
    {
        var s = Open(TwoRanks());
        // The wrong kind, or the right kind below level 2, leaves every count unchanged.
        Assert.False(s.Clear.updateBuildClear(R.ARMOR));
        Assert.False(s.Clear.updateLevelUpClear(R.WEAPON, 3));
        Assert.False(s.Clear.updateLevelUpClear(R.ARMOR, 1));
        Assert.Equal(new[] { "0/2", "0/1" }, new[] { s.NumText(0), s.NumText(1) });
        s.Clear.updateBuildClear(R.WEAPON);

        Restart();
        s = Open(TwoRanks());
        // After a restart the saved 1/2 returns, but TempClear does not.
        Assert.Equal("1/2", s.NumText(0));
        Assert.False(s.Data(0).TempClear);
    }

    [Fact]
    public void AReachedMissionWaitingForItsStampDoesNotSwallowTheNextBuild()
    {
        var s = Open(MissionScene.RankList(new BaseMissionData[] {
            MissionScene.Mission<BuildMissionData>(K.BUILD, 1, R.WEAPON),
            MissionScene.Mission<BuildMissionData>(K.BUILD, 1, R.ARMOR) }));
        s.Close.clickCloseButton();
        // The window is closed first, so the weapon stamp stays pending while the armour build is
        // counted.
        Assert.True(s.Clear.updateBuildClear(R.WEAPON));
        Assert.True(s.Clear.updateBuildClear(R.ARMOR));
        Assert.True(s.Data(1).TempClear);
        Assert.Equal("1/1", s.NumText(1));
    }

    [Fact]
    public void TheObserverCountsARoomOnceNotOncePerFrame()
    {
        var s = Open(TwoRanks(levelUpMax: 2));
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_FLOOR, 1);
        // Level 3 still counts toward the level-2 target, while the level-5 house is of the wrong
        // kind.
        RoomSaveData.Instance.createRoomData(1, 1, 3, R.ARMOR, 0);
        RoomSaveData.Instance.createRoomData(1, 2, 5, R.NORMAL_HOUSE, 0);
        s.AddObserver();
        Engine.RunFrames(5);
        // After five frames the count is 1, not 5, so one room is counted only once.
        Assert.Equal("1/2", s.NumText(1));
        Assert.False(s.Data(1).TempClear);

        RoomSaveData.Instance.createRoomData(1, 3, 2, R.ARMOR, 0);
        Engine.RunFrames(5);
        Assert.Equal("2/2", s.NumText(1));
        // Either flag may be set, depending on whether the stamp has already run.
        Assert.True(s.Data(1).TempClear || s.Data(1).Clear);
    }

    [Fact]
    public void PastTheLastRankTheWindowShowsTheLastMessageAndNoRankUpFollows()
    {
        // Rank 3 lies beyond the two ranks given; it is set before and after Build so it holds
        // when the scene starts.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, 3);
        var s = MissionScene.Build(TwoRanks());
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, 3);
        Engine.RunFrames(2);
        s.Window.SetActive(true);
        Assert.True(s.LastMessage.activeSelf);
        Assert.Empty(s.Temp.TempDataList);
        s.Close.clickCloseButton();
        Engine.RunFrames(2);
        Assert.False(s.RankUpWindow.activeSelf);
    }

    [Fact]
    public void ACollectMissionCountsTheHeldMaterialByNameOrTheCoinsShownCapped()
    {
        var bag = MissionScene.MaterialBag(out var wood);
        bag.addMultipleItem(wood, 5, ConstData.ITEM_KIND.MATERIAL);
        var s = MissionScene.Build(MissionScene.RankList(new BaseMissionData[] {
            MissionScene.Mission<CollectMissionData>(K.COLLECT, 500),
            MissionScene.Mission<CollectMissionData>(K.COLLECT, 3, material: wood) }), bag: bag);
        Engine.RunFrames(2);
        s.Window.SetActive(true);
        s.ClearObject.SetActive(true);
        Engine.RunFrames(1);
        // The coin mission shows the 100 held of 500; the 5 pieces of wood show capped at 3, which
        // clears it.
        Assert.Equal(new[] { "100/500", "3/3" }, new[] { s.NumText(0), s.NumText(1) });
        Assert.False(s.Data(0).TempClear);
        Assert.True(s.Data(1).TempClear);
    }
}
