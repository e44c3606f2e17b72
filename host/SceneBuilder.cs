/*
 * Assembles the main scene by hand: it creates each object with Make, adds its components, wires
 * them by plain assignment or through the reflective Set, and hooks button, slider and toggle
 * listeners to the managers. Build makes the sprite providers, camera and sound first. It then
 * makes the settings and help dialogs, whose managers the main canvas buttons call, and after them
 * the canvas, field, score objects and, last, the fader. Each object is either a root or a child
 * of one made earlier. The helpers MakeImage, MakeButton and MakeDisplay return the component the
 * caller wires next. All fields are set before anything wakes only when Build runs while
 * Engine.LoadScene is loading, since outside loading each AddComponent and SetActive(true) runs
 * Awake at once.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the main scene in code, as loading it would: the objects, their components, field values
/// and listeners. Textures and clips are blank placeholders.
/// </summary>
public static class SceneBuilder
{
    public static void Build()
    {
        // Objects and components are made in the order that the stub engine later wakes and starts
        // them, since its Awake and Start passes walk components in creation order; so both sprite
        // providers here come before every setup component that follows.
        GameObject theProviders = Make("SpriteProviders", null);
        theProviders.AddComponent<GameSpriteProvider>().itsBaseTexture = Blank(512, 256);
        theProviders.AddComponent<DialogSpriteProvider>().itsBaseTexture = Blank(512, 512);

        // The camera looks at the middle of the field, whose cells sit at (column, -row).
        GameObject theCamera = Make("Main Camera", null);
        // With orthographicSize 9 the view is 18 units high, so centred at y = -7.5 it spans y
        // from -16.5 to 1.5; z = -10 puts the camera behind the field at z = 0 and the fader at z
        // = -1.
        theCamera.transform.localPosition = new Vector3(7.5f, -7.5f, -10);
        theCamera.AddComponent<Camera>().orthographicSize = 9;
        CameraBackgroundFader theMarginFader = theCamera.AddComponent<CameraBackgroundFader>();

        GameObject theSound = Make("SoundEffects", null);
        theSound.AddComponent<AudioSource>();
        AudioClipPlayer thePlayer = theSound.AddComponent<AudioClipPlayer>();
        (thePlayer.itsHitClip, thePlayer.itsHitVolume) = (Clip("hit"), 1f);
        (thePlayer.itsOutClip, thePlayer.itsOutVolume) = (Clip("out"), 1f);
        (thePlayer.itsEndClip, thePlayer.itsEndVolume) = (Clip("end"), 1f);
        (thePlayer.itsSecondClip, thePlayer.itsSecondVolume) = (Clip("second"), 0.5f);

        GameObject theMaster = Make("GameMaster", null);
        GameMasterController theMasterController = theMaster.AddComponent<GameMasterController>();
        theMaster.AddComponent<MouseClickDispatcher>();

        // Both dialogs are built before the canvas because the Audio, WinSize and Help button
        // listeners below are bound to these manager instances; binding a listener to a null
        // manager would throw.
        SettingManager theSettingManager = BuildSettings();
        HelpManager theHelpManager = BuildHelp();

        GameObject theCanvas = Make("MainCanvas", null);
        theCanvas.AddComponent<UiSpriteSetup>();
        theCanvas.AddComponent<TitleSpriteSetup>().itsBaseTexture = Blank(256, 256);
        // The five main buttons start not interactable, and the master controller receives their
        // UiButtonSwitcher rather than the Button; Set throws if the controller declares no field
        // of that name.
        Set(theMasterController, "itsStartButton", MakeButton("StartButton", theCanvas.transform, theMasterController.CommandStart, false));
        Set(theMasterController, "itsAudioButton", MakeButton("AudioButton", theCanvas.transform, theSettingManager.OpenAudio, false));
        Set(theMasterController, "itsWinSizeButton", MakeButton("WinSizeButton", theCanvas.transform, theSettingManager.OpenWinSize, false));
        Set(theMasterController, "itsHelpButton", MakeButton("HelpButton", theCanvas.transform, theHelpManager.OpenHelp, false));
        Set(theMasterController, "itsQuitButton", MakeButton("QuitButton", theCanvas.transform, theMasterController.CommandQuit, false));
        // The display's five digits hold tenths up to 99999, shown as 9999.9; for larger values
        // only the lowest five digits appear, so 123456 shows 2345.6.
        NumberDisplay theTimerDisplay = MakeDisplay("GameTimer", theCanvas.transform);
        GameObject theBar = Make("TryCountBar", theCanvas.transform);
        UiImageBar theCountBar = theBar.AddComponent<UiImageBar>();
        // Seven segments, Segment0 to Segment6, have active objects but disabled Images, so the
        // bar starts empty and SetValue(n) shows at most seven; any n of 7 or more shows all of
        // them.
        Set(theCountBar, "itsSegment", Enumerable.Range(0, 7).Select(i => MakeImage("Segment" + i, theBar.transform, true, false)).ToArray());
        GameObject theScoreGroup = Make("HighScoreGroup", theCanvas.transform);
        // Eight displays, HighScore1 to HighScore8, sit under HighScoreGroup, which the score
        // manager gets below as its display group.
        NumberDisplay[] theRecordDisplay = Enumerable.Range(1, 8).Select(i => MakeDisplay("HighScore" + i, theScoreGroup.transform)).ToArray();
        MakeImage("GameTitleL", theCanvas.transform);
        MakeImage("GameTitleR", theCanvas.transform);
        // The label starts inactive, and the score manager is given its GameObject, not the Image.
        Image theRecordLabel = MakeImage("HighScoreLabel", theCanvas.transform, false);

        GameObject theField = Make("GameField", null);
        GameFieldController theFieldController = theField.AddComponent<GameFieldController>();
        theField.AddComponent<GameTimer>().itsDisplay = theTimerDisplay;
        // One Cell is made, under GameCells, with its renderer off and a collider plus click
        // receiver; the field controller gets it below as itsBaseCell.
        GameObject theCell = Make("Cell", Make("GameCells", theField.transform).transform);
        theCell.AddComponent<SpriteRenderer>().enabled = false;
        theCell.AddComponent<BoxCollider2D>();
        theCell.AddComponent<MouseClickReceiver>();
        theCell.AddComponent<GameCellAction>();

        GameObject theScore = Make("GameScore", null);
        GameScoreManager theScoreManager = theScore.AddComponent<GameScoreManager>();
        // UserDataManager shares the GameScore object with the score manager and keeps its bytes
        // as Base64 under the PlayerPrefs key HighScore.
        Set(theScore.AddComponent<UserDataManager>(), "itsPrefsKey", "HighScore");
        Set(theScoreManager, "itsDisplayGroup", theScoreGroup);
        Set(theScoreManager, "itsRecordLabel", theRecordLabel.gameObject);
        Set(theScoreManager, "itsRecordDisplay", theRecordDisplay);

        (theFieldController.itsBaseCell, theFieldController.itsCountBar, theFieldController.itsScoreManager) = (theCell, theCountBar, theScoreManager);
        Set(theMasterController, "itsGameField", theFieldController);
        Set(theMasterController, "itsGameScore", theScoreManager);
        Set(theMasterController, "itsMarginFader", theMarginFader);

        // The fader's collider covers the screen in front of the field.
        GameObject theFaderRoot = Make("Fader", null);
        theFaderRoot.AddComponent<FaderSpriteSetup>();
        Image theFader = MakeImage("MainFader", theFaderRoot.transform);
        theFader.color = new Color(0.8f, 0.8f, 0.8f, 1);
        // x and y match the camera's centre, and z = -1 lies between the camera and the field, so
        // the fader is drawn in front of the cells.
        theFader.transform.localPosition = new Vector3(7.5f, -7.5f, -1);
        // A 1000 by 1000 box centred there reaches 500 units each way, far past the 18-unit-high
        // view, so every on-screen click point lies inside it.
        theFader.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1000, 1000);
        Set(theFader.gameObject.AddComponent<GlobalFader>(), "itsDelayTime", 0.5f);
    }

    /// <summary>
    /// Every object below hangs on the Settings root; only the root and its components are active
    /// at load, and the dialog panels start hidden under the inactive SettingPanel.
    /// </summary>
    static SettingManager BuildSettings()
    {
        GameObject theSettings = Make("Settings", null);
        theSettings.AddComponent<SettingSpriteSetup>();
        SettingManager theManager = theSettings.AddComponent<SettingManager>();
        AudioSource theTestSound = theSettings.AddComponent<AudioSource>();
        (theTestSound.clip, theTestSound.loop) = (Clip("test"), true);
        theSettings.AddComponent<LoopAudio>();
        AudioVolumeManager theVolume = theSettings.AddComponent<AudioVolumeManager>();
        Set(theVolume, "itsPrefsKey", "AudioVolume");
        // 800 lies within the slider's whole-number range of 0 to 1000 set below.
        Set(theVolume, "itsDefaultPosition", 800);
        // This sits on the active Settings root, so it wakes at load even though its slider is
        // hidden.
        AudioVolumeSettingSd theVolumeSetting = theSettings.AddComponent<AudioVolumeSettingSd>();

        // The guard panel and both dialog panels are created inactive, so a dialog is seen only
        // when both its own panel and SettingPanel are active.
        theManager.itsGuardPanel = MakeImage("SettingPanel", theSettings.transform, false).gameObject;
        theManager.itsAudioPanel = MakeImage("AudioPanel", theManager.itsGuardPanel.transform, false).gameObject;
        Transform theAudioPanel = theManager.itsAudioPanel.transform;
        MakeButton("AudioCloseButton", theAudioPanel, theManager.CloseDialog, true);
        GameObject theSliderObject = Make("AudioSlider", theAudioPanel);
        Slider theSlider = theSliderObject.AddComponent<Slider>();
        (theSlider.maxValue, theSlider.wholeNumbers) = (1000, true);
        MakeImage("Background", theSliderObject.transform);
        MakeImage("Fill", Make("Fill Area", theSliderObject.transform).transform);
        // The child paths Background, Fill Area/Fill and Handle Slide Area/Handle are the ones
        // UiSpriteUtil.SetupSliderT looks up by name, so renaming them breaks that sprite setup.
        theSlider.targetGraphic = MakeImage("Handle", Make("Handle Slide Area", theSliderObject.transform).transform);
        theSlider.onValueChanged.AddListener(theVolumeSetting.ChangeAudioVolume);
        MakeImage("AudioLabel", theAudioPanel);
        GameObject theVolumeText = Make("AudioVolume", theAudioPanel);
        Set(theVolumeSetting, "itsAudioVolumeSlider", theSlider);
        Set(theVolumeSetting, "isSelfAvail", true);
        Set(theVolumeSetting, "itsAudioVolumeDisplay", theVolumeText.AddComponent<Text>());

        theManager.itsWinSizePanel = MakeImage("WinSizePanel", theManager.itsGuardPanel.transform, false).gameObject;
        Transform theWinSizePanel = theManager.itsWinSizePanel.transform;
        MakeButton("WinSizeCloseButton", theWinSizePanel, theManager.CloseDialog, true);
        MakeImage("WinSizeLabel", theWinSizePanel);
        // Width and height are paired by index, giving toggles Size800x600, Size1024x768 and
        // Size1280x960; WinSizeSettingTg reads both arrays by toggle index, so each array must be
        // at least as long as the toggle array.
        int[] theWidth = { 800, 1024, 1280 };
        int[] theHeight = { 600, 768, 960 };
        Toggle[] theToggles = new Toggle[theWidth.Length];
        for (int i = 0; i < theToggles.Length; ++i)
        {
            GameObject theToggle = Make("Size" + theWidth[i] + "x" + theHeight[i], theWinSizePanel);
            theToggles[i] = theToggle.AddComponent<Toggle>();
            // The checkmark is a child of the background; each Toggle's targetGraphic and graphic
            // are the Images to which UiSpriteUtil.SetupTogglesT gives sprites [0] and [1].
            theToggles[i].targetGraphic = MakeImage("Background", theToggle.transform);
            theToggles[i].graphic = MakeImage("Checkmark", theToggles[i].targetGraphic.transform);
        }
        // This is added to the inactive WinSizePanel, so its Start, which adds the toggle
        // listeners and marks the current size, runs only in the first frame after both the panel
        // and SettingPanel are active.
        WinSizeSettingTg theWinSizeSetting = theManager.itsWinSizePanel.AddComponent<WinSizeSettingTg>();
        Set(theWinSizeSetting, "itsWinSizeToggle", theToggles);
        Set(theWinSizeSetting, "itsWidth", theWidth);
        Set(theWinSizeSetting, "itsHeight", theHeight);
        return theManager;
    }

    static HelpManager BuildHelp()
    {
        GameObject theHelp = Make("Help", null);
        HelpManager theManager = theHelp.AddComponent<HelpManager>();
        theManager.itsAlphaTexture = Blank(1024, 1024);
        // HelpGuard starts inactive and has no component besides its transform.
        Make("HelpGuard", theHelp.transform).SetActive(false);
        Transform thePanel = MakeImage("HelpPanel", theHelp.transform, false).transform;
        // The close button starts not interactable, while the four page buttons below start
        // interactable.
        theManager.itsCloseButton = MakeButton("CloseButton", thePanel, theManager.CloseHelp, false);
        for (int i = 0; i < 4; ++i)
        {
            // The copy gives each lambda its own page number. Capturing i would share the one loop
            // variable, so every button would call MovePage(4). itsPageButton must already hold at
            // least four entries.
            int thePage = i;
            theManager.itsPageButton[i] = MakeButton("PageButton" + (i + 1), thePanel, () => theManager.MovePage(thePage), true);
        }
        MakeImage("PageLine", thePanel);
        theManager.itsHelpDisplay = MakeImage("HelpPage", thePanel);
        return theManager;
    }

    static GameObject Make(string theName, Transform theParent)
    {
        GameObject theObject = new GameObject(theName);
        theObject.transform.SetParent(theParent);
        return theObject;
    }

    /// <summary>
    /// theActive sets the object's active flag and theEnabled only the Image component, so, for
    /// example, the bar segments are active but draw nothing until enabled.
    /// </summary>
    static Image MakeImage(string theName, Transform theParent, bool theActive = true, bool theEnabled = true)
    {
        GameObject theObject = Make(theName, theParent);
        theObject.SetActive(theActive);
        Image theImage = theObject.AddComponent<Image>();
        theImage.enabled = theEnabled;
        return theImage;
    }

    /// <summary>
    /// The button's own Image is its target graphic, still with no sprite, and the caller gets the
    /// UiButtonSwitcher, through which interactable is changed later.
    /// </summary>
    static UiButtonSwitcher MakeButton(string theName, Transform theParent, UnityAction theListener, bool theInteractable)
    {
        Image theImage = MakeImage(theName, theParent);
        Button theButton = theImage.gameObject.AddComponent<Button>();
        (theButton.targetGraphic, theButton.interactable) = (theImage, theInteractable);
        theButton.onClick.AddListener(theListener);
        return theImage.gameObject.AddComponent<UiButtonSwitcher>();
    }

    // Digits D0 (tenths) to D4 and the decimal point Dp.
    static NumberDisplay MakeDisplay(string theName, Transform theParent)
    {
        GameObject theObject = Make(theName, theParent);
        NumberDisplay theDisplay = theObject.AddComponent<NumberDisplay>();
        // Only D0 to D4 go into itsDigit; NumberDisplay never touches Dp, which stays as made,
        // active and enabled.
        Set(theDisplay, "itsDigit", Enumerable.Range(0, 5).Select(i => MakeImage("D" + i, theObject.transform)).ToArray());
        MakeImage("Dp", theObject.transform);
        return theDisplay;
    }

    static Texture2D Blank(int theWidth, int theHeight)
    {
        return new Texture2D(theWidth, theHeight, TextureFormat.RGBA32, false);
    }

    static AudioClip Clip(string theName)
    {
        // 44100 mono samples at 44100 Hz make a one-second clip, so in the stub audio source a
        // looping clip's play position wraps every second of game time.
        return AudioClip.Create(theName, 44100, 1, 44100, false);
    }

    // What the engine's serializer does for the fields that a scene holds.
    static void Set(object theTarget, string theName, object theValue)
    {
        // GetType().GetField finds public fields and non-public fields declared on the runtime
        // type, but not private fields of a base class; a missing name gives null, and SetValue
        // then throws NullReferenceException.
        theTarget.GetType().GetField(theName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(theTarget, theValue);
    }
}
