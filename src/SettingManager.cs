/*
 * Opens one settings dialog at a time, either audio or window size, together with a guard panel.
 * The phase records which dialog is open, so open requests are ignored while either is showing,
 * and CloseDialog hides exactly that dialog and the guard.
 */
using UnityEngine;

public class SettingManager : MonoBehaviour {

    enum enumSettingPhase { INIT, CLOSE, AUDIO, WINSIZE };

    public GameObject itsGuardPanel;
    public GameObject itsAudioPanel;
    public GameObject itsWinSizePanel;

    /////////////////

    enumSettingPhase itsPhase = enumSettingPhase.CLOSE;

    void Start() {
        itsPhase = enumSettingPhase.CLOSE;
    }

    public void OpenAudio() {
        if ( itsPhase == enumSettingPhase.CLOSE ) {
            itsAudioPanel.SetActive( true );
            itsGuardPanel.SetActive( true );
            itsPhase = enumSettingPhase.AUDIO;
        }
    }

    public void OpenWinSize() {
        if ( itsPhase == enumSettingPhase.CLOSE ) {

            itsWinSizePanel.SetActive( true );
            itsGuardPanel.SetActive( true );
            itsPhase = enumSettingPhase.WINSIZE;
        }
    }

    public void CloseDialog() {
        // In CLOSE or INIT no case matches, so a close request has no effect.
        switch ( itsPhase ) {
            case enumSettingPhase.AUDIO: {
                    itsGuardPanel.SetActive( false );
                    itsAudioPanel.SetActive( false );
                    itsPhase = enumSettingPhase.CLOSE;
                }
                break;

            case enumSettingPhase.WINSIZE: {
                    itsGuardPanel.SetActive( false );
                    itsWinSizePanel.SetActive( false );
                    itsPhase = enumSettingPhase.CLOSE;
                }
                break;
        }
    }
}
