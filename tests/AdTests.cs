/*
 * Checks the ad manager against the stub ad SDK, which records every BannerView and InterstitialAd
 * it makes in static Created lists. A banner or interstitial loads on the frame after it is asked
 * for, and a shown interstitial closes on the frame after Show. The last facts build a mansion
 * view whose reward movie heals the hero.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    public AdTests()
    {
        // The Created lists are static and outlive each fact, so they are emptied here to keep the
        // counts per fact.
        BannerView.Created.Clear();
        InterstitialAd.Created.Clear();
    }

    [Fact]
    public void TheBannerShowsAndTheInterstitialLoadsShowsOnLeavingTheDungeonAndIsAskedAgainWhenClosed()
    {
        var admob = SystemScene.Admob();
        // One frame lets both LoadAd callbacks run.
        Engine.RunFrames(1);
        var banner = BannerView.Created.Single();
        Assert.True(banner.Loaded);
        Assert.Equal(("banner-id", AdPosition.Bottom), (banner.AdUnitId, banner.Position));
        var first = InterstitialAd.Created.Single();
        Assert.Equal("inter-id", first.AdUnitId);

        // ShowCount rises at once. The close comes a frame later, and the replacement loads a
        // frame after that, hence the two frames.
        admob.showInterstitial();
        Assert.Equal(1, first.ShowCount);
        Engine.RunFrames(2);
        Assert.True(first.Destroyed);
        Assert.True(InterstitialAd.Created.Last().IsLoaded());
        Assert.Empty(Errors());
    }

    [Fact]
    public void PauseDropsBothAdsAndResumeAsksForNewOnes()
    {
        var admob = SystemScene.Admob();
        Engine.RunFrames(1);
        Engine.Pause(true);
        Assert.True(BannerView.Created.Single().Destroyed && InterstitialAd.Created.Single().Destroyed);
        // Both ads are destroyed while paused, so IsLoaded is false and this call must not show
        // anything; the 0 ShowCount below checks it.
        admob.showInterstitial();
        Engine.Pause(false);
        Engine.RunFrames(1);
        Assert.Equal(2, BannerView.Created.Count);
        Assert.True(BannerView.Created[1].Loaded);
        Assert.True(InterstitialAd.Created[1].IsLoaded());
        Assert.Equal(0, InterstitialAd.Created[0].ShowCount);
    }

    GameObject _window, _button;
    MansionViewAdvertise _view;
    PlayerStats _hud;

    /// <summary>
    /// The view object starts inactive so that activating it in a fact runs its set-up; the button
    /// starts hidden. With ready false the frame is skipped, so the reward stub never reports a
    /// prepared movie.
    /// </summary>
    void MansionWithReward(int hp, bool ready = true)
    {
        _hud = SystemScene.Hud(hp, nextHeal: 2);
        SystemScene.Admob();
        SystemScene.Reward();
        _window = SystemScene.HealWindow();
        var viewObject = new GameObject("MansionView");
        viewObject.SetActive(false);
        _button = new GameObject("AdvertiseButton");
        _button.AddComponent<OptionButtonManager>();
        _button.transform.SetParent(viewObject.transform);
        _button.SetActive(false);
        _view = viewObject.AddComponent<MansionViewAdvertise>().Wire("HP_PERCENTAGE", 40f).Wire("_advertiseButton", _button);
        if (ready) Engine.RunFrames(1);
    }

    [Fact]
    public void TheRewardMovieFillsHPUpdatesTheHudShowsFullHealWindowAndAsksForTheBannerAgain()
    {
        MansionWithReward(10);
        _view.gameObject.SetActive(true);
        Assert.True(_button.activeSelf);

        _button.GetComponent<OptionButtonManager>().clickAdvertiseButton();
        Assert.False(_button.activeSelf);
        // 1.1 s is past the stub's default one-second movie, so FINISH and CLOSE have been
        // reported.
        Engine.RunSeconds(1.1f);
        Assert.Equal(30, PlayerStats.PLAYER_CURRENT_HP);
        Assert.Equal("30 / 30", _hud._playerHPNum.text);
        Assert.Equal(30, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_HP));
        Assert.True(_window.activeSelf);
        Assert.Equal(2, BannerView.Created.Count);
        Assert.True(BannerView.Created[0].Destroyed);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheAdvertiseButtonStaysHiddenWithHPAtTheThresholdOrNoMovieReady()
    {
        // 40 % of the 30 maximum is 12, so HP 12 sits at the threshold and the button stays
        // hidden, while HP 10 in the fact above shows it.
        MansionWithReward(12);
        _view.gameObject.SetActive(true);
        Assert.False(_button.activeSelf);

        Restart();
        MansionWithReward(5, ready: false);
        _view.gameObject.SetActive(true);
        Assert.False(_button.activeSelf);
    }
}
