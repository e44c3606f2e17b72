using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts provider sprites onto buttons, sliders and toggles.
/// </summary>
public static class UiSpriteUtil {

    /// <summary>
    /// The Image takes sprite [i]; the sprite-swap states take highlighted [i+1], pressed [i+2] and
    /// disabled [i+3].
    /// </summary>
    public static void SetupButtonS( Transform theButton, Sprite[] theSprite, int theIndex ) {
        theButton.GetComponent<Image>().sprite = theSprite[theIndex];
        SpriteState myState = new SpriteState();
        myState.highlightedSprite = theSprite[theIndex + 1];
        myState.pressedSprite = theSprite[theIndex + 2];
        myState.disabledSprite = theSprite[theIndex + 3];
        theButton.GetComponent<Button>().spriteState = myState;
    }

    public static void SetupSliderT( Transform theSlider, Sprite[] theSprite ) {
        theSlider.Find( "Background" ).GetComponent<Image>().sprite = theSprite[0];
        theSlider.Find( "Fill Area/Fill" ).GetComponent<Image>().sprite = theSprite[1];
        theSlider.Find( "Handle Slide Area/Handle" ).GetComponent<Image>().sprite = theSprite[2];
    }

    /// <summary>
    /// Every Toggle under the transform gets background [0] and check mark [1].
    /// </summary>
    public static void SetupTogglesT( Transform theGroup, Sprite[] theSprite ) {
        foreach ( Toggle myToggle in theGroup.GetComponentsInChildren<Toggle>( true ) ) {
            myToggle.image.sprite = theSprite[0];
            ( (Image)myToggle.graphic ).sprite = theSprite[1];
        }
    }

}
