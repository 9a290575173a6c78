using System.IO;
using UnityEngine;
using Xunit;
using K = BaseMissionData.MISSION_KIND;
using R = ConstData.ROOM_KIND;

public class MissionTests : GameTest
{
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

    static string SavedMissions() => File.ReadAllText(Path.Combine(Application.persistentDataPath, "MissionSaveData.json"));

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
        s.Close.clickCloseButton();
        Assert.True(s.Window.activeSelf);
        s.EndStamps();
        Engine.RunFrames(1);
        Assert.Equal("hanko", s.Se.Played[0].name);
        Assert.Equal(0, s.AnimeParent.transform.childCount);

        // The level-up: the observer finds an armour shop at level 2 among the saved rooms.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_MANSION_FLOOR, 1);
        RoomSaveData.Instance.createRoomData(1, 1, 2, R.ARMOR, 0);
        new GameObject("Observer").AddComponent<BuildLevelUpMissionObserver>().Wire("_tempData", s.Temp)
            .Wire("_rankList", s.Ranks).Wire("_missionClear", s.Clear).Wire("_missionWindow", s.Window);
        Engine.RunFrames(1);
        Assert.True(s.Data(1).TempClear);
        Stamp(s);

        // Coins: the collect check runs when the MissionClear object is shown (as a house's rent does).
        PlayerStats.InstancePlayerStats.addCoin(250);
        s.ClearObject.SetActive(true);
        Engine.RunFrames(2);
        Assert.Equal("300/300", s.NumText(2));
        Assert.False(s.ClearObject.activeSelf);
        Stamp(s);
        Assert.True(s.Data(2).Clear);

        s.Close.clickCloseButton();
        Assert.False(s.Window.activeSelf);
        Assert.Empty(Errors());
    }
}
