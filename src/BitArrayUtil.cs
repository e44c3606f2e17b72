using System;

/// <summary>
/// Bits are numbered most significant first within each byte: position 0 is bit 0x80 of byte 0.
/// </summary>
public static class BitArrayUtil
{
    /// <summary>
    /// Index 0 is the low bit here; the reversed lookup below is what makes position 0 the high
    /// bit.
    /// </summary>
    static readonly byte[] theBitTableP = { 0x01, 0x02, 0x04, 0x08, 0x10, 0x20, 0x40, 0x80, };
    static readonly byte[] theBitTableN = { 0xfe, 0xfd, 0xfb, 0xf7, 0xef, 0xdf, 0xbf, 0x7f, };

    public static void SetBit(byte[] theByteArrey, int thePosition, bool theValue)
    {//byte형 배열, thePosition번 째 비트를, theValue 값으로 설정한다.
        int theArreyIndex = thePosition / 8;
        int theBitIndex = 7 - thePosition % 8;
        // The check allows an index equal to Length, which the array access itself then rejects
        // with IndexOutOfRangeException.
        if (theArreyIndex <= theByteArrey.Length)
        {
            if (theValue)
            {
                theByteArrey[theArreyIndex] |= theBitTableP[theBitIndex];
            }
            else
            {
                theByteArrey[theArreyIndex] &= theBitTableN[theBitIndex];
            }
        }
        else
        {
            throw new IndexOutOfRangeException("Set position out of range.");
        }
    }

    public static bool GetBit(byte[] theByteArrey, int thePosition)
    {//byte형 배열, thePosition번 째 비트를 참조한다.
        bool theResult = false;
        int theArreyIndex = thePosition / 8;
        int theBitIndex = 7 - thePosition % 8;
        if (theArreyIndex <= theByteArrey.Length)
        {
            theResult = 0 < (theByteArrey[theArreyIndex] & theBitTableP[theBitIndex]);
        }
        else
        {
            throw new IndexOutOfRangeException("Get position out of range.");
        }
        return theResult;
    }

    public static void SetInt(byte[] theByteArrey, int thePosition, int theLength, int theValue)
    {//byte형 배열, thePosition번 째 비트부터 theLength 개의 비트를, theValue 값으로 설정한다 최상위 bit 부터 설정된다.
        int thePosEnd = thePosition + theLength - 1;
        int theNumber = theValue;
        for (int i = 0; i < theLength; ++i)
        {
            // With a negative value the remainder is negative, so those bits are written as zero.
            SetBit(theByteArrey, thePosEnd - i, 0 < theNumber % 2);
            theNumber /= 2;
        }
    }

    public static int GetInt(byte[] theByteArrey, int thePosition, int theLength)
    {//byte형 배열, thePosition번 째 비트부터 theLength 개의 비트를 정수로 참조한다 최상위 bit 부터 참조된다.
        int theResult = 0;
        for (int i = 0; i < theLength; ++i)
        {
            theResult *= 2;
            if (GetBit(theByteArrey, thePosition + i))
            {
                ++theResult;
            }
        }
        return theResult;
    }
}
