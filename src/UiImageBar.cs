using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of Image segments; SetValue(n) shows the first n.
/// </summary>
public class UiImageBar : MonoBehaviour {

    [SerializeField] Image[] itsSegment;

    public void SetSprite( Sprite theSprite ) {
        foreach ( Image mySegment in itsSegment ) {
            mySegment.sprite = theSprite;
        }
    }

    public void SetValue( int theValue ) {
        for ( int i = 0; i < itsSegment.Length; i++ ) {
            itsSegment[i].enabled = i < theValue;
        }
    }

}
