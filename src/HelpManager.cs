/*
 * Shows a four-page help panel. The first OpenHelp finds the guard and panel children, cuts page
 * sprites from the texture made by AlphaTextureUtil.MakeWhiteTexture, and applies the dialog
 * sprites to the buttons and lines. Opening and closing each run as a three-step chain of
 * GlobalFader callbacks: fade out, switch the panel, fade in. The chain ends either by enabling
 * the close button or by hiding the guard. itsActiveFlag blocks OpenHelp from the start of opening
 * until closing finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpManager : MonoBehaviour {
    public UiButtonSwitcher[] itsPageButton = new UiButtonSwitcher[4];
    public Image itsHelpDisplay;
    public UiButtonSwitcher itsCloseButton;
    public Texture2D itsAlphaTexture;
    GameObject itsHelpPanel;
    GameObject itsHelpGuard;

    int itsCurrentPage = -1;
    Sprite[] itsHelpContents;

    readonly Color itsFadeColor = new Color( 0.8f, 0.8f, 0.8f, 1.0f );
    readonly float itsFadeTime = 0.25f;
    bool itsActiveFlag = false;

    /////////////////////////////////////

    public void MovePage( int thePage ) {
        // Choosing the current page again does nothing. Otherwise the previous page's button is
        // re-enabled and the new page's button is disabled, so the shown page cannot be pressed.
        if ( thePage != itsCurrentPage ) {
            if ( 0 <= itsCurrentPage ) {
                itsPageButton[itsCurrentPage].SetInteractable( true );
            }
            itsHelpDisplay.sprite = itsHelpContents[thePage];
            itsCurrentPage = thePage;
            itsPageButton[itsCurrentPage].SetInteractable( false );
        }
    }

    /////////////////////////////////////

    public void OpenHelp() {
        if ( !itsActiveFlag ) {
            itsActiveFlag = true;

            if ( itsHelpGuard == null ) {
                // Child lookups happen only on the first open and are cached in the fields.
                itsHelpGuard = transform.Find( "HelpGuard" ).gameObject;
            }
            itsHelpGuard.SetActive( true );

            //  初回初期化
            if ( itsHelpPanel == null ) {
                itsHelpPanel = transform.Find( "HelpPanel" ).gameObject;

                //  白ヘルプ画像生成
                Texture2D myTempTexture;
                Vector2 myPivot = new Vector2( 0.5f, 0.5f );
                float myPixelPerUnit = 100;
                var myMeshType = SpriteMeshType.FullRect;

                itsHelpContents = new Sprite[4];

                myTempTexture = AlphaTextureUtil.MakeWhiteTexture( itsAlphaTexture );

                for ( int i = 0; i < 2; i++ ) {
                    for ( int j = 0; j < 2; j++ ) {
                        int myIndex = j * 2 + i;
                        // i is the column and j the row. Pages 0 and 1 start at y = 544, pages 2
                        // and 3 at y = 64. For example, i = 1 and j = 1 give index 3 with rect
                        // (512, 64).
                        Rect myRect = new Rect( i * 512, 544 - j * 480, 512, 480 );
                        itsHelpContents[myIndex] = Sprite.Create(
                            myTempTexture, myRect, myPivot, myPixelPerUnit, 0U, myMeshType );
                    }
                }

                //  ボタンスプライト取得
                var myButtonSprites = DialogSpriteProvider.GetUiButtons();

                //  罫線スプライト取得
                var myLineSprite = DialogSpriteProvider.GetLine();

                //  下敷きスプライト取得
                var myPlaneSprite = DialogSpriteProvider.GetPlane();

                Transform myParent = itsHelpPanel.transform;

                // The numbers are base indices into four-appearance groups of the shared button
                // array.
                UiSpriteUtil.SetupButtonS( myParent.Find( "CloseButton" ), myButtonSprites, 0 );

                UiSpriteUtil.SetupButtonS( myParent.Find( "PageButton1" ), myButtonSprites, 4 );
                UiSpriteUtil.SetupButtonS( myParent.Find( "PageButton2" ), myButtonSprites, 8 );
                UiSpriteUtil.SetupButtonS( myParent.Find( "PageButton3" ), myButtonSprites, 12 );
                UiSpriteUtil.SetupButtonS( myParent.Find( "PageButton4" ), myButtonSprites, 16 );

                myParent.Find( "PageLine" ).GetComponent<Image>().sprite = myLineSprite;

                myParent.GetComponent<Image>().sprite = myPlaneSprite;
            }

            //  閉じた状態でＰａｇｅ１を選択しておく
            if ( itsCurrentPage < 0 ) {
                // Page 0 is chosen only on the first open. Later opens show the last page viewed.
                MovePage( 0 );
            }

            //  フェードアウト、パネル表示、フェードイン
            GlobalFader.FadeOut( itsFadeTime, itsFadeColor, OpenHelp2 );
        }
    }

    void OpenHelp2() {
        itsHelpPanel.SetActive( true );
        GlobalFader.FadeIn( itsFadeTime, OpenHelp3 );
    }

    void OpenHelp3() {
        itsCloseButton.SetInteractable( true );
    }

    public void CloseHelp() {
        // The close button is disabled first, so repeated clicks cannot start a second fade.
        itsCloseButton.SetInteractable( false );
        GlobalFader.FadeOut( itsFadeTime, itsFadeColor, CloseHelp2 );
    }

    void CloseHelp2() {
        itsHelpPanel.SetActive( false );
        GlobalFader.FadeIn( itsFadeTime, CloseHelp3 );
    }

    void CloseHelp3() {
        itsHelpGuard.SetActive( false );
        // Clearing the flag here, after the fade-in, keeps OpenHelp blocked throughout the close.
        itsActiveFlag = false;
    }


}
