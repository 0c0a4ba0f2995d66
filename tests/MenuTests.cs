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

        Click("Quit");
        Assert.False(Host.QuitRequested);
        Run(0.1f);
        Assert.True(Host.QuitRequested);
        Assert.True(Logged("Quit Application"));
    }
}
