/*
 * Checks scene changes made through FadeManager and SceneFader: a fade out, a load of a scene
 * registered with Engine, then a fade in, with the HUD carried across. Mansion names the active
 * scene MansionScene, builds a fader and a HUD, and reads the fader's private image so the tests
 * can check its alpha. Door wires a MansionDungeonButton to a window that its VisibleGameObject
 * can show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneFadeTests : GameTest
{
    FadeManager _fader;
    PlayerStats _hud;
    Image _black;

    void Mansion(int hp)
    {
        SceneManager.SetActiveSceneName("MansionScene");
        _fader = SystemScene.Fader();
        // The image's alpha is the fade level, where 0 means fully clear.
        _black = _fader.Read<Image>("_fadeImage");
        _hud = SystemScene.Hud(hp);
        Engine.RunFrames(1);
    }

    static MansionDungeonButton Door(GameObject window)
    {
        var door = new GameObject("DungeonDoor");
        door.AddComponent<VisibleGameObject>().Wire("_visibleList", new[] { window });
        return door.AddComponent<MansionDungeonButton>();
    }

    [Fact]
    public void TheDungeonDoorFadesOutLoadsDungeonSelectAndFadesInKeepingTheHud()
    {
        Mansion(20);
        GameObject select = null;
        Engine.RegisterScene("DungeonSelect", () => select = new GameObject("DungeonSelect"));
        var door = Door(new GameObject("NoHPWindow"));

        door.clickDungeonButton();
        Assert.True(_fader.isFading);
        Engine.RunSeconds(0.25f);
        // A quarter second into the fade the image is about half dark and the scene has not
        // changed yet.
        Assert.InRange(_black.color.a, 0.4f, 0.6f);
        Assert.Equal("MansionScene", SceneManager.GetActiveScene().name);

        Engine.RunSeconds(0.3f);
        Assert.Equal("DungeonSelect", SceneManager.GetActiveScene().name);
        // Unity's overloaded equality makes a destroyed component compare equal to null, so this
        // shows the door went away with the old scene.
        Assert.True(door == null);
        Assert.NotNull(select);
        // The HUD is the same object after the load, with its canvas still on, while the fade in
        // is still running.
        Assert.False(_hud == null);
        Assert.True(_hud.GetComponent<Canvas>().enabled);
        Assert.True(_fader.isFading);

        Engine.RunSeconds(0.5f);
        Assert.False(_fader.isFading);
        // The fade in ends fully clear.
        Assert.Equal(0f, _black.color.a);
        Assert.Empty(Errors());
    }

    [Fact]
    public void WithNoHPTheDoorShowsItsWindowInsteadOfLoading()
    {
        Mansion(0);
        var window = new GameObject("NoHPWindow");
        window.SetActive(false);
        Door(window).clickDungeonButton();
        // With 0 HP the window is shown and no fade starts.
        Assert.True(window.activeSelf);
        Assert.False(_fader.isFading);
    }

    [Fact]
    public void APressWhileFadingIsDroppedAndASceneFaderLoadsOnce()
    {
        Mansion(20);
        int loads = 0;
        Engine.RegisterScene("DungeonScene1", () => loads++);
        // A credit load adds 100, so any stray load of the credits would show in the count.
        Engine.RegisterScene("CreditScene", () => loads += 100);
        var fadeObject = new GameObject("StartButton").AddComponent<SceneFader>();
        fadeObject.FadeTo = "DungeonScene1";
        fadeObject.ExitTime = 0.5f;
        fadeObject.EnterTime = 0.5f;
        Engine.RunFrames(1);

        fadeObject.FadeScene();
        Engine.RunSeconds(0.2f);
        // This second press and the credit click below both come during the running fade, and both
        // are dropped.
        fadeObject.FadeScene();
        new GameObject("Options").AddComponent<OptionButtonManager>().clickCreditButton();
        Engine.RunSeconds(1.5f);
        // Exactly one load happens, of the scene set in FadeTo.
        Assert.Equal(1, loads);
        Assert.Equal("DungeonScene1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheCreditsHideTheHudAndClosingThemReturnsToTheMansionWhoseCopiesOfTheServicesGiveWay()
    {
        Mansion(20);
        CreditCloseButton close = null;
        Engine.RegisterScene("CreditScene", () => close = new GameObject("Close").AddComponent<CreditCloseButton>());
        // Loading the mansion again builds a second fader and HUD, as a fresh scene would.
        Engine.RegisterScene("MansionScene", () => { SystemScene.Fader(); SystemScene.Hud(20); });

        new GameObject("Options").AddComponent<OptionButtonManager>().clickCreditButton();
        Engine.RunSeconds(1.1f);
        Assert.Equal("CreditScene", SceneManager.GetActiveScene().name);
        // The HUD's canvas is off while the credits are showing.
        Assert.False(_hud.GetComponent<Canvas>().enabled);

        close.clickCloseButton();
        Engine.RunSeconds(0.55f);
        Assert.Equal("MansionScene", SceneManager.GetActiveScene().name);
        // The HUD this test kept a reference to is shown again after the return.
        Assert.True(_hud.GetComponent<Canvas>().enabled);
        Engine.RunSeconds(0.1f);
        Assert.False(_fader.isFading);
        Assert.Single(Object.FindObjectsOfType<FadeManager>());
        // Only one fader and one HUD remain, so the copies made on reload are the ones that were
        // removed.
        Assert.Single(Object.FindObjectsOfType<PlayerStats>());
        Assert.Empty(Errors());
    }
}
