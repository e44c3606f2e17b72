using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes its text to the UI Text on its object; it is set before its object has been active, so it
/// looks the Text up on each write.
/// </summary>
public class TextProxy : MonoBehaviour
{
    public string text
    {
        set
        {
            GetComponent<Text>().text = value;
        }
    }
}
