using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns its Button on and off. Called before its object has ever been active, so it does not rely
/// on its own Awake.
/// </summary>
public class UiButtonSwitcher : MonoBehaviour {

    public void SetInteractable( bool theValue ) {
        GetComponent<Button>().interactable = theValue;
    }

}
