/*
 * Runs the title scene over two process starts. The first build seeds the saved defaults and shows
 * the blinking title until its start button is pressed. After a restart, the saved coins are kept
 * and the title is skipped.
 */
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    [Fact]
    public void FirstStartShowsTheBlinkingTitleUntilStartIsPressedAndALaterStartSkipsIt()
    {
        var scene = TitleScene.Build();
        Assert.Equal(100, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_VERSION));
        Assert.Equal(ConstData.NUM_INIT_GOLD, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_ENTRANCE_LEVEL));

        Engine.RunFrames(1);
        Assert.True(scene.Title.activeSelf);
        Assert.False(scene.Mansion.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_VIEW_TITLE));

        // The start image is sampled half a second apart, and its enabled state must flip between
        // the two samples.
        Engine.RunSeconds(0.5f);
        bool first = scene.StartImage.enabled;
        Engine.RunSeconds(0.5f);
        Assert.NotEqual(first, scene.StartImage.enabled);

        scene.StartButton.clickTitleStartButton();
        Assert.False(scene.Title.activeSelf);
        Assert.True(scene.Mansion.activeSelf);

        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_COIN, 555);
        Restart();
        scene = TitleScene.Build();
        Engine.RunFrames(1);
        Assert.Equal(555, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN));
        Assert.False(scene.Title.activeSelf);
        Assert.Empty(Errors());
    }
}
