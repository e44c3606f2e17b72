/*
 * Measures round time in tenths of a second from Time.time. It updates the display only when the
 * tenth changes and plays a tick on each whole second. The timeout callback fires when a turn runs
 * past 3000 tenths. StartTurn moves the turn's start point forward, and StopTimer returns the
 * total.
 */
using UnityEngine;
using System;

public class GameTimer : MonoBehaviour {

    public NumberDisplay itsDisplay;

    float itsStartTime;
    int itsLapseTime;
    int itsTurnTime;
    bool itsRunFlag;

    Action itsTimeOutSignal;

    void Update() {

        if ( itsRunFlag ) {
            int myNewTime = Mathf.FloorToInt( ( Time.time - itsStartTime ) * 10 );

            if ( itsLapseTime < myNewTime ) {
                itsLapseTime = myNewTime;
                itsDisplay.SetValue( itsLapseTime );

                if ( itsLapseTime % 10 == 0 ) {
                    AudioClipPlayer.PlaySecond();
                }

                // A turn that starts at 120 times out at 3121. Setting the turn time to 99999
                // keeps the difference negative, so the callback fires once until StartTurn runs
                // again.
                if ( 3000 < ( itsLapseTime - itsTurnTime ) ) {
                    itsTurnTime = 99999;
                    itsTimeOutSignal();
                }
            }
        }
    }

    public void StartTimer() {
        itsStartTime = Time.time;
        itsLapseTime = 0;
        itsTurnTime = 0;
        itsRunFlag = true;
    }

    public void StartTurn() {
        itsTurnTime = itsLapseTime;
    }

    public int StopTimer() {
        itsRunFlag = false;

        return itsLapseTime;
    }

    public void AbortTimer() {
        itsDisplay.ResetValue();
        itsRunFlag = false;
    }

    public void SetDelegate( Action theTimeOutSignal ) {
        itsTimeOutSignal = theTimeOutSignal;
    }

}
