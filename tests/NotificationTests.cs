/*
 * Drives PushCtrl against a recorded list of AndroidJavaObject calls to check when the
 * heal-complete notification is registered and when it is cancelled. Start saves the notice
 * setting, builds a HUD at the given HP and runs two frames, so PushCtrl has started before any
 * assertion. Calls and Registered then read the recorded calls, and Registered gives null when no
 * SetNotification call was made.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NotificationTests : GameTest
{
    PlayerStats _hud;

    void Start(int hp, int notice = 1)
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_NOTICE, notice);
        _hud = SystemScene.Hud(hp);
        // PushCtrl is created only after the notice setting and the HUD exist.
        new GameObject("PushCtrl").AddComponent<PushCtrl>();
        Engine.RunFrames(2);
    }

    /// <summary>
    /// Copies the recorded calls into method and argument pairs, so later asserts can count and
    /// order them.
    /// </summary>
    static (string Method, object[] Args)[] Calls() => AndroidJavaObject.Calls.Select(c => (c.Method, c.Args)).ToArray();
    /// <summary>
    /// SingleOrDefault gives null when nothing was registered and throws if SetNotification was
    /// called twice. Each test that reads it therefore also proves there was at most one
    /// registration.
    /// </summary>
    static object[] Registered() => AndroidJavaObject.Calls.Where(c => c.Method == "SetNotification").Select(c => c.Args).SingleOrDefault();

    [Fact]
    public void PausingRegistersTheHealCompleteNotificationAndResumingCancelsIt()
    {
        Start(20);
        Assert.Equal("RegisterNotifications", Calls().Single().Method);
        // A PushManager asking PushCtrl to register again records a second RegisterNotifications
        // call.
        new GameObject("PushManager").AddComponent<PushManager>().registerPushCtrl();
        Assert.Equal(new[] { "RegisterNotifications", "RegisterNotifications" }, Calls().Select(c => c.Method));

        Engine.Pause(true);
        // Missing points times the heal interval, less the part of the current countdown already
        // spent. The asserted range of nine to ten intervals allows up to one interval to have
        // passed.
        int due = (PlayerStats.PLAYER_MAX_HP - PlayerStats.PLAYER_CURRENT_HP) * PlayerStats.TIME_TO_HEAL - (PlayerStats.TIME_TO_HEAL - _hud._healTimeCount);
        Assert.InRange(due, 9 * 30, 10 * 30);
        // Index 4 of the expected arguments carries the computed delay. The other entries pin the
        // two texts, the two flags and the trailing 1.
        Assert.Equal(new object[] { "たいりょく が ぜんかいふく した!", "勇者のマンション", false, true, due, 1 }, Registered());

        Engine.Pause(false);
        // Resuming ends with a call that cancels every pending notification.
        Assert.Equal("CancelAll", Calls().Last().Method);
        Assert.Empty(Errors());
    }

    [Theory]
    [InlineData(30, 1, false)]
    [InlineData(20, 0, false)]
    [InlineData(20, 1, true)]
    public void NoNotificationAtFullHPWithNoticesOffOrInADungeon(int hp, int notice, bool dungeon)
    {
        Start(hp, notice);
        // The dungeon controller is disabled, so only its presence in the scene can stop the
        // registration.
        if (dungeon) new GameObject("DungeonCtrl").AddComponent<DungeonCtrl>().enabled = false;
        Engine.Pause(true);
        Assert.Null(Registered());
    }

    [Fact]
    public void TheBackKeyOutsideTheDungeonRegistersTheNotificationAndQuits()
    {
        Start(20);
        SystemScene.Admob();
        Input.PressKey(KeyCode.Escape);
        Engine.RunFrames(1);
        Assert.True(Application.QuitRequested);
        // Index 4 is the delay argument, as in the argument list of the first test.
        Assert.Equal(PlayerStats.HEAL_COMPLETE_TIME, Registered()[4]);
    }

    [Fact]
    public void TheBackKeyRightAfterAFullHealRegistersNothing()
    {
        Start(10);
        SystemScene.Admob();
        SystemScene.Reward();
        SystemScene.HealWindow();
        Engine.RunFrames(1);
        AdfurikunMovieRewardManager.InstanceAdfurikun.playMovieReward();
        // HP must reach the maximum within RunUntil's limit, so the back key below is pressed with
        // HP already full.
        Assert.True(Engine.RunUntil(() => PlayerStats.PLAYER_CURRENT_HP == PlayerStats.PLAYER_MAX_HP, 2));
        Input.PressKey(KeyCode.Escape);
        Engine.RunFrames(1);
        Assert.True(Application.QuitRequested);
        Assert.Null(Registered());
    }

    [Fact]
    public void TheBackKeyInTheDungeonIsIgnored()
    {
        Start(20);
        SystemScene.Admob();
        new GameObject("DungeonCtrl").AddComponent<DungeonCtrl>().enabled = false;
        Input.PressKey(KeyCode.Escape);
        Engine.RunFrames(1);
        // Inside a dungeon the back key neither quits nor registers anything.
        Assert.False(Application.QuitRequested);
        Assert.Null(Registered());
    }
}
