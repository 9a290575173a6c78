/*
 * Checks the rank change window built on a three-rank mission list: one build mission at rank 1, a
 * build and a collect mission at rank 2, and one build mission at rank 3. Digit buttons change the
 * chosen rank, and a digit turns red when that rank is out of range. The OK button then either
 * refuses, or saves the rank and rebuilds the missions, rooms and floors for it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using K = BaseMissionData.MISSION_KIND;
using R = ConstData.ROOM_KIND;

public class RankChangeTests : GameTest
{
    static RankChangeScene Build() => RankChangeScene.Build(MissionScene.RankList(
        new BaseMissionData[] { MissionScene.Mission<BuildMissionData>(K.BUILD, 1, R.WEAPON) },
        new BaseMissionData[] { MissionScene.Mission<BuildMissionData>(K.BUILD, 1, R.TOOL), MissionScene.Mission<CollectMissionData>(K.COLLECT, 500) },
        new BaseMissionData[] { MissionScene.Mission<BuildMissionData>(K.BUILD, 1, R.ARMOR) }), 2);

    [Fact]
    public void TheCounterPicksARankAndOKRebuildsMissionsRoomsAndFloorsForIt()
    {
        var s = Build();
        // Two frames let the scene start before any button is pressed.
        Engine.RunFrames(2);
        s.OnesButton.clickCounterUpButton();
        // Two presses from the shown rank 1 give 3.
        s.OnesButton.clickCounterUpButton();
        Assert.Equal("3", s.Ones.text);
        Assert.Equal(Color.white, s.Ones.color);
        s.Ok.clickRankChangeButton();
        Engine.RunFrames(1);

        Assert.Equal(3, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK));
        Assert.Equal(40, PlayerStats.PLAYER_MAX_HP);
        // Every mission of ranks 1 and 2 counts as cleared when moving to rank 3.
        Assert.True(new[] { (1, 0), (2, 0), (2, 1) }.All(m => MissionSaveData.Instance.searchMissionData(m.Item1, m.Item2).Clear));
        // Four missions are saved: the three of ranks 1 and 2 plus the one of rank 3.
        Assert.Equal(4, MissionSaveData.Instance.getMissionCount());
        Assert.True(BuildSaveData.Instance.searchBuildData(2, 1).Build);
        Assert.Equal(2, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_FLOOR));
        var rooms = RoomSaveData.Instance.getRoomDatas(1);
        // Floor 1 holds the weapon and tool rooms that the earlier missions build.
        Assert.Equal(new[] { (R.WEAPON, 1, 2), (R.TOOL, 2, 1) }, rooms.Select(r => (r.Kind, r.Number, r.Level)));
        Assert.False(s.Window.activeSelf);
        Assert.True(s.Missions.Window.activeSelf);
        // The mission window shows progress on the rank 3 mission starting from zero.
        Assert.Equal("0/1", s.Missions.NumText(0));
        // The old floor object is gone and the floor 2 mansion and its room object exist.
        Assert.Null(GameObject.Find("OldFloor"));
        Assert.NotNull(MansionDataKeeper.Instance.getMansion("MansionFloor2"));
        Assert.NotNull(GameObject.Find("Weapon2(Clone)"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void DigitsWrapAndOnlyRanksFromOneToPastTheLastMissionRankAreTaken()
    {
        var s = Build();
        Engine.RunFrames(2);
        s.OnesButton.clickCounterDownButton();
        // Rank 0 is out of range, so the digit is red and OK is refused.
        Assert.Equal(Color.red, s.Ones.color);
        s.Ok.clickRankChangeButton();
        s.OnesButton.clickCounterDownButton();
        // The ones digit wraps from 0 down to 9, and from 9 up to 0.
        Assert.Equal("9", s.Ones.text);
        s.OnesButton.clickCounterUpButton();
        Assert.Equal("0", s.Ones.text);
        for (int i = 0; i < 4; i++) s.OnesButton.clickCounterUpButton();
        // Ones at 4 gives rank 4, one past the last mission rank, and that rank is still allowed.
        Assert.Equal(Color.white, s.Tens.color);
        s.TensButton.clickCounterUpButton();
        // Rank 14 is out of range.
        Assert.Equal(Color.red, s.Tens.color);
        s.Ok.clickRankChangeButton();
        s.TensButton.clickCounterDownButton();
        s.OnesButton.clickCounterUpButton();
        // Rank 5 is out of range too, so 4 is the highest rank taken.
        Assert.Equal(Color.red, s.Ones.color);
        s.Ok.clickRankChangeButton();
        // All three refused presses leave rank 1 saved and the window open.
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK));
        Assert.True(s.Window.activeSelf);
    }
}
