/*
 * Cuts three sprites from one texture for the child Images named GameTitleL, GameTitleR and
 * HighScoreLabel, then removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleSpriteSetup : MonoBehaviour
{
    public Texture2D itsBaseTexture;

    private void Awake ()
    {
        Transform theRoot = transform;
        Transform theTitleL = theRoot.Find("GameTitleL");
        Transform theTitleR = theRoot.Find("GameTitleR");
        Transform theHighScoreL = theRoot.Find("HighScoreLabel");
        Vector2 theCenter = new Vector2(0.5f, 0.5f);
        float thePixelsPerUnit = 200;
        SpriteMeshType theMeshType = SpriteMeshType.FullRect;
        // Rects are in texture pixels from the bottom-left, covering rows 160 to 256, 64 to 160
        // and 0 to 64, all 256 wide; at 200 pixels per unit, 256 pixels span 1.28 units.
        theTitleL.GetComponent<Image>().sprite = Sprite.Create(itsBaseTexture, new Rect(0, 160, 256, 96), theCenter, thePixelsPerUnit, 0, theMeshType);
        theTitleR.GetComponent<Image>().sprite = Sprite.Create(itsBaseTexture, new Rect(0, 64, 256, 96), theCenter, thePixelsPerUnit, 0, theMeshType);
        theHighScoreL.GetComponent<Image>().sprite = Sprite.Create(itsBaseTexture, new Rect(0, 0, 256, 64), theCenter, thePixelsPerUnit, 0, theMeshType);
        Destroy(this);//텍스쳐를 Sprite 형으로 변환하는 작업은 이것으로 완료
    }
}
