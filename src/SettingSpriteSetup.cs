/*
 * During Awake, applies the shared dialog sprites to the settings panel hierarchy, finding each
 * child by a fixed name, then removes this component. The sprites must already be built, or the
 * Images receive null.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingSpriteSetup : MonoBehaviour {

    void Awake() {

        //  ------------

        var myUiButtons = DialogSpriteProvider.GetUiButtons();
        var myToggle = DialogSpriteProvider.GetUiToggle();
        var mySlider = DialogSpriteProvider.GetUiSlider();
        var myLabel = DialogSpriteProvider.GetPrefsLabel();
        var myPlane = DialogSpriteProvider.GetPlane();
        var myFrame = DialogSpriteProvider.GetFrame();

        //  ------------

        GameObject mySetGroup = transform.Find( "SettingPanel" ).gameObject;
        GameObject myAudioGroup = mySetGroup.transform.Find( "AudioPanel" ).gameObject;
        GameObject myWinSizeGroup = mySetGroup.transform.Find( "WinSizePanel" ).gameObject;

        GameObject myAudioCloseButton
            = myAudioGroup.transform.Find( "AudioCloseButton" ).gameObject;
        GameObject myWindowCloseButton
            = myWinSizeGroup.transform.Find( "WinSizeCloseButton" ).gameObject;

        //  クローズボタンスプライト設定

        UiSpriteUtil.SetupButtonS( myAudioCloseButton.transform, myUiButtons, 0 );
        // Both close buttons use the group at base index 0.
        UiSpriteUtil.SetupButtonS( myWindowCloseButton.transform, myUiButtons, 0 );

        //  スライダースプライト

        GameObject myAudioSlider = myAudioGroup.transform.Find( "AudioSlider" ).gameObject;

        UiSpriteUtil.SetupSliderT( myAudioSlider.transform, mySlider );

        //  トグルスプライト

        UiSpriteUtil.SetupTogglesT( myWinSizeGroup.transform, myToggle );

        //  フレームスプライト

        myAudioGroup.GetComponent<Image>().sprite =
        myWinSizeGroup.GetComponent<Image>().sprite = myFrame;

        //  ラベルスプライト

        myAudioGroup.transform.Find( "AudioLabel" ).GetComponent<Image>().sprite = myLabel[1];
        // The label slots are crossed: the audio panel uses label 1 and the window-size panel uses
        // label 0.
        myWinSizeGroup.transform.Find( "WinSizeLabel" ).GetComponent<Image>().sprite = myLabel[0];

        //  背景スプライト

        mySetGroup.GetComponent<Image>().sprite = myPlane;

        //  ------------

        Destroy( this );
    }

}
