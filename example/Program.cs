// The start: a console program doing the engine's part for the game's first scene. It builds the scene's objects
// with the game's own components (the title and the player's HUD), wires their fields as the scene would, runs
// frames, presses the start button and prints what a player would see.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static void Main(string[] args)
    {
        Engine.Reset(args.Length > 0 ? args[0] : null);
        bool firstStart = PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_VERSION) == 0;
        var scene = TitleScene.Build();
        var hud = PlayerHud.Build();
        Console.WriteLine(firstStart ? "Fresh install: InitData wrote the defaults." : "Saved data found: no default rewritten.");
        Console.WriteLine($"  rank {PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_RANK)}, coins {PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_COIN)}, " +
                          $"sound {PlayerPrefs.GetInt(DataKey.DATAKEY_INT_SOUND)}, version {PlayerPrefs.GetInt(DataKey.DATAKEY_INT_GAME_VERSION)}");
        Engine.RunFrames(1);
        Console.WriteLine("Title shown: " + scene.Title.activeSelf + ", mansion shown: " + scene.Mansion.activeSelf);
        Console.WriteLine($"HUD: HP {hud.Hp.text}, rank {hud.Rank.text}, coins {hud.Coin.text}, " +
                          (hud.HealTime.enabled ? "next heal in " + hud.HealTime.text : "no heal pending"));
        if (scene.Title.activeSelf)
        {
            for (int i = 0; i < 4; i++)
            {
                Engine.RunSeconds(0.5f);
                Console.WriteLine($"  after {Time.time:F1} s the start image is " + (scene.StartImage.enabled ? "on" : "off"));
            }
            scene.StartButton.clickTitleStartButton();
            Console.WriteLine("Start pressed. Title shown: " + scene.Title.activeSelf + ", mansion shown: " + scene.Mansion.activeSelf);
        }
        Console.WriteLine("Run again with the same folder: the title is skipped. Data folder: " + Application.persistentDataPath);
    }
}

/// <summary>The first scene: InitData, the title objects and the rest, TitleViewer and TitleStartButton.</summary>
public class TitleScene
{
    public GameObject Title, Mansion;
    public TitleStartButton StartButton;
    public Image StartImage;

    public static TitleScene Build()
    {
        var s = new TitleScene();
        new GameObject("InitData").AddComponent<InitData>();
        s.Title = new GameObject("Title");
        s.Mansion = new GameObject("Mansion");
        s.Title.SetActive(false);
        var changer = new GameObject("TitleVisibleChanger").AddComponent<TitleVisibleChanger>()
            .Wire("_titleViewList", new List<GameObject> { s.Title })
            .Wire("_nonTitleViewList", new List<GameObject> { s.Mansion });
        new GameObject("TitleViewer").AddComponent<TitleViewer>().Wire("_titleVisible", changer);
        var startObject = new GameObject("TitleStartButton");
        startObject.transform.SetParent(s.Title.transform);
        s.StartImage = startObject.AddComponent<Image>();
        s.StartButton = startObject.AddComponent<TitleStartButton>().Wire("_titleVisible", changer).Wire("_image", s.StartImage);
        return s;
    }
}

/// <summary>The player's HUD in the first scene: a Canvas with PlayerStats, its HP gauge and texts (PlayerStats'
/// Start runs at the next frame). The tests build it too.</summary>
public class PlayerHud
{
    public PlayerStats Stats;
    public Canvas Canvas;
    public Image Gauge;
    public Text Hp, HealTime, Rank, Coin;

    public static PlayerHud Build()
    {
        var go = new GameObject("PlayerStatsCanvas");
        T Child<T>(string name) where T : Component { var c = new GameObject(name); c.transform.SetParent(go.transform); return c.AddComponent<T>(); }
        var h = new PlayerHud
        {
            Canvas = go.AddComponent<Canvas>(), Gauge = Child<Image>("HPGauge"), Hp = Child<Text>("HPNum"),
            HealTime = Child<Text>("HealTime"), Rank = Child<Text>("RankNum"), Coin = Child<Text>("CoinNum"),
        };
        h.Stats = go.AddComponent<PlayerStats>();
        h.Stats._playerHPGauge = h.Gauge;
        h.Stats._playerHPNum = h.Hp;
        h.Stats._playerHealTime = h.HealTime;
        h.Stats._playerRankNum = h.Rank;
        h.Stats._playerCoinNum = h.Coin;
        return h;
    }
}
