using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DungeonRunTests : GameTest
{
    [Fact]
    public void ARunWalksTheWavesOpensTheGateAtArea4AndGoesHomeSavingHp()
    {
        var d = DungeonScene.Build(rank: 5, hp: 30, startArea: 3, waves: 2);
        d.Give(d.Sword);
        var ad = InterstitialAd.Created.Last();
        Engine.RunFrames(1);
        Assert.True(d.RunUntilChoice());
        Assert.Equal(1, PlayerPrefs.GetInt("FirstEnterDungeon"));
        Assert.Equal("Cave", d.Find("DungeonTitle").GetComponent<Image>().sprite.name);
        Assert.Equal("エリア 3", d.Find("AreaNumBG/Text").GetComponent<Text>().text);
        Assert.Equal(30, d.Hero._HP);
        Assert.Equal("Sword", d.Hero._equipWeapon.GetComponent<BaseItemStats>().Name);
        Assert.NotNull(GameObject.Find("BGSet0(Clone)"));
        Assert.Equal("ここには 何もなかった・・・", d.Message.text);

        d.Ctrl.GoToNextWave_Button();
        Assert.True(d.RunUntilChoice());
        Assert.NotNull(GameObject.Find("area_endsign(Clone)"));
        var bg = GameObject.Find("BGSet0(Clone)").transform;   // each layer scrolled a tile and took a new one
        Assert.NotNull(bg.Find("Canvas_Ground/GroundObject/GroundObject"));
        Assert.NotNull(bg.Find("Canvas_BG/BGObject/BGObject"));
        Assert.NotNull(bg.Find("Canvas_Environment/EnvironmentObject").GetComponent<EnviromentCtrl>());
        Assert.Contains("ワープポイント", d.Message.text);

        d.Ctrl.GoToNextWave_Button();
        Assert.True(Engine.RunUntil(() => PlayerPrefs.GetInt("Dungeon1_1_Clear") == 1));
        Assert.Equal(1, PlayerPrefs.GetInt("Dungeon1_1"));
        Assert.True(d.RunUntilChoice());
        Assert.Equal("エリア 4", d.Find("AreaNumBG/Text").GetComponent<Text>().text);
        Assert.NotNull(GameObject.Find("BGSet1(Clone)"));

        d.Ctrl.ConfirmFinishDungeon();
        Assert.True(d.Find("ChooseUI/Button_Yes").activeSelf);
        d.Ctrl.FinishDungeon();
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "MansionScene"));
        Engine.RunFrames(2);
        Assert.Equal(30, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_PLAYER_HP));
        Assert.Equal(1, ad.ShowCount);
        Assert.Empty(Errors());
    }
}
