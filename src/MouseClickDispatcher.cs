using UnityEngine;

/// <summary>
/// Hands each mouse press to the MouseClickReceiver of the collider under the pointer. Off until
/// GameMasterController turns it on after the opening.
/// </summary>
public class MouseClickDispatcher : MonoBehaviour {

    bool itsActiveFlag = false;

    public void SetActive( bool theActiveFlag ) {
        itsActiveFlag = theActiveFlag;
    }

    void Update() {
        for ( int myButton = 0; itsActiveFlag && myButton < 3; myButton++ ) {
            if ( Input.GetMouseButtonDown( myButton ) ) {
                Vector2 myPoint = Camera.main.ScreenToWorldPoint( Input.mousePosition );
                Collider2D myCollider = Physics2D.OverlapPoint( myPoint );
                // A collider without a receiver (the fader's, during a fade) takes the click.
                MouseClickReceiver myReceiver = myCollider ? myCollider.GetComponent<MouseClickReceiver>() : null;
                if ( myReceiver ) {
                    myReceiver.ReceiveClick( myButton );
                }
            }
        }
    }

}
