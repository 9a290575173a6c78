/*
 * Tests for the music and sound-effect components. Each test takes the music source from
 * SystemScene.Bgm(), drives the game's buttons or BGMManager, advances the engine by frames or
 * seconds, and checks which clip is set, whether it loops or plays, and the volume. The tests
 * cover the mansion/shop switch and the sound setting, intro-to-loop and jingle timing, restart
 * and fade rules of PlayBGM, pause and resume from the rank-up window, and named and indexed
 * effects.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    /// <summary>
    /// Two 60-second clips, long enough that neither ends during a test. xUnit builds a new
    /// instance for each test, so each test gets fresh clips.
    /// </summary>
    readonly AudioClip _mansion = AudioClip.Create("mansion", 60), _shop = AudioClip.Create("shop", 60);

    [Fact]
    public void TheMansionPlaysItsMusicTheShopDoorSwitchesToTheShopsAndCancelSwitchesBack()
    {
        // The sound setting is 1 before the first frame. Later in this test the listener volume is
        // expected to stay at 1 until the setting is changed to 0.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_SOUND, 1);
        var music = SystemScene.Bgm();
        SystemScene.Music(_mansion, _shop);
        var shopWindow = new GameObject("ShopWindow");
        shopWindow.SetActive(false);
        var door = new GameObject("EnterButton");
        door.AddComponent<VisibleGameObject>();
        var enter = door.AddComponent<MansionEnterButton>();
        enter.ShopWindow = shopWindow;
        var cancel = new GameObject("ShopClose").AddComponent<MansionShopBGMCancel>();
        // One frame lets the new components start. By then the mansion clip is set, playing and
        // looping, with no button pressed.
        Engine.RunFrames(1);
        Assert.Same(_mansion, music.clip);
        Assert.True(music.isPlaying && music.loop);

        enter.clickEnterButton();
        Assert.True(shopWindow.activeSelf);
        Assert.Same(_shop, music.clip);
        cancel.cancelShopBGM();
        Assert.Same(_mansion, music.clip);
        Assert.Equal(1f, AudioListener.volume);

        // With the setting at 0, clicking the door leaves the mansion clip in place and only the
        // listener volume drops to 0.
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_SOUND, 0);
        enter.clickEnterButton();
        Assert.Same(_mansion, music.clip);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheBattleIntroLoopsIntoItsBGMAndTheDungeonWaitsForTheJingleToEnd()
    {
        var music = SystemScene.Bgm();
        var bgm = BGMManager.InstanceBGMManager;
        // Intro lasts 1 s. At 0.5 s it is still the non-looping clip. At 1.1 s it has given way to
        // the looping battle clip.
        AudioClip intro = AudioClip.Create("intro", 1), battle = AudioClip.Create("battle", 10), win = AudioClip.Create("win", 2);

        bgm.StartBGMWithIntro(intro, battle);
        Engine.RunSeconds(0.5f);
        Assert.Same(intro, music.clip);
        Assert.False(music.loop);
        Engine.RunSeconds(0.6f);
        Assert.Same(battle, music.clip);
        Assert.True(music.loop);

        bool after = false;
        // This waits on the jingle's coroutine, so `after` turns true only once the 2 s jingle is
        // over. It is still false at 1.9 s and true by 2.1 s, and the mansion music follows.
        IEnumerator victory()
        {
            yield return bgm.StartCoroutine(bgm.PlayJingle(win));
            after = true;
            bgm.PlayBGM(_mansion, 0.5f, false);
        }
        bgm.StartCoroutine(victory());
        Engine.RunSeconds(1.9f);
        Assert.Same(win, music.clip);
        Assert.False(after);
        Engine.RunSeconds(0.2f);
        Assert.True(after);
        Assert.Same(_mansion, music.clip);
    }

    [Fact]
    public void PlayBGMKeepsTheSameClipUnlessAskedToRestartAndFadesTheOldOneOut()
    {
        var music = SystemScene.Bgm();
        var bgm = BGMManager.InstanceBGMManager;
        // The first call uses restart true, so Played gets its first entry. A second call with the
        // same clip and restart false adds nothing. A call with restart true adds a second entry.
        bgm.PlayBGM(_mansion, 0, true);
        Engine.RunSeconds(1);
        bgm.PlayBGM(_mansion, 0.5f, false);
        Assert.Single(music.Played);
        bgm.PlayBGM(_mansion, 0, true);
        Assert.Equal(2, music.Played.Count);

        // Half a second of fade. At 0.25 s the old clip is still set at roughly half volume. By
        // 0.55 s the new clip has taken over at full volume.
        bgm.PlayBGM(_shop, 0.5f, false);
        Engine.RunSeconds(0.25f);
        Assert.Same(_mansion, music.clip);
        Assert.InRange(music.volume, 0.4f, 0.6f);
        Engine.RunSeconds(0.3f);
        Assert.Same(_shop, music.clip);
        Assert.Equal(1f, music.volume);
    }

    [Fact]
    public void TheRankUpWindowPausesTheMusicAndItsOKResumesTheSameClip()
    {
        var music = SystemScene.Bgm();
        BGMManager.InstanceBGMManager.PlayBGM(_mansion, 0, true);
        Engine.RunSeconds(1);
        // The position is expected near 1 s after resuming, so the second paused second must not
        // advance the clip.
        BGMManager.InstanceBGMManager.PauseBGM(true);
        Assert.False(music.isPlaying);
        Engine.RunSeconds(1);
        Engine.Asset(() => new GameObject("RankUp").AddComponent<RankUp>()).clickRankUpOKButton();
        Assert.True(music.isPlaying);
        Assert.Same(_mansion, music.clip);
        Assert.InRange(music.time, 0.9f, 1.1f);
    }

    [Fact]
    public void ManagerSEPlaysTheNamedEffectAndNothingForAnUnknownNameAndSoundPlayerItsIndexedClip()
    {
        // Three named clips. Asking for an unknown name plays nothing and logs no error (see the
        // Errors check below).
        var se = SystemScene.Se("tonkachi", "hanko", "sound_rankup");
        SoundManager.Instance.ManagerSE.playSoundEffect("hanko");
        SoundManager.Instance.ManagerSE.playSoundEffect("none");
        Assert.Equal(new[] { "hanko" }, se.Played.Select(c => c.name));

        var go = new GameObject("HouseSound");
        var source = go.AddComponent<AudioSource>();
        var player = go.AddComponent<SoundPlayer>().Wire("_audioSource", source)
            .Wire("_clipList", new[] { AudioClip.Create("coin", 1), AudioClip.Create("door", 1) });
        // Index 1 plays "door" and the call without an argument plays "coin", in that order in
        // Played.
        player.clickPlaySound(1);
        player.clickPlaySound();
        Assert.Equal(new[] { "door", "coin" }, source.Played.Select(c => c.name));
        Assert.Empty(Errors());
    }
}
