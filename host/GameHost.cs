/*
 * Drives the game scene from text commands and reports its state as text. The constructor builds
 * the scene and runs one frame. Command parses a line, hands it to Click, Slide, Wait or Show,
 * then always runs one more 1/60 s frame, so even an empty or unknown line advances time. Click
 * and Slide first check TakesClicks, which walks up a control's parents to see whether an active
 * guard panel covers it. Show reads back buttons, number displays, dialogs and a 16 by 16 grid of
 * cells, all found by name through Find.
 */
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part for the main scene: loads it, runs frames of 1/60 s of game time, feeds
/// the mouse and tells what the screen shows. Each command is followed by one frame.
/// </summary>
public class GameHost
{
    /// <summary>
    /// Every frame advances by this step, so Wait turns a number of seconds into
    /// Mathf.RoundToInt(seconds * 60) frames.
    /// </summary>
    const float itsFrameTime = 1f / 60;
    static readonly string[] itsButtons = { "StartButton", "AudioButton", "WinSizeButton", "HelpButton", "QuitButton" };

    public GameHost()
    {
        Engine.LoadScene(SceneBuilder.Build);
        Engine.RunFrame(itsFrameTime);
    }

    public string Command(string theLine)
    {
        // Runs of spaces are dropped, so an all-space line gives no words and falls to the empty
        // reply.
        string[] theWords = theLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float theNumber = 0;
        // Only the last word is tried as a number, and only when there are at least two words; the
        // invariant culture makes "0.5" parse the same on any machine.
        bool hasNumber = 1 < theWords.Length && float.TryParse(theWords[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out theNumber);
        string theReply = (theWords.FirstOrDefault(), theWords.Length, hasNumber) switch
        {
            (null, _, _) => "",
            ("click", 2, _) => Click(theWords[1]),
            ("slide", 3, true) => Slide(theWords[1], theNumber),
            ("wait", 2, true) => Wait(theNumber),
            ("show", 1, _) => Show(),
            _ => "unknown command: " + theLine + " (click NAME, slide NAME VALUE, wait SECONDS, show)",
        };
        // Show and the next command then see the scene one frame past this command.
        Engine.RunFrame(itsFrameTime);
        return theReply;
    }

    public Transform Find(string theName)
    {
        // Searches inactive objects too and returns the first one with the name, or null when none
        // has it.
        return Object.FindObjectsOfType<Transform>(true).FirstOrDefault(theItem => theItem.name == theName);
    }

    string Click(string theName)
    {
        Transform theTarget = Find(theName);
        if (theTarget == null)
        {
            return "unknown name: " + theName;
        }
        Selectable theControl = theTarget.GetComponent<Selectable>();
        // A Toggle is flipped through isOn, which raises its onValueChanged listeners; a Button's
        // onClick is invoked directly. Neither path moves the mouse.
        if (theControl is Button or Toggle && TakesClicks(theControl))
        {
            if (theControl is Toggle theToggle)
            {
                theToggle.isOn = !theToggle.isOn;
            }
            else
            {
                ((Button)theControl).onClick.Invoke();
            }
            return "";
        }
        // A cell is clicked with the mouse at its screen point, through MouseClickDispatcher.
        if (theTarget.GetComponent<BoxCollider2D>() && theTarget.gameObject.activeInHierarchy)
        {
            // The press gets its own frame so the dispatcher's Update sees the button go down at
            // the cell's point; the release leaves the pointer where it is.
            Engine.SetMouse(Camera.main.WorldToScreenPoint(theTarget.position), true);
            Engine.RunFrame(itsFrameTime);
            Engine.SetMouse(Input.mousePosition, false);
            return "";
        }
        return theName + " is not clickable";
    }

    // Holds the mouse button while the slider moves, so the audio test keeps going, then lets go.
    string Slide(string theName, float theValue)
    {
        Transform theTarget = Find(theName);
        Slider theSlider = theTarget?.GetComponent<Slider>();
        if (theSlider == null || !TakesClicks(theSlider))
        {
            return theName + " is not a slider that can be moved";
        }
        // The button is held for one frame before the value changes and for 12 more frames (0.2 s)
        // after it.
        Engine.SetMouse(new Vector3(0, 0, 0), true);
        Engine.RunFrame(itsFrameTime);
        theSlider.value = theValue;
        Wait(0.2f);
        Engine.SetMouse(new Vector3(0, 0, 0), false);
        return "";
    }

    // An active, interactable control that no open guard covers. Unity's UI raycast stops at a guard:
    // "SettingPanel" lets through only the controls inside it, "HelpGuard" only those inside
    // "HelpPanel". Cells take the mouse through Physics2D instead.
    bool TakesClicks(Selectable theControl)
    {
        return theControl.interactable && theControl.gameObject.activeInHierarchy
            && !Covers("SettingPanel", "SettingPanel", theControl.transform) && !Covers("HelpGuard", "HelpPanel", theControl.transform);
    }

    bool Covers(string theGuard, string theInside, Transform theTarget)
    {
        Transform theItem = theTarget;
        // Climbs from the control toward the root; reaching null means the control is not inside
        // theInside, and only then can an active guard cover it.
        while (theItem != null && theItem.name != theInside)
        {
            theItem = theItem.parent;
        }
        return theItem == null && Find(theGuard).gameObject.activeInHierarchy;
    }

    string Wait(float theSeconds)
    {
        // For example, 0.5 s gives 30 frames, while 0.001 s rounds to none. The loop ends early
        // once the game asks to quit.
        for (int i = Mathf.RoundToInt(theSeconds / itsFrameTime); 0 < i && !Engine.quitRequested; --i)
        {
            Engine.RunFrame(itsFrameTime);
        }
        return "";
    }

    public string Show()
    {
        StringBuilder theText = new StringBuilder();
        theText.AppendLine($"window {Screen.width}x{Screen.height}");
        theText.AppendLine(string.Join("  ", itsButtons.Select(theName => theName + (Find(theName).GetComponent<Button>().interactable ? " on" : " off"))));
        theText.AppendLine("timer " + Digits("GameTimer") + "  tries " + Find("TryCountBar").GetComponentsInChildren<Image>(true).Count(theImage => theImage.enabled));
        for (int i = 1; i <= 8 && Find("HighScoreGroup").gameObject.activeSelf; ++i)
        {
            theText.AppendLine($"high score {i}: " + Digits("HighScore" + i));
        }
        theText.AppendLine("record label " + (Find("HighScoreLabel").gameObject.activeSelf ? "shown" : "hidden"));
        string theToggles = string.Join(" ", Object.FindObjectsOfType<Toggle>(true).Select(theToggle => (theToggle.isOn ? "[x] " : "[ ] ") + theToggle.name));
        theText.AppendLine("dialog " + (Find("AudioPanel").gameObject.activeSelf ? "audio" : Find("WinSizePanel").gameObject.activeSelf ? "window size " + theToggles : "none"));
        // The page whose button is not interactable is the one shown; when all four are
        // interactable this gives 0.
        int thePage = Enumerable.Range(1, 4).FirstOrDefault(i => !Find("PageButton" + i).GetComponent<Button>().interactable);
        theText.AppendLine("help " + (Find("HelpPanel").gameObject.activeSelf ? "page " + thePage : "closed"));
        theText.AppendLine("volume " + Find("AudioVolume").GetComponent<Text>().text);
        // One mark a cell: < and > its facing, * the hit sprite, . closed.
        Dictionary<string, SpriteRenderer> theCells = Object.FindObjectsOfType<SpriteRenderer>(true).ToDictionary(theCell => theCell.name);
        for (int theRow = 0; theRow < 16; ++theRow)
        {
            // Row r holds cells r*16 to r*16+15, named with three digits, so row 1 starts at
            // Cell_016.
            theText.AppendLine(string.Concat(Enumerable.Range(theRow * 16, 16).Select(i =>
                !theCells.TryGetValue("Cell_" + i.ToString("D3"), out SpriteRenderer theCell) || !theCell.enabled ? '.'
                : theCell.sprite == GameSpriteProvider.GetCell()[1] ? '*' : theCell.flipX ? '>' : '<')));
        }
        return theText.ToString().TrimEnd();
    }

    // The digits that a NumberDisplay shows, found from its digit sprites; blanks are left out.
    string Digits(string theName)
    {
        Transform theDisplay = Find(theName);
        StringBuilder theText = new StringBuilder();
        // Reads D4 down to D0 and puts the point after D1, so a display holding 123 reads "12.3",
        // one holding 5 reads "0.5", and a reset display reads "----.-".
        for (int i = 4; 0 <= i; --i)
        {
            Image theDigit = theDisplay.Find("D" + i).GetComponent<Image>();
            int theIndex = Array.IndexOf(GameSpriteProvider.GetDigit(), theDigit.sprite);
            theText.Append(!theDigit.enabled ? "" : theIndex < 10 ? theIndex.ToString() : "-");
            theText.Append(i == 1 ? "." : "");
        }
        return theText.ToString();
    }
}
