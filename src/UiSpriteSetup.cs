/*
 * Assigns sprites from GameSpriteProvider to this object's UI children by name, then removes
 * itself. Five buttons go through UiSpriteUtil.SetupButtonS, the game timer and the eight high
 * score displays get the digit and point sprites, and the try count bar gets the bar sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiSpriteSetup : MonoBehaviour
{
    private void Awake()
    {
        Sprite[] theButtons = GameSpriteProvider.GetButtons();
        Sprite[] theDigit = GameSpriteProvider.GetDigit();
        Sprite thePoint = GameSpriteProvider.GetPoint();
        Sprite theBar = GameSpriteProvider.GetBar();

        // Every name must match a child in the hierarchy: Transform.Find returns null for a
        // missing one, and the next GetComponent or Find call on it then throws.
        Transform theRoot = transform;
        Transform theTimer = theRoot.Find("GameTimer");
        Transform theHighScoreGroup = theRoot.Find("HighScoreGroup");
        // The HighScore entries are searched under HighScoreGroup, not under the root.
        Transform theHighScore1 = theHighScoreGroup.Find("HighScore1");
        Transform theHighScore2 = theHighScoreGroup.Find("HighScore2");
        Transform theHighScore3 = theHighScoreGroup.Find("HighScore3");
        Transform theHighScore4 = theHighScoreGroup.Find("HighScore4");
        Transform theHighScore5 = theHighScoreGroup.Find("HighScore5");
        Transform theHighScore6 = theHighScoreGroup.Find("HighScore6");
        Transform theHighScore7 = theHighScoreGroup.Find("HighScore7");
        Transform theHighScore8 = theHighScoreGroup.Find("HighScore8");
        // All five buttons share the one theButtons array and differ only in the integer passed
        // with it.
        UiSpriteUtil.SetupButtonS(theRoot.Find("StartButton"), theButtons, 8);
        UiSpriteUtil.SetupButtonS(theRoot.Find("AudioButton"), theButtons, 12);
        UiSpriteUtil.SetupButtonS(theRoot.Find("WinSizeButton"), theButtons, 16);
        UiSpriteUtil.SetupButtonS(theRoot.Find("HelpButton"), theButtons, 4);
        UiSpriteUtil.SetupButtonS(theRoot.Find("QuitButton"), theButtons, 0);
        // Each number display needs both the digit sprites and a point sprite on its child Dp.
        theTimer.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theTimer.Find("Dp").GetComponent<Image>().sprite = thePoint;
        theRoot.Find("TryCountBar").GetComponent<UiImageBar>().SetSprite(theBar);
        // All eight high score displays get the same digit array and point sprite as the timer.
        theHighScore1.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theHighScore1.Find("Dp").GetComponent<Image>().sprite = thePoint;
        theHighScore2.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theHighScore2.Find("Dp").GetComponent<Image>().sprite = thePoint;
        theHighScore3.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theHighScore3.Find("Dp").GetComponent<Image>().sprite = thePoint;
        theHighScore4.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theHighScore4.Find("Dp").GetComponent<Image>().sprite = thePoint;
        theHighScore5.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theHighScore5.Find("Dp").GetComponent<Image>().sprite = thePoint;
        theHighScore6.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theHighScore6.Find("Dp").GetComponent<Image>().sprite = thePoint;
        theHighScore7.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theHighScore7.Find("Dp").GetComponent<Image>().sprite = thePoint;
        theHighScore8.GetComponent<NumberDisplay>().SetDigitSprites(theDigit);
        theHighScore8.Find("Dp").GetComponent<Image>().sprite = thePoint;
        // Destroy(this) removes only this component; the assigned sprites stay on the children.
        Destroy(this);//UI 스프라이트의 할당이 끝나면 이것으로 완료
    }
}
