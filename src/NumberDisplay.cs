using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a count of tenths on digit Images, lowest digit first: 123 shows 12.3 and 5 shows 0.5,
/// zeros left of the ones digit blank. The "Dp" child Image is the decimal point.
/// </summary>
public class NumberDisplay : MonoBehaviour {

    [SerializeField] Image[] itsDigit;

    Sprite[] itsDigitSprite;
    // -1 shows sprite 10, the dash, in every digit.
    int itsValue = -1;

    public void SetDigitSprites( Sprite[] theDigitSprite ) {
        itsDigitSprite = theDigitSprite;
        ResetValue();
    }

    public void SetValue( int theValue ) {
        itsValue = theValue;
        ShowDigits( true );
    }

    public void ResetValue() {
        SetValue( -1 );
    }

    public void Blink( int theCount ) {
        StopAllCoroutines();
        StartCoroutine( BlinkSequence( theCount ) );
    }

    IEnumerator BlinkSequence( int theCount ) {
        for ( int i = 0; i < theCount; i++ ) {
            ShowDigits( false );
            yield return new WaitForSeconds( 0.1f );
            ShowDigits( true );
            yield return new WaitForSeconds( 0.1f );
        }
    }

    void ShowDigits( bool theVisible ) {
        int myRest = itsValue;
        for ( int i = 0; i < itsDigit.Length; i++ ) {
            itsDigit[i].sprite = itsDigitSprite[myRest < 0 ? 10 : myRest % 10];
            itsDigit[i].enabled = theVisible && ( myRest != 0 || i < 2 );
            myRest = myRest < 0 ? myRest : myRest / 10;
        }
    }

}
