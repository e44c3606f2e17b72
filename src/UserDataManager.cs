using UnityEngine;
using System;

/// <summary>
/// Keeps the high-score bytes in PlayerPrefs as Base64 text under its key.
/// </summary>
public class UserDataManager : MonoBehaviour {

    [SerializeField] string itsPrefsKey;

    /// <summary>
    /// Null when nothing is saved.
    /// </summary>
    public byte[] ReadBytes() {
        string myText = PlayerPrefs.GetString( itsPrefsKey, "" );
        return 0 < myText.Length ? Convert.FromBase64String( myText ) : null;
    }

    public void WriteBytes( byte[] theBytes ) {
        PlayerPrefs.SetString( itsPrefsKey, Convert.ToBase64String( theBytes ) );
    }

}
