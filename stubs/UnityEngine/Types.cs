// Stand-in for the Unity engine: values, maths, time, input, screen, application and saved prefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Value types, maths and static engine state; Time, the mouse position and Input's held
    /// buttons change only through internal members, and Input.NextFrame turns held buttons into
    /// one-frame presses.
    /// </summary>
    public struct Vector2
    {
        public float x, y;

        public Vector2(float theX, float theY)
        {
            x = theX;
            y = theY;
        }

        public static implicit operator Vector2(Vector3 theVector) => new Vector2(theVector.x, theVector.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float theX, float theY, float theZ)
        {
            x = theX;
            y = theY;
            z = theZ;
        }

        public static Vector3 operator +(Vector3 theLeft, Vector3 theRight) => new Vector3(theLeft.x + theRight.x, theLeft.y + theRight.y, theLeft.z + theRight.z);
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float theX, float theY, float theZ, float theW)
        {
            x = theX;
            y = theY;
            z = theZ;
            w = theW;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float theX, float theY, float theWidth, float theHeight)
        {
            x = theX;
            y = theY;
            width = theWidth;
            height = theHeight;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float theR, float theG, float theB, float theA)
        {
            r = theR;
            g = theG;
            b = theB;
            a = theA;
        }

        public static Color Lerp(Color theFrom, Color theTo, float theRate)
        {
            theRate = Mathf.Clamp01(theRate);
            return new Color(theFrom.r + (theTo.r - theFrom.r) * theRate, theFrom.g + (theTo.g - theFrom.g) * theRate,
                theFrom.b + (theTo.b - theFrom.b) * theRate, theFrom.a + (theTo.a - theFrom.a) * theRate);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte theR, byte theG, byte theB, byte theA)
        {
            r = theR;
            g = theG;
            b = theB;
            a = theA;
        }

        public static implicit operator Color(Color32 theColor) => new Color(theColor.r / 255f, theColor.g / 255f, theColor.b / 255f, theColor.a / 255f);

        public static implicit operator Color32(Color theColor) => new Color32(ToByte(theColor.r), ToByte(theColor.g), ToByte(theColor.b), ToByte(theColor.a));

        static byte ToByte(float theValue) => (byte)Mathf.RoundToInt(Mathf.Clamp01(theValue) * 255);
    }

    public static class Mathf
    {
        public static int Clamp(int theValue, int theMin, int theMax) => Math.Clamp(theValue, theMin, theMax);
        public static float Clamp(float theValue, float theMin, float theMax) => Math.Clamp(theValue, theMin, theMax);
        public static float Clamp01(float theValue) => Math.Clamp(theValue, 0f, 1f);
        public static int RoundToInt(float theValue) => (int)Math.Round(theValue);
        public static int FloorToInt(float theValue) => (int)Math.Floor(theValue);
        public static float Pow(float theBase, float thePower) => (float)Math.Pow(theBase, thePower);
        public static float Log(float theValue, float theBase) => (float)Math.Log(theValue, theBase);
        public static float Min(float theLeft, float theRight) => Math.Min(theLeft, theRight);
        public static float Max(float theLeft, float theRight) => Math.Max(theLeft, theRight);
    }

    public static class Random
    {
        static readonly System.Random itsRandom = new System.Random();

        // The upper bound is excluded.
        public static int Range(int theMin, int theMax) => itsRandom.Next(theMin, theMax);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float itsSeconds;

        public WaitForSeconds(float theSeconds)
        {
            itsSeconds = theSeconds;
        }
    }

    public static class Input
    {
        internal static readonly bool[] itsHeld = new bool[3];
        static readonly bool[] itsWasHeld = new bool[3];
        static readonly bool[] itsDown = new bool[3];

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButton(int theButton) => itsHeld[theButton];

        // True only in the frame in which the press begins.
        public static bool GetMouseButtonDown(int theButton) => itsDown[theButton];

        internal static void NextFrame()
        {
            for (int i = 0; i < itsHeld.Length; ++i)
            {
                itsDown[i] = itsHeld[i] && !itsWasHeld[i];
                itsWasHeld[i] = itsHeld[i];
            }
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;

        /// <summary>
        /// The new size applies at once here, while Unity switches resolution when the current
        /// frame ends.
        /// </summary>
        public static void SetResolution(int theWidth, int theHeight, bool theFullScreen)
        {
            width = theWidth;
            height = theHeight;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Always false here, while Unity gives true when running in the Editor.
        /// </summary>
        public static bool isEditor => false;

        /// <summary>
        /// Only sets a flag here, while Unity closes the player and ignores the call in the Editor.
        /// </summary>
        public static void Quit()
        {
            Engine.quitRequested = true;
        }
    }

    // Kept in a plain text file, a key and a value a line, read at first use and written on each Set.
    public static class PlayerPrefs
    {
        internal static string itsPath = "playerprefs.txt";
        internal static Dictionary<string, string> itsValues;

        static Dictionary<string, string> Values => itsValues ??= File.Exists(itsPath)
            ? File.ReadAllLines(itsPath).Select(theLine => theLine.Split('\t', 2)).ToDictionary(theParts => theParts[0], theParts => theParts[1])
            : new Dictionary<string, string>();

        public static int GetInt(string theKey, int theDefault)
        {
            return Values.TryGetValue(theKey, out string theText) ? int.Parse(theText, CultureInfo.InvariantCulture) : theDefault;
        }

        public static void SetInt(string theKey, int theValue)
        {
            SetString(theKey, theValue.ToString(CultureInfo.InvariantCulture));
        }

        public static string GetString(string theKey, string theDefault)
        {
            return Values.TryGetValue(theKey, out string theText) ? theText : theDefault;
        }

        /// <summary>
        /// Unity holds set values in memory until PlayerPrefs.Save or a clean quit writes them out.
        /// </summary>
        public static void SetString(string theKey, string theValue)
        {
            Values[theKey] = theValue;
            File.WriteAllLines(itsPath, Values.Select(thePair => thePair.Key + "\t" + thePair.Value));
        }
    }
}
