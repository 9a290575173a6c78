/*
 * Drives the base tutorial that MissionScene builds. The tutorial object stays active only once
 * the title has been viewed. Each step's actor shows its messages in turn and saves its step to
 * DATAKEY_INT_TUTORIAL_BASE when it finishes, with only its own menu button left interactable. A
 * restart resumes from the saved step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    static MissionScene Build()
    {
        var s = new MissionScene();
        s.BuildCommon();
        s.BuildTutorial();
        return s;
    }

    static int Saved() => PlayerPrefs.GetInt(DataKey.DATAKEY_INT_TUTORIAL_BASE);
    /// <summary>
    /// The actor's child at index message is taken as that message, shown when active.
    /// </summary>
    static bool Shown(BaseTutorialActor a, int message) => a.transform.GetChild(message).gameObject.activeSelf;
    /// <summary>
    /// The interactable menu buttons' names are joined in list order, so one string compares the
    /// whole enabled set.
    /// </summary>
    string Enabled(MissionScene s) => string.Join(",", s.MenuButtons.Where(b => b.interactable).Select(b => b.name));

    [Fact]
    public void AfterTheTitleTheStepsRunInOrderFromTheSavedOneWithOnlyTheirMenuButton()
    {
        var s = Build();
        s.Tutorial.gameObject.SetActive(true);
        Assert.False(s.Tutorial.gameObject.activeSelf);

        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_VIEW_TITLE, 1);
        // While the fade runs, the first step waits, and its first message appears only the frame
        // after isFading is cleared.
        s.Fade.isFading = true;
        s.Tutorial.gameObject.SetActive(true);
        Engine.RunFrames(3);
        Assert.False(Shown(s.Actors[0], 0));
        s.Fade.isFading = false;
        Engine.RunFrames(1);
        Assert.True(Shown(s.Actors[0], 0));
        Assert.Equal("MenuMissionButton,MenuBuildButton,MenuDungeonButton,MenuBagButton", Enabled(s));

        s.Actors[0].nextTutorial();
        Assert.False(Shown(s.Actors[0], 0));
        Assert.True(Shown(s.Actors[0], 1));
        s.Actors[0].nextTutorial();
        Engine.RunFrames(2);
        Assert.Equal(1, Saved());
        Assert.True(Shown(s.Actors[1], 0));
        Assert.Equal("MenuMissionButton", Enabled(s));
        MissionScene.Finish(s.Actors[1]);
        Engine.RunFrames(2);
        Assert.Equal(2, Saved());

        Restart();
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_VIEW_TITLE, 1);
        s = Build();
        s.Tutorial.gameObject.SetActive(true);
        Engine.RunFrames(2);
        Assert.False(Shown(s.Actors[1], 0));
        Assert.True(Shown(s.Actors[2], 0));
        Assert.Equal("MenuBuildButton", Enabled(s));
        s.Actors[2].nextTutorial();
        Assert.False(s.BuildableClose.interactable);
        // Four more messages bring step 2 to where close is usable but building stays locked.
        for (int i = 0; i < 4; i++) s.Actors[2].nextTutorial();
        Assert.True(s.BuildableClose.interactable);
        Assert.False(s.BuildHouse.interactable);
        s.Actors[2].nextTutorial();
        Engine.RunFrames(2);
        Assert.Equal("MenuDungeonButton", Enabled(s));
        MissionScene.Finish(s.Actors[3]);
        Engine.RunFrames(2);
        MissionScene.Finish(s.Actors[4]);
        Engine.RunFrames(2);
        Assert.Equal((int)ConstData.TUTORIAL_BASE.END, Saved());
        Assert.Empty(Errors());
    }

    [Fact]
    public void AMessageButtonOfAStepAlreadyDoneAndASecondRankUpTutorialDoNothing()
    {
        var s = Build();
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_VIEW_TITLE, 1);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_TUTORIAL_BASE, 2);
        PlayerPrefs.SetInt(DataKey.DATAKEY_INT_TUTORIAL_RANK, 1);
        s.Tutorial.gameObject.SetActive(true);
        Engine.RunFrames(2);
        // With step 2 saved, step 1's message button does not finish it.
        s.Actors[1].nextTutorial();
        Assert.False(s.Actors[1].FinishTutorial);
        // With the rank tutorial saved as 1, rankUpTutorial leaves actor 5 hidden and step 2
        // showing.
        s.Tutorial.rankUpTutorial();
        Engine.RunFrames(1);
        Assert.False(Shown(s.Actors[5], 0));
        Assert.True(Shown(s.Actors[2], 0));
    }
}
