/*
 * Cuts the game sprites out of one texture during Awake: two cell appearances, twelve digit slots,
 * twenty buttons, a pointer and a bar. Static getters return the shared arrays. Until Awake runs,
 * the array slots are null.
 */
using UnityEngine;

public class GameSpriteProvider : MonoBehaviour {
    public Texture2D itsBaseTexture;

    static Sprite[] itsCell = new Sprite[2];
    static Sprite[] itsDigit = new Sprite[12];
    static Sprite[] itsButtons = new Sprite[20];
    static Sprite itsPoint;
    static Sprite itsBar;

    void Awake() {

        //  cellスプライトを作成

        Vector2 myPivot = new Vector2( 0.5f, 0.5f );
        // At 64 pixels per unit, a 60-pixel cell spans about 0.94 units, leaving a small gap on
        // the 1-unit cell grid.
        float myPixelPerUnit = 64;
        var myMeshType = SpriteMeshType.FullRect;

        for ( int i = 0; i < 2; i++ ) {
            var myRect = new Rect( 2f + ( i * 64 ), 2f, 60f, 60f );
            itsCell[i] = Sprite.Create(
                itsBaseTexture, myRect, myPivot, myPixelPerUnit, 0U, myMeshType );
        }

        //  ------------

        //  数字スプライトを作成

        myPixelPerUnit = 100;
        myMeshType = SpriteMeshType.FullRect;

        for ( var i = 0; i < 10; i++ ) {
            // Digits run four per row. For example, i = 5 gives x = 2 + 48 = 50 and y = 194 − 64 =
            // 130.
            var myRect = new Rect(
                2f + ( 48f * ( i % 4 ) ), 194f - ( 64f * ( i / 4 ) ), 44f, 60f );
            itsDigit[i] = Sprite.Create(
                itsBaseTexture, myRect, myPivot, myPixelPerUnit, 0U, myMeshType );

        }

        //  10 と 11 は同じスプライトを共用
        itsDigit[10] = Sprite.Create(
            itsBaseTexture, new Rect( 146f, 66f, 44f, 60f ), myPivot, myPixelPerUnit, 0U, myMeshType );
        // Both slots point to one sprite object.
        itsDigit[11] = itsDigit[10];

        ///////////

        //  ボタンスプライトを作成

        for ( var i = 0; i < 20; i++ ) {
            // Buttons are laid out column by column, four per column. For example, i = 6 gives x =
            // 194 + 64 = 258 and y = 194 − 128 = 66.
            var myRect = new Rect(
                194f + ( 64f * ( i / 4 ) ), 194f - ( 64f * ( i % 4 ) ), 60f, 60f );

            itsButtons[i] = Sprite.Create(
                itsBaseTexture, myRect, myPivot, myPixelPerUnit, 0U, myMeshType );
        }

        ///////////

        //  ポインタスプライトを作成

        myPixelPerUnit = 100;
        myMeshType = SpriteMeshType.FullRect;

        var myPointRect = new Rect( 98, 66, 16, 16 );
        itsPoint = Sprite.Create(
            itsBaseTexture, myPointRect, myPivot, myPixelPerUnit, 0U, myMeshType );

        var myBarRect = new Rect( 130, 2, 36, 10 );
        itsBar = Sprite.Create(
            itsBaseTexture, myBarRect, myPivot, myPixelPerUnit, 0U, myMeshType );
    }

    public static Sprite[] GetCell() {
        return itsCell;
    }

    public static Sprite[] GetDigit() {
        return itsDigit;
    }

    public static Sprite[] GetButtons() {
        return itsButtons;
    }

    public static Sprite GetPoint() {
        return itsPoint;
    }

    public static Sprite GetBar() {
        return itsBar;
    }

}
