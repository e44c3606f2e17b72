/*
 * Builds new RGBA32 textures whose alpha comes from the red channel of a mask texture, inverted so
 * red 255 gives alpha 0 and red 0 gives alpha 255; one method paints every pixel white, the other
 * keeps the base texture's colors.
 */
using UnityEngine;

public class AlphaTextureUtil
{
    public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture)
    {
        Texture2D theResult = new Texture2D(theAlphaTexture.width, theAlphaTexture.height, TextureFormat.RGBA32, false);
        Color32[] theColorsAlpha = theAlphaTexture.GetPixels32();
        int theAlphaSize = theColorsAlpha.Length;
        Color32 theWhite = new Color32(255, 255, 255, 255);
        for (int i = 0; i < theAlphaSize; ++i)
        {
            // Inverted red becomes the alpha: a mask pixel with red 200 gives a white pixel with
            // alpha 55.
            theWhite.a = (byte)(255 - theColorsAlpha[i].r);
            theColorsAlpha[i] = theWhite;
        }
        theResult.SetPixels32(theColorsAlpha);
        theResult.Apply();
        return (theResult);
    }

    public static Texture2D ApplyAlpha(Texture2D theBaseTexture, Texture2D theAlphaTexture)
    {
        Texture2D theResult = new Texture2D(theBaseTexture.width, theBaseTexture.height, TextureFormat.RGBA32, false);
        Color32[] theColorsBase = theBaseTexture.GetPixels32();
        Color32[] theColorsAlpha = theAlphaTexture.GetPixels32();
        int theBaseSize = theColorsBase.Length;
        // Only the pixel counts must match, not width and height; on a mismatch the method returns
        // null instead of a texture.
        if (theColorsAlpha.Length == theBaseSize)
        {
            for (int i = 0; i < theBaseSize; ++i)
            {
                theColorsBase[i].a = (byte)(255 - theColorsAlpha[i].r);
            }
            theResult.SetPixels32(theColorsBase);
            theResult.Apply();
        }
        else
        {
            theResult = null;
        }
        return (theResult);
    }
}
