/*
 * Keeps a fixed-length table of positive scores in descending order, inserts new scores and
 * remembers where the last one landed. It packs the table to and from a byte array through
 * BitArrayUtil, using a fixed bit width per entry.
 */
using System;

public class HighScoreTable
{
    int[] itsTable;
    int itsLength;
    bool itsUpdateFlag;
    bool itsDuplicateFlag;
    /// <summary>
    /// Stays -1 until TestScore finds a slot; GetUpdate reports it together with the duplicate
    /// flag.
    /// </summary>
    int itsUpdateIndex = -1;

    public HighScoreTable(int theLength)
    {
        itsLength = theLength;
        itsTable = new int[theLength];
        ClearTable();
    }

    #region property
    public int this[int theIndex]
    {//참조 용도 대괄호 = get 한정자
        get
        {
            return (itsTable[theIndex]);
        }
    }
    #endregion property

    #region main
    public bool TestScore(int theValue)
    {
        itsUpdateIndex = -1;
        itsUpdateFlag = false;
        itsDuplicateFlag = false;
        // Zero and negative scores are never entered; the search stops at the first entry not
        // greater than the value.
        if (0 < theValue)
        {
            for (int i = 0; i < itsLength; ++i)
            {
                if (itsTable[i] <= theValue)
                {
                    itsUpdateIndex = i;
                    itsUpdateFlag = true;
                    itsDuplicateFlag = (itsTable[i] == theValue);
                    break;
                }
            }
            // A tie counts as an update but changes nothing; otherwise lower entries shift down
            // one and the last drops off, so [50,30,10,0] with 40 becomes [50,40,30,10] at index
            // 1.
            if (itsUpdateFlag && !itsDuplicateFlag)
            {
                if (itsUpdateIndex < (itsLength - 1))
                {
                    for (int i = itsLength - 1; itsUpdateIndex < i; --i)
                    {
                        itsTable[i] = itsTable[i - 1];
                    }
                }
                itsTable[itsUpdateIndex] = theValue;
            }
        }
        return (itsUpdateFlag);
    }

    public (int Index, bool Duplicate) GetUpdate()
    {
        return (itsUpdateIndex, itsDuplicateFlag);
    }

    public int GetRecord(int theIndex)
    {
        return (itsTable[theIndex]);
    }

    public void ClearTable()
    {
        Array.Fill(itsTable, 0);
    }

    public void LoadByteArrey(byte[] theByteArrey, int theUnitLength)
    {
        if (theByteArrey == null)
        {
            ClearTable();
            return;
        }
        // Counts the entries that fit in the array: 20 bytes at 20 bits each give 160 / 20 = 8
        // entries, and any others are set to 0.
        int theCount = (theByteArrey.Length * 8) / theUnitLength;
        for (int i = 0; i < itsLength; ++i)
        {
            if (i < theCount)
            {
                itsTable[i] = BitArrayUtil.GetInt(theByteArrey, i * theUnitLength, theUnitLength);
                if (0 < i)
                {
                    // Only strictly descending entries are kept: a value not below the one before
                    // becomes 0, and with non-negative reads every later entry is then zeroed as
                    // well.
                    if (itsTable[i - 1] <= itsTable[i])
                    {
                        itsTable[i] = 0;
                    }
                }
            }
            else
            {
                itsTable[i] = 0;
            }
        }
    }

    public byte[] MakeByteArrey(int theUnitLength)
    {
        // The byte count is rounded up: 8 entries of 20 bits need (160 + 7) / 8 = 20 bytes.
        byte[] theResult = new byte[((itsLength * theUnitLength) + 7) / 8];
        for (int i = 0; i < itsLength; ++i)
        {
            BitArrayUtil.SetInt(theResult, i * theUnitLength, theUnitLength, itsTable[i]);
        }
        return (theResult);
    }
    #endregion main
}
