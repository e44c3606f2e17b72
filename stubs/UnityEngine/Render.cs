// Stand-in for the Unity engine: textures, sprites, the camera and 2D colliders. Nothing is drawn.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps textures as plain pixel arrays and sprites as a texture with a rect; point hits test
    /// only BoxCollider2D bounds around the object's position.
    /// </summary>
    public enum TextureFormat { RGBA32 }

    public enum SpriteMeshType { FullRect, Tight }

    public class Texture2D : Object
    {
        Color32[] itsPixels;

        public int width { get; }
        public int height { get; }

        public Texture2D(int theWidth, int theHeight, TextureFormat theFormat, bool theMipChain)
        {
            width = theWidth;
            height = theHeight;
            itsPixels = new Color32[theWidth * theHeight];
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])itsPixels.Clone();
        }

        public void SetPixels32(Color32[] thePixels)
        {
            itsPixels = (Color32[])thePixels.Clone();
        }

        /// <summary>
        /// Does nothing here, while Unity's Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit,
            uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder = default)
        {
            return new Sprite { texture = theTexture, rect = theRect };
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
    }

    // Orthographic: orthographicSize is half the screen's height in world units.
    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public float orthographicSize = 5;

        /// <summary>
        /// Takes the first camera found, while Unity's main is the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>(false).FirstOrDefault();

        public Vector3 ScreenToWorldPoint(Vector3 thePoint)
        {
            float theUnit = 2 * orthographicSize / Screen.height;
            Vector3 theCenter = transform.position;
            return new Vector3(theCenter.x + (thePoint.x - Screen.width / 2f) * theUnit,
                theCenter.y + (thePoint.y - Screen.height / 2f) * theUnit, theCenter.z + thePoint.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 thePoint)
        {
            float theUnit = 2 * orthographicSize / Screen.height;
            Vector3 theCenter = transform.position;
            return new Vector3((thePoint.x - theCenter.x) / theUnit + Screen.width / 2f,
                (thePoint.y - theCenter.y) / theUnit + Screen.height / 2f, thePoint.z - theCenter.z);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Contains(Vector2 thePoint)
        {
            Vector3 theCenter = transform.position;
            return Math.Abs(thePoint.x - theCenter.x) <= size.x / 2 && Math.Abs(thePoint.y - theCenter.y) <= size.y / 2;
        }
    }

    public static class Physics2D
    {
        // Of the enabled colliders of active objects under the point, the one with the lowest z.
        public static Collider2D OverlapPoint(Vector2 thePoint)
        {
            return Object.FindObjectsOfType<BoxCollider2D>(false).Where(theCollider => theCollider.enabled && theCollider.Contains(thePoint))
                .OrderBy(theCollider => theCollider.transform.position.z).FirstOrDefault();
        }
    }
}
