using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using KIND = ConstData.ROOM_KIND;

public class MansionTests : GameTest
{
    static int Now => TimeTool.getNowUnixTime();

    [Fact]
    public void J9_ScreenSetupLetterboxesTheDesignAndGivesTheCanvasTheMainCamera()
    {
        Screen.width = 1125; Screen.height = 2436;
        new GameObject("FPS").AddComponent<FPSSetting>();
        Assert.Equal((0, 60), (QualitySettings.vSyncCount, Application.targetFrameRate));

        var camGo = new GameObject("Main Camera") { tag = "MainCamera" };
        var cam = camGo.AddComponent<Camera>();
        camGo.AddComponent<CameraAspect>();
        float h = (1136f / 640f) / (2436f / 1125f);
        Assert.Equal(new Rect(0, (1 - h) / 2, 1, h), cam.rect);
        Engine.RunFrames(1);
        Assert.Null(camGo.GetComponent<CameraAspect>());

        var canvasGo = new GameObject("Canvas");
        var canvas = canvasGo.AddComponent<Canvas>();
        canvasGo.AddComponent<SetRendererCamera>();
        Object.DontDestroyOnLoad(canvasGo);
        var scaler = canvasGo.AddComponent<CanvasScaler>();
        scaler.referenceResolution = new Vector2(640, 1136);
        var display = canvasGo.AddComponent<GameDisplayScale>().Wire("_scaler", scaler);
        Engine.RunFrames(1);
        Assert.Same(cam, canvas.worldCamera);
        Assert.False(Input.multiTouchEnabled);
        Assert.Equal(new Vector2(1125f / 640f, 1125f / 640f), display.getDisplayScale());
        Assert.Equal(new Vector2(640, 1136), display.getDisplayBaseSize());

        Camera next = null;
        Engine.RegisterScene("Dungeon", () => next = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>());
        SceneManager.LoadScene("Dungeon");
        Engine.RunFrames(1);
        Assert.Same(next, canvas.worldCamera);
        Assert.Empty(Errors());
    }

    [Fact]
    public void J10_StartLaysPanelsFloorsRoofEntranceAndSavedRoomsThenCloudsDrift()
    {
        var s = MansionScene.Build(floors: 6);
        MansionScene.SaveRoom(1, 2, KIND.NORMAL_HOUSE);
        MansionScene.SaveRoom(3, 3, KIND.WEAPON);
        MansionScene.SaveRoom(6, 4, KIND.BIG_HOUSE);
        Engine.RunFrames(3);

        Assert.Equal(new[] { "BackMiddle(Clone)", "BackTop(Clone)" }, Names(s.Content.transform));
        Assert.Equal(new[] { "CloudParent(Clone)", "roofTopLv3", "MansionFloor6", "MansionFloor5", "MansionFloor4", "MansionFloor3",
            "MansionFloor2", "MansionFloor1", "entranceLv3", "EffectParent(Clone)", "OldmanParent(Clone)" }, Names(s.Top.transform));
        Assert.Equal(3, PlayerPrefs.GetInt(DataKey.DATAKEY_INT_MANSION_ENTRANCE_LEVEL));
        Assert.Equal(105f, s.Floor(2).transform.localPosition.y - s.Floor(1).transform.localPosition.y, 3);
        Assert.Equal(105f, s.Top.transform.Find("roofTopLv3").localPosition.y - s.Floor(6).transform.localPosition.y, 3);
        Assert.True(s.Floor(5).transform.Find("FlagManager").gameObject.activeSelf);
        Assert.False(s.Floor(3).transform.Find("FlagManager").gameObject.activeSelf);

        var house = s.RoomAt<MansionHouseRoom>(1, 2);
        var shop = s.RoomAt<MansionWeaponRoom>(3, 3);
        var big = s.RoomAt<MansionHouseRoom>(6, 4);
        Assert.Equal(("家", 1, 1), (house.HouseName, house.Level, house.Floor));
        Assert.Equal(("武器屋", 2), (shop.HouseName, shop.Width));
        Assert.Equal(("屋敷", KIND.BIG_HOUSE), (big.HouseName, big.Kind));

        // clouds: one at once, one more every 15 s, each drifting off and destroyed past the edge
        var cloudParent = s.Top.transform.GetChild(0);
        Assert.Equal(1, cloudParent.childCount);
        var first = cloudParent.GetChild(0).gameObject;
        float x = first.transform.localPosition.x;
        Engine.FrameTime = 0.5f; // long drifts, run in coarse frames
        try
        {
            Engine.RunSeconds(15);
            Assert.Equal(2, cloudParent.childCount);
            Assert.NotEqual(x, first.transform.localPosition.x);
            Engine.RunSeconds(260);
            Assert.True(first == null);
        }
        finally { Engine.FrameTime = 1f / 60f; }

        // the houses' animation has started, and the scroll pushes the content so the roof panel is out of sight
        Assert.Equal("HouseAnime", house.GetComponent<Animator>().currentState);
        var scroll = new GameObject("Scroll").AddComponent<BackgroundScroll>().Wire("_content", s.Content).Wire("_displayScale", s.Display);
        scroll.changeScrollPosition(Vector2.zero);
        Assert.Equal(1136f - (289f + 8 * 108f - 935f), s.Content.transform.localPosition.y, 3);
        Assert.Empty(Errors());
    }

    static string[] Names(Transform t) => t.Cast<Transform>().Select(c => c.name).ToArray();
}
