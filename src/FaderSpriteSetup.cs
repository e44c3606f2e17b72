/*
 * Assigns the shared plane sprite to the MainFader child's Image, then removes only this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class FaderSpriteSetup : MonoBehaviour {

    void Awake() {

        //  メインフェーダー

        GameObject myFader = transform.Find( "MainFader" ).gameObject;
        myFader.GetComponent<Image>().sprite = DialogSpriteProvider.GetPlane();

        Destroy( this );
    }

}
