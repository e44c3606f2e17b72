using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggle handler of the window-size dialog: the toggle of the current screen size is on and the
/// others off; turning one on sets its size.
/// </summary>
public class WinSizeSettingTg : MonoBehaviour
{
    [SerializeField]
    Toggle[] itsWinSizeToggle;
    [SerializeField]
    int[] itsWidth;
    [SerializeField]
    int[] itsHeight;

    private void Start()
    {
        for (int i = 0; i < itsWinSizeToggle.Length; ++i)
        {
            int theIndex = i;
            itsWinSizeToggle[i].onValueChanged.AddListener((bool theValue) => ChangeWinSize(theIndex, theValue));
        }
        ShowWinSize();
    }

    void ChangeWinSize(int theIndex, bool theValue)
    {
        if (theValue)
        {
            Screen.SetResolution(itsWidth[theIndex], itsHeight[theIndex], false);
        }
        ShowWinSize();
    }

    void ShowWinSize()
    {
        for (int i = 0; i < itsWinSizeToggle.Length; ++i)
        {
            itsWinSizeToggle[i].SetIsOnWithoutNotify((itsWidth[i] == Screen.width) && (itsHeight[i] == Screen.height));
        }
    }
}
