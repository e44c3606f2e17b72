/*
 * Cuts the dialog UI sprites out of one texture during Awake and hands them out through static
 * getters. Every caller gets the same shared arrays, not copies. Before this Awake runs, the
 * arrays exist but their slots are still null. Bordered sprites carry 16-pixel borders on each
 * side for sliced Image drawing.
 */
using UnityEngine;

public class DialogSpriteProvider : MonoBehaviour {

    public Texture2D itsBaseTexture;

    /// <summary>
    /// Six groups of four appearances. Callers pass a group's base index (0, 4, 8, 12, 16 or 20).
    /// </summary>
    static Sprite[] itsUiButtons = new Sprite[24];
    static Sprite[] itsToggle = new Sprite[2];
    static Sprite[] itsSlider = new Sprite[3];
    static Sprite[] itsPrefsLabel = new Sprite[4];
    static Sprite itsFrame;
    static Sprite itsLine;
    static Sprite itsPlane;

    void Awake() {
        // Every sprite is centered and uses 200 pixels per unit with full-rect meshes.
        Vector2 myPivot = new Vector2( 0.5f, 0.5f );
        float myPixelPerUnit = 200;
        var myMeshType = SpriteMeshType.FullRect;

        Vector4 myBorder;

        //  ------------

        Rect myButtonRect;

        //  ボタン１の外観４種
        for ( int i = 0; i < 4; i++ ) {
            // Rect origins count from the texture's bottom edge, so each higher i lies 64 pixels
            // lower.
            myButtonRect = new Rect( 450, 450 - ( i * 64 ), 60, 60 );
            itsUiButtons[i] = Sprite.Create(
                itsBaseTexture, myButtonRect, myPivot, myPixelPerUnit, 0U, myMeshType );

            //  ボタン２種＋アイコンの外観１６種
            for ( int j = 0; j < 4; j++ ) {
                myButtonRect = new Rect( 128 * j, 194 - ( i * 64 ), 128, 60 );
                // Indices 4..19 hold four groups of four. For example, i = 2 and j = 1 give index
                // 10 with rect (128, 66, 128, 60).
                itsUiButtons[( j + 1 ) * 4 + i] = Sprite.Create(
                    itsBaseTexture, myButtonRect, myPivot, myPixelPerUnit, 0U, myMeshType );
            }

            //  クローズボタンの外観４種
            myButtonRect = new Rect( 328, 456 - ( i * 64 ), 48, 48 );
            // Indices 20..23 finish the array, so all 24 slots are filled after the loop.
            itsUiButtons[20 + i] = Sprite.Create(
                itsBaseTexture, myButtonRect, myPivot, myPixelPerUnit, 0U, myMeshType );
        }

        //  ------------

        //  トグルスイッチ

        itsToggle[0] = Sprite.Create(
            itsBaseTexture,
            new Rect( 4, 260, 32, 32 ),
            myPivot, myPixelPerUnit, 0U, myMeshType );
        itsToggle[1] = Sprite.Create(
            itsBaseTexture,
            new Rect( 52, 268, 16, 16 ),
            myPivot, myPixelPerUnit, 0U, myMeshType );

        //  ------------

        //  スライダー

        myBorder = new Vector4( 16, 16, 16, 16 );

        // Index 0 and index 1 hold the same sprite object, so both slider background parts draw
        // the same image.
        itsSlider[0] = Sprite.Create(
            itsBaseTexture,
            new Rect( 82, 258, 36, 36 ),
            myPivot,
            myPixelPerUnit, 0U, myMeshType, myBorder );

        //  タイリング用に背景を２つ用意
        itsSlider[1] = itsSlider[0];

        //  スライダーハンドル
        itsSlider[2] = Sprite.Create(
            itsBaseTexture,
            new Rect( 124, 260, 32, 32 ),
            myPivot, myPixelPerUnit, 0U, myMeshType );

        //  ------------

        //  ラベル画像

        itsPrefsLabel[0] = Sprite.Create(
            itsBaseTexture,
            new Rect( 8, 452, 240, 56 ),
            myPivot, myPixelPerUnit, 0U, myMeshType );
        // Only slots 0 and 1 are assigned here. The other two keep their initial null.
        itsPrefsLabel[1] = Sprite.Create(
            itsBaseTexture,
            new Rect( 12, 388, 104, 56 ),
            myPivot, myPixelPerUnit, 0U, myMeshType );

        //  ------------

        //  パネル、フレーム、境界線に貼るスプライト

        myBorder = new Vector4( 16, 16, 16, 16 );

        // The frame, plane and line sprites are all 60×60 squares taken from one texture column,
        // each 64 pixels apart vertically, with the same borders.
        itsFrame = Sprite.Create(
            itsBaseTexture,
            new Rect( 386, 386, 60, 60 ),
            myPivot, myPixelPerUnit, 0U, myMeshType, myBorder );

        itsPlane = Sprite.Create(
            itsBaseTexture,
            new Rect( 386, 322, 60, 60 ),
            myPivot, myPixelPerUnit, 0U, myMeshType, myBorder );

        itsLine = Sprite.Create(
            itsBaseTexture,
            new Rect( 386, 450, 60, 60 ),
            myPivot, myPixelPerUnit, 0U, myMeshType, myBorder );
    }

    public static Sprite[] GetUiButtons() {
        return itsUiButtons;
    }

    public static Sprite[] GetUiToggle() {
        return itsToggle;
    }

    public static Sprite[] GetUiSlider() {
        return itsSlider;
    }

    public static Sprite[] GetPrefsLabel() {
        return itsPrefsLabel;
    }

    public static Sprite GetFrame() {
        return itsFrame;
    }

    public static Sprite GetLine() {
        return itsLine;
    }

    public static Sprite GetPlane() {
        return itsPlane;
    }

}
