/*
 * Keeps an eight-entry best-time table, saved as bytes through UserDataManager. Times are stored
 * as itsScoreOffset minus the time, so displays subtract again. Start loads and shows the saved
 * entries. GameResult tests a new time, refreshes the displays from the changed rank down, saves,
 * and records the rank that ShowHighScore blinks.
 */
using UnityEngine;

public class GameScoreManager : MonoBehaviour {
    static readonly int itsTableLength = 8;
    static readonly int itsUnitLength = 15;
    static readonly int itsScoreOffset = 30000;

    [SerializeField] GameObject itsDisplayGroup;
    [SerializeField] GameObject itsRecordLabel;
    [SerializeField] NumberDisplay[] itsRecordDisplay = new NumberDisplay[itsTableLength];

    UserDataManager itsUserData;
    HighScoreTable itsHighScore;
    int itsUpdateIndex = -1;

    void Awake() {
        itsUserData = GetComponent<UserDataManager>();
        itsHighScore = new HighScoreTable( itsTableLength );
    }

    void Start() {
        itsHighScore.LoadByteArrey( itsUserData.ReadBytes(), itsUnitLength );
        for ( int i = 0; i < itsTableLength; i++ ) {
            int myValue = itsHighScore.GetRecord( i );
            // Only stored values above zero are shown. A time of 123 tenths is stored as 29877 and
            // displayed as 30000 − 29877 = 123.
            if ( 0 < myValue ) {
                itsRecordDisplay[i].SetValue( itsScoreOffset - myValue );
                if ( i == 0 ) {
                    itsRecordLabel.SetActive( true );
                }
            }
        }
    }

    public void GameResult(int theValue) {
        if ( itsHighScore.TestScore( itsScoreOffset - theValue ) ) {
            ( int myUpdateIndex, bool myDuplicate )
                = itsHighScore.GetUpdate();
            itsUpdateIndex = myUpdateIndex;
            // For a duplicate entry, the table is neither redisplayed nor saved, but the rank is
            // still kept for blinking.
            if ( !myDuplicate ) {
                for ( int i = itsUpdateIndex; i < itsTableLength; i++ ) {
                    int myValue = itsHighScore.GetRecord( i );
                    if ( 0 < myValue ) {
                        itsRecordDisplay[i].SetValue( itsScoreOffset - myValue );
                    }
                }
                itsUserData.WriteBytes( itsHighScore.MakeByteArrey( itsUnitLength ) );

                if ( itsUpdateIndex == 0 ) {
                    itsRecordLabel.SetActive( true );
                }
            }
        } else {
            // −1 tells ShowHighScore not to blink any entry.
            itsUpdateIndex = -1;
        }
    }

    public void ShowHighScore( bool theVisible ) {
        itsDisplayGroup.SetActive( theVisible );
        if ( theVisible && 0 <= itsUpdateIndex ) {
            itsRecordDisplay[itsUpdateIndex].Blink( 7 );
        }
    }

}
