/*
 * Drives the MainMenu, About and Dialog scenes with Escape and clicks at screen points. The tests
 * then check the printed LoadLevel, OpenURL and Quit lines and the values in each state line.
 */
using System.IO;
using Xunit;
using static Scene;

public class MainMenuTests
{
    [Fact]
    public void GetWidthAndGetHeightScaleTheDesignGridToTheScreen()
    {
        // At twice 800 by 480, each value doubles: 30 becomes 60 across and 210 becomes 420 down.
        Load("MainMenu", width: 1600, height: 960);
        MainMenuNew menu = Find<MainMenuNew>();
        Assert.Equal(60, menu.GetWidth(30));
        Assert.Equal(420, menu.GetHeight(210));
    }

    [Fact]
    public void PlayLoadsLevelsMenu()
    {
        Load("MainMenu");
        // Click y counts from the bottom, so 253 is 227 pixels from the top in the GUI's rects.
        Step("click 70 253");
        Assert.Equal("LoadLevel LevelsMenu", printed.ToString().Trim());
    }

    [Fact]
    public void MoreOpensTheStoreLink()
    {
        Load("MainMenu");
        Step("click 735 234");
        Assert.StartsWith("OpenURL https://play.google.com/store/apps/developer?id=", printed.ToString());
    }

    [Fact]
    public void SoundTogglePausesTheListenerAndTheNextAwakeReadsItBack()
    {
        string prefs = Path.GetTempFileName();
        // Both Loads get the same temporary file, so the second one sees what the first click
        // stored.
        Load("MainMenu", prefs);
        // An empty line runs one frame, so Start and the first OnGUI have run before the state is
        // read.
        string state = Step("");
        Assert.Equal(("true", "False", "MainMenu/sound_btn"), (Value(state, "SOUND"), Value(state, "pause"), Value(state, "sound")));
        state = Step("click 647 277");
        Assert.Equal(("false", "True", "MainMenu/silent_btn"), (Value(state, "SOUND"), Value(state, "pause"), Value(state, "sound")));
        Load("MainMenu", prefs);
        state = Step("");
        Assert.Equal(("false", "True", "MainMenu/silent_btn"), (Value(state, "SOUND"), Value(state, "pause"), Value(state, "sound")));
        // Clicking the toggle again from silent turns sound back on and unpauses the listener.
        state = Step("click 647 277");
        Assert.Equal(("true", "False"), (Value(state, "SOUND"), Value(state, "pause")));
    }

    [Fact]
    public void EscapeOpensTheQuitDialogNoClosesItAndYesQuits()
    {
        Load("MainMenu");
        string state = Step("Escape");
        Assert.Equal("True", Value(state, "Isdialog"));
        // drawn lists the last frame's textures in the order they were drawn.
        Assert.Equal("MainMenu/bg,popup,truck_park_game/exit_dialogbox", Value(state, "drawn"));
        Assert.Equal("False", Value(Step("click 480 190"), "Isdialog"));
        Assert.Equal("MainMenu/bg", Value(Step(""), "drawn"));
        Step("Escape");
        // With the dialog open again, the click at 350,190 quits.
        Step("click 350 190");
        Assert.Equal("Quit", printed.ToString().Trim());
    }

    [Fact]
    public void AboutDrawsItsTextureAndBackReturnsToTheMenu()
    {
        Load("About");
        Assert.Equal("LevelsMenu/sound_btn", Value(Step(""), "drawn"));
        Assert.Equal("False", Value(Step("click 60 22"), "showAbout"));
        Assert.Equal("MainMenu/bg", Value(Step(""), "drawn"));
    }

    [Fact]
    public void DialogNoReloadsTheLoadedLevelAndYesLoadsMainMenu()
    {
        Load("Dialog");
        Step("click 380 200");
        Assert.Contains("LoadLevel Dialog", printed.ToString());
        Step("click 360 110");
        Assert.Contains("LoadLevel MainMenu", printed.ToString());
    }
}
