/*
 * Tests the rule classes directly: score ordering and duplicates, the 15-bit packed save data,
 * alpha from a red channel and the volume mapping, the last inside a scene made by
 * Engine.LoadScene.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    [Fact]
    public void HighScoreTableKeepsEntriesInOrderAndDropsTheLast()
    {
        HighScoreTable theTable = new HighScoreTable(3);
        Assert.True(theTable.TestScore(10));
        Assert.True(theTable.TestScore(30));
        Assert.True(theTable.TestScore(20));
        // After 10, 30 and 20 the table reads 30, 20, 10; the last entry, 20, is at index 1 and is
        // new.
        Assert.Equal((1, false), theTable.GetUpdate());
        Assert.False(theTable.TestScore(0));
        // The full table's lowest is 10, so 0 is refused with index -1.
        Assert.Equal((-1, false), theTable.GetUpdate());
        // A duplicate reports its slot and leaves the table as it is.
        Assert.True(theTable.TestScore(20));
        Assert.Equal((1, true), theTable.GetUpdate());
        // 40 enters at the top and pushes 10 out; 5 stays below 20.
        Assert.True(theTable.TestScore(40));
        Assert.Equal(new[] { 40, 30, 20 }, new[] { theTable[0], theTable[1], theTable[2] });
        Assert.False(theTable.TestScore(5));
    }

    [Fact]
    public void HighScoreBytesRoundTripAndOutOfOrderDataIsZeroed()
    {
        HighScoreTable theTable = new HighScoreTable(8);
        theTable.TestScore(30000 - 123);
        theTable.TestScore(30000 - 456);
        // Eight 15-bit records fill 120 bits, exactly 15 bytes; the first record reads back from
        // bits 0 to 14.
        byte[] theBytes = theTable.MakeByteArrey(15);
        Assert.Equal(15, theBytes.Length);
        Assert.Equal(30000 - 123, BitArrayUtil.GetInt(theBytes, 0, 15));

        HighScoreTable theLoaded = new HighScoreTable(8);
        theLoaded.LoadByteArrey(theBytes, 15);
        Assert.Equal(30000 - 123, theLoaded.GetRecord(0));
        Assert.Equal(30000 - 456, theLoaded.GetRecord(1));
        Assert.Equal(0, theLoaded.GetRecord(2));

        // 29999 in the second record exceeds the first, 29877, so the pair is out of order and
        // reloads as zero.
        BitArrayUtil.SetInt(theBytes, 15, 15, 29999);
        theLoaded.LoadByteArrey(theBytes, 15);
        Assert.Equal(0, theLoaded.GetRecord(1));
        theLoaded.LoadByteArrey(null, 15);
        Assert.Equal(0, theLoaded.GetRecord(0));
    }

    [Fact]
    public void BitArrayPutsTheMostSignificantBitFirstAndChecksItsRange()
    {
        byte[] theBytes = new byte[2];
        // Bit 0 is the top bit of byte 0, bit 15 the bottom bit of byte 1.
        BitArrayUtil.SetBit(theBytes, 0, true);
        BitArrayUtil.SetBit(theBytes, 15, true);
        Assert.Equal(new byte[] { 0x80, 0x01 }, theBytes);
        BitArrayUtil.SetInt(theBytes, 3, 5, 0b10011);
        Assert.Equal(0b10011, BitArrayUtil.GetInt(theBytes, 3, 5));
        Assert.True(BitArrayUtil.GetBit(theBytes, 3));
        BitArrayUtil.SetBit(theBytes, 0, false);
        Assert.False(BitArrayUtil.GetBit(theBytes, 0));
        // Two bytes hold bits 0 to 15 only.
        Assert.Throws<IndexOutOfRangeException>(() => BitArrayUtil.GetBit(theBytes, 16));
        Assert.Throws<IndexOutOfRangeException>(() => BitArrayUtil.SetBit(theBytes, 40, true));
    }

    [Fact]
    public void AlphaComesFromTheRedChannelAndSizesMustMatch()
    {
        Texture2D theAlpha = new Texture2D(2, 1, TextureFormat.RGBA32, false);
        // Red 0 should become alpha 255 and red 200 alpha 55, in a white texture.
        theAlpha.SetPixels32(new[] { new Color32(0, 9, 9, 9), new Color32(200, 9, 9, 9) });
        Color32[] theWhite = AlphaTextureUtil.MakeWhiteTexture(theAlpha).GetPixels32();
        Assert.Equal((255, 255, 55), (theWhite[0].a, theWhite[1].r, theWhite[1].a));

        Texture2D theBase = new Texture2D(2, 1, TextureFormat.RGBA32, false);
        theBase.SetPixels32(new[] { new Color32(1, 2, 3, 4), new Color32(5, 6, 7, 8) });
        // Red, green and blue 5, 6 and 7 stay; alpha 8 becomes 55.
        Color32 theResult = AlphaTextureUtil.ApplyAlpha(theBase, theAlpha).GetPixels32()[1];
        Assert.Equal((5, 6, 7, 55), (theResult.r, theResult.g, theResult.b, theResult.a));
        // A 1 by 1 alpha texture against a 2 by 1 base gives null.
        Assert.Null(AlphaTextureUtil.ApplyAlpha(theBase, new Texture2D(1, 1, TextureFormat.RGBA32, false)));
    }

    [Fact]
    public void VolumePositionMapsToTheListenerVolume()
    {
        AudioVolumeManager theManager = null;
        Engine.LoadScene(() =>
        {
            theManager = new GameObject("Volume").AddComponent<AudioVolumeManager>();
            // Set by reflection inside the scene callback: an empty prefs key and starting
            // position 500, expected to give about 0.0905.
            typeof(AudioVolumeManager).GetField("itsPrefsKey", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(theManager, "");
            typeof(AudioVolumeManager).GetField("itsDefaultPosition", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(theManager, 500);
        });
        Assert.Equal(0.0905f, AudioListener.volume, 0.0005f);
        // 2000 clamps to position 1000, full volume.
        theManager.SetVolumePosition(2000);
        Assert.Equal(1000, theManager.RefVolumePosition());
        Assert.Equal(1f, AudioListener.volume, 0.0001f);
        theManager.SetVolumePosition(0);
        Assert.Equal(0f, AudioListener.volume);
        // Half of full volume sits at 852 of 1000, so the mapping is not linear.
        Assert.Equal(852, theManager.LinearToPosition(0.5f));
        Engine.UnloadScene();
    }
}
