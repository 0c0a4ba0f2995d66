/*
 * Checks the menu scene. Clicking GUI labels switches pages, Quit sets the host's quit flag a
 * tenth of a second later, Scissor Lift loads Scenario_01 after five seconds, and the music volume
 * follows the saved MusicVolume pref.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void MenuPagesSwitchAndQuitWaitsATenthOfASecond()
    {
        Load("0_Menu");
        Frames();
        Assert.Contains("Quit", Host.GuiTexts);

        Click("Instructions");
        Assert.Contains(Host.GuiTexts, text => text.StartsWith("Select the scenario"));
        Click("Main Menu");
        Click("Boom Lift");
        Assert.Contains(Host.GuiTexts, text => text.StartsWith("The boom lift simulation is under construction"));
        Click("Main Menu");
        Assert.Contains("Scissor Lift", Host.GuiTexts);

        // Click already steps two frames, so quit has not been requested yet. Run(0.1) adds six
        // more frames, after which the quit is requested and logged.
        Click("Quit");
        Assert.False(Host.QuitRequested);
        Run(0.1f);
        Assert.True(Host.QuitRequested);
        Assert.True(Logged("Quit Application"));
    }
}

public class MenuLoadAndMusicTests : SceneTest
{
    [Fact]
    public void ScissorLiftLoadsScenario01FiveSecondsLater()
    {
        Load("0_Menu");
        Frames();
        Click("Scissor Lift");
        // With Click's two frames plus 4.8 s, the menu is still there. Another 0.3 s passes the
        // five-second mark and the cut-scene camera appears.
        Run(4.8f);
        Assert.NotNull(Find("MainMenu"));
        Run(0.3f);
        Assert.Null(Find("MainMenu"));
        Assert.NotNull(Find("CutSceneCamera"));
    }

    [Fact]
    public void MusicVolumeFollowsTheSavedOptionAtStartAndOnUpdateVolume()
    {
        // The pref is saved before loading so that the music's start reads it.
        PlayerPrefs.SetFloat("MusicVolume", 0.4f);
        Load("0_Menu");
        Frames();
        Assert.Equal(0.4f, Get<AudioSource>("Music").volume);

        PlayerPrefs.SetFloat("MusicVolume", 0.7f);
        Find("Music").SendMessage("UpdateVolume");
        Assert.Equal(0.7f, Get<AudioSource>("Music").volume);
    }
}
