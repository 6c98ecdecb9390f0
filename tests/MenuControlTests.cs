/*
 * Checks MenuControl on the two boxes: the colour change on hover and on leaving, and what a click
 * over each box does.
 */
using Xunit;
using static Scene;

public class MenuControlTests
{
    const string red = "RGBA(1,0,0,1)", white = "RGBA(1,1,1,1)";

    [Fact]
    public void HoverTurnsRedAndLeavingTurnsWhite()
    {
        Load("Menu");
        // Screen y 288 lies one unit above the middle, inside Play; y 192 lies inside Quit.
        string state = Step("mouse 400 288");
        Assert.Equal((red, white), (Value(state, "Play"), Value(state, "Quit")));
        state = Step("mouse 10 10");
        Assert.Equal((white, white), (Value(state, "Play"), Value(state, "Quit")));
    }

    [Fact]
    public void ClickLoadsLevelOneOrQuits()
    {
        Load("Menu");
        Step("click 10 10");
        Assert.Equal("", printed.ToString());
        Step("click 400 288");
        Assert.Equal("LoadLevel 1", printed.ToString().Trim());
        Step("click 400 192");
        Assert.EndsWith("Quit", printed.ToString().Trim());
    }
}
