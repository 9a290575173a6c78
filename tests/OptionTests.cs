/*
 * Checks the option screen through real toggles and buttons. SystemScene.Option wires a toggle to
 * the given click handler and returns it with its off indicator, and each toggle test flips isOn
 * and then reads PlayerPrefs, AudioListener.volume and the indicator. The last two tests call
 * OptionButtonManager handlers directly and check the URL, web view, header, share shot or button
 * state they drive.
 */
using UnityEngine;
using Xunit;

public class OptionTests : GameTest
{
    [Fact]
    public void TheSoundToggleIgnoresItsFirstFrameThenSavesMutesAndBringsTheMansionMusicBack()
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_SOUND, 1);
        var music = SystemScene.Bgm();
        var mansion = AudioClip.Create("mansion", 60);
        // The toggle starts from the saved sound setting of 1, and the lambda routes each change
        // of isOn to clickSoundButton.
        var (toggle, off) = SystemScene.Option<OptionSoundButton>((o, on) => o.clickSoundButton(on), SystemScene.Music(mansion, null));
        Assert.True(toggle.isOn);
        Assert.False(off.enabled);
        // Setting the toggle from the saved value plays no music.
        Assert.Empty(music.Played);

        // Two frames pass before the first change, since the handler ignores its first frame.
        Engine.RunFrames(2);
        toggle.isOn = false;
        Assert.Equal(0, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_SOUND));
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(off.enabled);

        toggle.isOn = true;
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_SOUND));
        Assert.Equal(1f, AudioListener.volume);
        Assert.False(off.enabled);
        // Once sound is back on the music records two plays and is playing.
        Assert.Equal(2, music.Played.Count);
        Assert.True(music.isPlaying);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheNoticeToggleSavesNoticesOffAndOn()
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_NOTICE, 1);
        var (toggle, off) = SystemScene.Option<OptionNoticeButton>((o, on) => o.clickNoticeButton(on));
        Assert.True(toggle.isOn);
        toggle.isOn = false;
        Assert.Equal(0, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_NOTICE));
        Assert.True(off.enabled);
        toggle.isOn = true;
        Assert.Equal(1, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_NOTICE));
    }

    [Fact]
    public void TheInfoAppPageAndShareButtonsOpenThePageShowTheWebViewUntilPauseAndShoot()
    {
        var go = new GameObject("Options");
        var share = go.AddComponent<CaptureAndShareImage>();
        var options = go.AddComponent<OptionButtonManager>();
        options.SYTALORAppsHeader = new GameObject("Header");
        options.SYTALORAppsHeader.SetActive(false);
        options.webViewObject = new GameObject("WebView").AddComponent<SYTALORAppsWebView>();

        options.clickGameInfoButton();
        // clickGameInfoButton opens exactly one URL.
        Assert.Single(Application.OpenedURLs);
        options.clickSytalorAppsButton();
        Assert.True(options.SYTALORAppsHeader.activeSelf && options.webViewObject.IsVisible);
        options.clickSytalorCloseButton();
        Assert.False(options.SYTALORAppsHeader.activeSelf || options.webViewObject.IsVisible);
        options.clickSytalorAppsButton();
        // The web view is reopened first, so here it is the pause that hides the header and the
        // web view.
        Engine.Pause(true);
        Assert.False(options.SYTALORAppsHeader.activeSelf || options.webViewObject.IsVisible);
        options.clickTweetButton();
        // The share component sits on the same GameObject as the manager, and one tweet click
        // takes one shot.
        Assert.Equal(1, share.ShotCount);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheAdvertiseButtonDoesNothingUntilAMovieIsReady()
    {
        SystemScene.Reward();
        var button = new GameObject("AdvertiseButton").AddComponent<OptionButtonManager>();
        // Reward ads are set up but no movie is ready, so the click leaves the button active.
        button.clickAdvertiseButton();
        Assert.True(button.gameObject.activeSelf);
    }
}
