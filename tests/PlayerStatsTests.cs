/*
 * Checks PlayerStats through the HUD built by PlayerScene: the HP text, rank, coins, gauge fill
 * and colour, and the heal countdown. SavedPlayer writes the PlayerPrefs that PlayerStats loads,
 * with the last save time set secondsAway seconds before now. A HUD built after it therefore heals
 * the time spent away before the first assertion.
 */
using UnityEngine;
using Xunit;

public class PlayerStatsTests : GameTest
{


    static void SavedPlayer(int hp, int rank, int coins, int secondsAway, int healCount)
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_HP, hp);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, rank);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, coins);
        // Stored as Unix seconds, so 300 seconds away at 30 seconds a point is worth 10 points.
        PlayerPrefs.SetInt("LastUnitTime", TimeTool.getNowUnixTime() - secondsAway);
        PlayerPrefs.SetInt("LastHealCount", healCount);
    }

    [Fact]
    public void FirstStartShowsFullHpRankAndCoinsThenHealsOnePointEveryThirtySecondsWithACountdown()
    {
        new GameObject("InitData").AddComponent<InitData>();
        var hud = PlayerScene.BuildHud();
        Engine.RunFrames(1);
        Assert.Equal("30 / 30", hud.Hp.text);
        Assert.Equal("1", hud.Rank.text);
        Assert.Equal(ConstData.NUM_INIT_GOLD.ToString(), hud.Coin.text);
        Assert.Equal(1f, hud.Gauge.fillAmount);
        Assert.Equal(Color.green, hud.Gauge.color);
        Assert.False(hud.HealTime.enabled);

        PlayerStats.PLAYER_CURRENT_HP = 8;
        // A quarter second per frame lets RunUntil step the countdown in small steps.
        Engine.FrameTime = 0.25f;
        Engine.RunUntil(() => hud.HealTime.enabled);
        // On the frame the countdown first appears, it already reads 29 seconds.
        Assert.Equal("00：29", hud.HealTime.text);
        Assert.Equal("8 / 30", hud.Hp.text);
        Assert.Equal(Color.red, hud.Gauge.color);
        Engine.RunUntil(() => PlayerStats.PLAYER_CURRENT_HP == 9);
        // Each healed point restarts the countdown at the full 30 seconds.
        Assert.Equal("00：30", hud.HealTime.text);
        Assert.Equal(Color.red, hud.Gauge.color);
        Engine.RunSeconds(29);
        Assert.Equal("00：01", hud.HealTime.text);
        Engine.RunSeconds(1);
        Assert.Equal("10 / 30", hud.Hp.text);
        // The gauge is red at 9 of 30 and green at 10 of 30, and the new HP is saved.
        Assert.Equal(Color.green, hud.Gauge.color);
        Assert.Equal(10, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_HP));
        Assert.Empty(Errors());
    }

    [Fact]
    public void TimeAwayHealsOnStartAndOnResumeUpToTheMaximumOfTheRank()
    {
        SavedPlayer(hp: 10, rank: 3, coins: 500, secondsAway: 300, healCount: 20);
        var hud = PlayerScene.BuildHud();
        Engine.RunFrames(1);
        // The 10 saved points plus 300 / 30 = 10 healed points give 20. Rank 3 allows 40, five
        // more per rank above the 30 of rank 1.
        Assert.Equal("20 / 40", hud.Hp.text);
        Assert.Equal("3", hud.Rank.text);
        Assert.Equal("500", hud.Coin.text);
        Assert.True(hud.HealTime.enabled);

        Engine.Pause(true);
        int count = hud.Stats._healTimeCount;
        // 20 missing points at 30 seconds each, less the seconds of the current countdown already
        // spent.
        Assert.Equal(20 * 30 - (30 - count), PlayerStats.HEAL_COMPLETE_TIME);
        PlayerPrefs.SetInt("LastUnitTime", TimeTool.getNowUnixTime() - 120);
        Engine.Pause(false);
        // Moving the save time 120 seconds back before resuming heals 120 / 30 = 4 points: 20 + 4
        // = 24.
        Assert.Equal(24, PlayerStats.PLAYER_CURRENT_HP);
        Assert.Equal("24 / 40", hud.Hp.text);

        SavedPlayer(hp: 90, rank: 20, coins: 500, secondsAway: 3600, healCount: 20);
        Restart();
        hud = PlayerScene.BuildHud();
        Engine.RunFrames(1);
        // Rank 20 allows 30 + 19 × 5 = 125. 90 plus 3600 / 30 = 120 points would pass that, so HP
        // stops at the maximum.
        Assert.Equal("125 / 125", hud.Hp.text);
        Assert.False(hud.HealTime.enabled);
        // At full HP the saved heal count is 30, not the 20 saved before.
        Assert.Equal(30, PlayerPrefs.GetInt("LastHealCount"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void CoinsStayWithinZeroAndTheCapAndAreSaved()
    {
        SavedPlayer(hp: 30, rank: 1, coins: 100, secondsAway: 0, healCount: 30);
        var hud = PlayerScene.BuildHud();
        Engine.RunFrames(1);
        hud.Stats.addCoin(-40);
        Assert.Equal("60", hud.Coin.text);
        Assert.Equal(60, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        // 60 − 61 would be −1, so the total stops at 0.
        hud.Stats.addCoin(-61);
        Assert.Equal(0, hud.Stats.getHasCoin());
        // 99999998 + 5 stops at the cap of 99999999, and the capped value is what gets saved.
        hud.Stats.addCoin(99999998);
        hud.Stats.addCoin(5);
        Assert.Equal("99999999", hud.Coin.text);
        Assert.Equal(99999999, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
    }

    [Fact]
    public void RankUpRaisesMaxHpAndGivesFiveUpToRank99AndRankResetHealsFully()
    {
        SavedPlayer(hp: 12, rank: 1, coins: 100, secondsAway: 0, healCount: 30);
        var hud = PlayerScene.BuildHud();
        Engine.RunFrames(1);
        hud.Stats.rankUp();
        Assert.Equal("2", hud.Rank.text);
        // A rank up adds five to both HP and the maximum: 12 + 5 = 17 of 35.
        Assert.Equal("17 / 35", hud.Hp.text);
        Assert.Equal(2, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK));

        PlayerStats.PLAYER_CURRENT_HP = 34;
        hud.Stats.rankUp();
        // 34 + 5 = 39 of 40 at rank 3.
        Assert.Equal("39 / 40", hud.Hp.text);

        hud.Stats.rankReset(98);
        // rankReset to 98 fills HP at 30 + 97 × 5 = 515.
        Assert.Equal("515 / 515", hud.Hp.text);
        hud.Stats.rankUp();
        hud.Stats.rankUp();
        // Two rank ups from 98 stop at 99, so the second one changes nothing.
        Assert.Equal(99, hud.Stats.getRank());
        // 30 + 98 × 5 = 520.
        Assert.Equal("520 / 520", hud.Hp.text);

        hud.Stats.rankReset(1);
        Assert.Equal("30 / 30", hud.Hp.text);
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK));
    }
}
