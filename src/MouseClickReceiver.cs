using UnityEngine;
using System;

/// <summary>
/// Takes the clicks that MouseClickDispatcher finds on this object's collider; they reach the
/// delegate, with the mouse button's number, only while the target type is PLAY.
/// </summary>
public class MouseClickReceiver : MonoBehaviour {

    public enum enumTargetType { PLAY, OUT };

    enumTargetType itsTargetType = enumTargetType.OUT;
    Action<int> itsClickSignal;

    public void SetDelegate( Action<int> theClickSignal ) {
        itsClickSignal = theClickSignal;
    }

    public void SetTargetType( enumTargetType theTargetType ) {
        itsTargetType = theTargetType;
    }

    public void ReceiveClick( int theButton ) {
        if ( itsTargetType == enumTargetType.PLAY ) {
            itsClickSignal( theButton );
        }
    }

}
