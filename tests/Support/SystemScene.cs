using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What the game's scenes hold for the services (fade, music, sound, notifications, ads), the options
/// and the monster book, built with the game's own components.</summary>
public static class SystemScene
{
    public static T Child<T>(GameObject parent, string name) where T : Component => PlayerScene.Child<T>(parent, name);

    /// <summary>A minimal HUD (PlayerStats on its canvas) over saved HP and rank, last played just now; statics as
    /// a new process has them, the next point healed in nextHeal seconds. (The full HUD: PlayerScene.BuildHud.)</summary>
    public static PlayerStats Hud(int hp, int rank = 1, int nextHeal = 30)
    {
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_HP, hp);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_PLAYER_RANK, rank);
        PlayerPrefs.SetInt("LastUnitTime", TimeTool.getNowUnixTime());
        PlayerPrefs.SetInt("LastHealCount", nextHeal);
        return PlayerHud.Build().Stats;
    }

    public static FadeManager Fader()
    {
        var go = new GameObject("FadeManager");
        return go.AddComponent<FadeManager>().Wire("_fadeImage", Child<Image>(go, "FadeImage"));
    }

    public static AudioSource Bgm()
    {
        var source = new GameObject("BGMManager").AddComponent<AudioSource>();
        source.gameObject.AddComponent<BGMManager>().Wire("_audioSource", source);
        return source;
    }

    /// <summary>SoundManager with its SEManager holding the named effects.</summary>
    public static AudioSource Se(params string[] clips)
    {
        var go = new GameObject("SoundManager");
        var source = go.AddComponent<AudioSource>();
        var list = new List<AudioClip>();
        foreach (var c in clips) list.Add(AudioClip.Create(c, 0.5f));
        var se = go.AddComponent<SEManager>().Wire("_audioSource", source).Wire("_clipList", list);
        go.AddComponent<SoundManager>().Wire("_managerSE", se);
        return source;
    }

    public static MansionBGMFader Music(AudioClip mansion, AudioClip shop) =>
        new GameObject("MansionBGMFader").AddComponent<MansionBGMFader>().Wire("_mansionBGM", mansion).Wire("_shopBGM", shop);

    /// <summary>The reward-movie SDK object and its manager, as the first scene holds them.</summary>
    public static AdfurikunMovieRewardUtility Reward()
    {
        var sdk = new GameObject("AdfurikunMovieRewardUtility").AddComponent<AdfurikunMovieRewardUtility>();
        new GameObject("AdfurikunMovieRewardManager").AddComponent<AdfurikunMovieRewardManager>();
        return sdk;
    }

    /// <summary>The scene's "Canvas" holding the hidden FullHealWindow.</summary>
    public static GameObject HealWindow()
    {
        var window = Child<Image>(new GameObject("Canvas"), "FullHealWindow").gameObject;
        window.SetActive(false);
        return window;
    }

    public static AdmobManager Admob()
    {
        var a = new GameObject("AdmobManager");
        a.SetActive(false);
        var m = a.AddComponent<AdmobManager>();
        m._androidBannerUnitId = "banner-id";
        m._androidInterstitialUnitId = "inter-id";
        a.SetActive(true);
        return m;
    }

    /// <summary>A toggle with its off image and the option component, its onValueChanged wired to the click as
    /// the scene wires it.</summary>
    public static (Toggle Toggle, Image Off) Option<T>(System.Action<T, bool> click, MansionBGMFader fader = null) where T : MonoBehaviour
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        var toggle = go.AddComponent<Toggle>();
        var off = Child<Image>(go, "Off");
        var option = go.AddComponent<T>().Wire("_offImage", off);
        if (fader != null) option.Wire("_fader", fader);
        toggle.onValueChanged.AddListener(on => click(option, on));
        go.SetActive(true);
        return (toggle, off);
    }

    // ---- the monster book ----
    public static GameObject Monster(string name, MonsterStats.ElementType defence, int[] areas, params string[] drops) =>
        Engine.Asset(() =>
        {
            var go = new GameObject(name);
            var m = go.AddComponent<MonsterStats>();
            m._name = name;
            m._elementType_Defence = defence;
            m.EncountArea = areas;
            m._dropItem = new GameObject[drops.Length];
            for (int i = 0; i < drops.Length; i++)
            {
                var item = new GameObject(drops[i]).AddComponent<MaterialStatus>().Wire("_name", drops[i]);
                m._dropItem[i] = item.gameObject;
            }
            Child<SpriteRenderer>(go, "Sprite").sprite = Sprite.Create(name + "_sprite");
            return go;
        });

    /// <summary>Registers the book page of a dungeon (one button per monster, OpenMonsterInfo on its onClick), the
    /// info page and the drop node prefabs.</summary>
    public static void Book(int dungeon, params GameObject[] monsters)
    {
        Resources.Register("Canvas_Monsters_Dungeon" + dungeon, Engine.Asset(() =>
        {
            var page = new GameObject("Canvas_Monsters_Dungeon" + dungeon);
            page.AddComponent<Canvas>();
            foreach (var monster in monsters)
            {
                var button = Child<Button>(page, monster.name);
                Child<Image>(button.gameObject, "Image");
                Child<Image>(button.gameObject, "Hatena");
                var b = button.gameObject.AddComponent<MonsterBook_MonsterButton>();
                b._monster = monster;
                button.onClick.AddListener(b.OpenMonsterInfo);
            }
            return page;
        }));
        Resources.Register("Canvas_Monster_Info", Engine.Asset(() =>
        {
            var info = new GameObject("Canvas_Monster_Info");
            var setter = info.AddComponent<MonsterBook_InfoSetter>();
            setter._monsterName = Child<Text>(info, "Name");
            setter._monsterImage = Child<Image>(info, "Image");
            setter._weakElement = Child<Text>(info, "Weak");
            setter._encountArea = Child<Text>(info, "Area");
            setter._dropItemContent = Child<RectTransform>(info, "Drops");
            return info;
        }));
        Resources.Register("Monster_DropItemNode", Engine.Asset(() => Child<Text>(new GameObject("Monster_DropItemNode"), "Text").transform.parent.gameObject));
    }
}
