/*
 * Builds the main scene through GameHost for each test and drives it only by text commands,
 * checking the show report, sound lines on the console and the prefs file. The constructor points
 * prefs at a temp path and captures Console before the first Reload; Dispose unloads the scene and
 * restores both.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using Xunit;
using Object = UnityEngine.Object;

// Each job through the main scene as the host builds it, with typed commands.
public class SceneTests : IDisposable
{
    readonly string itsPrefsPath = Path.GetTempFileName();
    readonly StringWriter itsOutput = new StringWriter();
    readonly TextWriter itsConsole = Console.Out;
    GameHost itsHost;

    public SceneTests()
    {
        // Deleted because GetTempFileName creates an empty file; each test starts with no saved
        // scores or volume, which the quit test checks through File.Exists.
        File.Delete(itsPrefsPath);
        Engine.SetPrefsPath(itsPrefsPath);
        // Captured so the tests can search the console text for sound lines such as PlayOneShot
        // out.
        Console.SetOut(itsOutput);
        Reload();
    }

    public void Dispose()
    {
        Engine.UnloadScene();
        Console.SetOut(itsConsole);
        File.Delete(itsPrefsPath);
    }

    void Reload()
    {
        Engine.UnloadScene();
        itsHost = new GameHost();
        // The buttons stay off until the opening ends, so 1.5 s passes before any test clicks.
        Run("wait 1.5");
    }

    void Run(params string[] theCommands)
    {
        foreach (string theCommand in theCommands)
        {
            // Every command here must reply with an empty string; a reply such as "StartButton is
            // not clickable" fails the test.
            Assert.Equal("", itsHost.Command(theCommand));
        }
    }

    string Show() => itsHost.Command("show");

    // The one cell that faces the other way.
    string Target() => Object.FindObjectsOfType<SpriteRenderer>(false).GroupBy(theCell => theCell.flipX).Single(theGroup => theGroup.Count() == 1).Single().name;

    [Fact]
    public void OpeningEnablesTheFiveButtonsWithTheirSprites()
    {
        Engine.UnloadScene();
        itsHost = new GameHost();
        Assert.Contains("StartButton off  AudioButton off  WinSizeButton off  HelpButton off  QuitButton off", Show());
        Run("wait 1.5");
        Assert.Contains("StartButton on  AudioButton on  WinSizeButton on  HelpButton on  QuitButton on", Show());
        Sprite[] theSprites = GameSpriteProvider.GetButtons();
        Assert.Equal(theSprites[8], itsHost.Find("StartButton").GetComponent<Image>().sprite);
        Assert.Equal(theSprites[12], itsHost.Find("AudioButton").GetComponent<Image>().sprite);
        Assert.Equal(theSprites[16], itsHost.Find("WinSizeButton").GetComponent<Image>().sprite);
        Assert.Equal(theSprites[4], itsHost.Find("HelpButton").GetComponent<Image>().sprite);
        Assert.Equal(theSprites[0], itsHost.Find("QuitButton").GetComponent<Image>().sprite);
    }

    [Fact]
    public void RoundOfSevenHitsEntersItsTimeInTheSavedTable()
    {
        Run("click StartButton", "wait 0.5");
        string theTarget = Target();
        // A click on a cell other than the target leaves tries at 7 and plays no hit sound.
        Run("click " + (theTarget == "Cell_000" ? "Cell_001" : "Cell_000"));
        Assert.Contains("tries 7", Show());
        Assert.DoesNotContain("PlayOneShot hit", itsOutput.ToString());
        for (int i = 7; 0 < i; --i)
        {
            Assert.Contains("tries " + i, Show());
            Run("click " + Target(), "wait 0.5");
        }
        Assert.Contains("timer 4.1  tries 0", Show());
        // After the last hit, a 2 s wait lets the time reach slot 1 and the prefs file.
        Run("wait 2");
        // The trailing \n keeps a longer number such as 4.15 from matching.
        Assert.Contains("high score 1: 4.1\n", Show());
        Assert.Contains("high score 2: ----.-", Show());
        Assert.Contains("record label shown", Show());
        Assert.Contains("HighScore", File.ReadAllText(itsPrefsPath));

        // Reload builds a new scene on the same prefs file, so the score and record label come
        // back from it.
        Reload();
        Assert.Contains("high score 1: 4.1\n", Show());
        Assert.Contains("record label shown", Show());
    }

    [Fact]
    public void TurnLeftAloneTimesOutWithTheOutSound()
    {
        // No out sound after 299 s but one 2 s later, so the turn limit lies between 299 and 301
        // s.
        Run("click StartButton", "wait 0.5", "wait 299");
        Assert.DoesNotContain("PlayOneShot out", itsOutput.ToString());
        Run("wait 2");
        Assert.Contains("sound PlayOneShot out", itsOutput.ToString());
        Assert.Contains("tries 6", Show());
    }

    [Fact]
    public void QuitDuringARoundAbortsItWithoutAScore()
    {
        Run("click StartButton", "wait 0.5", "click QuitButton", "click QuitButton", "wait 1");
        Assert.Single(Regex.Matches(itsOutput.ToString(), "PlayOneShot out"));
        Assert.Single(Regex.Matches(itsOutput.ToString(), "PlayOneShot end"));
        Assert.Contains("timer ----.-  tries 0", Show());
        Assert.Contains("high score 1: ----.-", Show());
        Assert.Contains("StartButton on", Show());
        Assert.False(File.Exists(itsPrefsPath) && File.ReadAllText(itsPrefsPath).Contains("HighScore"));
        Assert.False(Engine.quitRequested);
        Run("click StartButton", "wait 0.5");
        Assert.DoesNotContain(".", Show().Split('\n')[^1]);

        // Quit in the pause after the last hit: the abort wins, once.
        for (int i = 7; 0 < i; --i)
        {
            // On the seventh hit QuitButton replaces the wait, so the abort falls in the pause
            // before the round scores.
            Run("click " + Target(), i == 1 ? "click QuitButton" : "wait 0.5");
        }
        Run("wait 1");
        Assert.Contains("high score 1: ----.-", Show());
        Assert.Equal(2, Regex.Matches(itsOutput.ToString(), "PlayOneShot end").Count);

        // A turn that times out while the abort waits starts no next turn.
        Run("click StartButton", "wait 0.5", "wait 299.7");
        Assert.Contains("timer 300.0", Show());
        Run("click QuitButton", "wait 1");
        Assert.Contains("timer ----.-  tries 0", Show());
    }

    [Fact]
    public void QuitAtStandbyEndsTheGameAfterTheFade()
    {
        // At 0.3 s the buttons are off but the game has not quit; by 1.3 s it has.
        Run("click QuitButton", "wait 0.3");
        Assert.False(Engine.quitRequested);
        Assert.Contains("StartButton off", Show());
        Run("wait 1");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void AudioSliderSetsSavesAndRestoresTheVolume()
    {
        // The slider moves only while its dialog is open, and the dialog blocks StartButton.
        Assert.Equal("AudioSlider is not a slider that can be moved", itsHost.Command("slide AudioSlider 500"));
        Run("click AudioButton");
        Assert.Contains("dialog audio", Show());
        Assert.Equal("StartButton is not clickable", itsHost.Command("click StartButton"));
        // Position 500 shows as volume 50 and plays the test sound at about 0.0905 listener
        // volume.
        Run("slide AudioSlider 500");
        Assert.Contains("volume 50", Show());
        Assert.Equal(0.0905f, AudioListener.volume, 0.0005f);
        Assert.Contains("sound Play test", itsOutput.ToString());
        // After 1 s the position is saved as a tab-separated AudioVolume line and the test sound
        // stops.
        Run("wait 1");
        Assert.Contains("AudioVolume\t500", File.ReadAllText(itsPrefsPath));
        Assert.Contains("sound Stop test", itsOutput.ToString());
        Run("click AudioCloseButton");
        Assert.Contains("dialog none", Show());

        // Set to 1 so the check after Reload shows the volume came back from prefs.
        AudioListener.volume = 1;
        Reload();
        Assert.Equal(0.0905f, AudioListener.volume, 0.0005f);
        Assert.Contains("volume 50", Show());
    }

    [Fact]
    public void HelpPagesTurnAndTheHelpCloses()
    {
        Run("click HelpButton", "wait 1");
        Assert.Contains("help page 1", Show());
        Assert.True(itsHost.Find("HelpGuard").gameObject.activeSelf);
        Assert.Equal("QuitButton is not clickable", itsHost.Command("click QuitButton"));
        Image thePage = itsHost.Find("HelpPage").GetComponent<Image>();
        Sprite theFirstPage = thePage.sprite;
        Run("click PageButton3");
        Assert.Contains("help page 3", Show());
        Assert.NotSame(theFirstPage, thePage.sprite);
        Assert.Equal("PageButton3 is not clickable", itsHost.Command("click PageButton3"));
        Run("click PageButton1", "click CloseButton", "wait 1");
        Assert.Contains("help closed", Show());
        Assert.False(itsHost.Find("HelpGuard").gameObject.activeSelf);
        Assert.Equal("CloseButton is not clickable", itsHost.Command("click CloseButton"));
        Run("click StartButton");
        Assert.Contains("StartButton off", Show());
    }

    [Fact]
    public void WindowSizeToggleSetsTheScreenSize()
    {
        // Screen is static, so its size is reset first; the toggle row then marks 1024x768.
        Screen.SetResolution(1024, 768, false);
        Run("click WinSizeButton");
        Assert.Contains("dialog window size [ ] Size800x600 [x] Size1024x768 [ ] Size1280x960", Show());
        Run("click Size1280x960");
        Assert.Contains("window 1280x960", Show());
        Assert.Contains("dialog window size [ ] Size800x600 [ ] Size1024x768 [x] Size1280x960", Show());
        Run("click WinSizeCloseButton");
        Assert.Contains("dialog none", Show());
    }

    [Fact]
    public void NumberDisplayShowsTenthsBlanksAndDashes()
    {
        // The display takes tenths: 123 shows 12.3, 5 shows 0.5 and 10005 shows 1000.5.
        NumberDisplay theDisplay = itsHost.Find("HighScore1").GetComponent<NumberDisplay>();
        theDisplay.SetValue(123);
        Assert.Contains("high score 1: 12.3\n", Show());
        theDisplay.SetValue(5);
        Assert.Contains("high score 1: 0.5\n", Show());
        theDisplay.SetValue(10005);
        Assert.Contains("high score 1: 1000.5\n", Show());
        theDisplay.ResetValue();
        Assert.Contains("high score 1: ----.-\n", Show());
    }
}
