/*
 * Moves the app through its phases. After the global fader's opening callbacks, it waits, enables
 * mouse dispatch and all five buttons, then enters STANDBY. Start and Quit commands act only in
 * fixed phases. Each transition runs as a coroutine spread over frames with short waits. The
 * field's end signal, registered in Awake, returns the phase to STANDBY through GameEndSequence.
 * Quit from STANDBY disables the buttons, fades out, then quits the application.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class GameMasterController : MonoBehaviour {

    enum enumMasterPhase { INIT, OPENING, STANDBY, START, RUN, STOP, ENDING, QUIT };

    [SerializeField] GameFieldController itsGameField;
    [SerializeField] GameScoreManager itsGameScore;
    [SerializeField] UiButtonSwitcher itsStartButton;

    [SerializeField] UiButtonSwitcher itsAudioButton;
    [SerializeField] UiButtonSwitcher itsWinSizeButton;

    [SerializeField] UiButtonSwitcher itsHelpButton;
    [SerializeField] UiButtonSwitcher itsQuitButton;

    [SerializeField] CameraBackgroundFader itsMarginFader;

    readonly Color itsFadeColor = new Color32( 0xcc, 0xcc, 0xcc, 0xff );
    readonly Color itsMarginColor = new Color32( 0xbb, 0xbb, 0xbb, 0xff );

    /// <summary>
    /// Starts as INIT, the enum's default, so commands are ignored until the opening sequence
    /// reaches STANDBY.
    /// </summary>
    enumMasterPhase itsPhase;

    /////////////////

    void Awake() {
        itsGameField.SetDelegate( GameEnded );
        // Opening1 sets the OPENING phase and fades the margin color. Opening2 starts the sequence
        // that enables input.
        GlobalFader.SetStartAction( 0.3f, Opening1, Opening2 );
    }

    void Opening1() {
        itsPhase = enumMasterPhase.OPENING;
        itsMarginFader.FadeColor( itsMarginColor, 0.3f );
    }

    void Opening2() {
        StartCoroutine( OpeningSequence() );
    }

    IEnumerator OpeningSequence() {
        yield return new WaitForSeconds( 0.1f );
        yield return new WaitForSeconds( 0.1f );
        GetComponent<MouseClickDispatcher>().SetActive( true );
        itsStartButton.SetInteractable( true );
        itsAudioButton.SetInteractable( true );
        itsWinSizeButton.SetInteractable( true );
        itsHelpButton.SetInteractable( true );
        itsQuitButton.SetInteractable( true );
        itsPhase = enumMasterPhase.STANDBY;
    }

    /////////////////

    public void CommandStart() {
        if ( itsPhase == enumMasterPhase.STANDBY ) {
            // The phase changes at once, so repeated Start clicks before the coroutine runs are
            // ignored.
            itsPhase = enumMasterPhase.START;
            StartCoroutine( GameStartSequence() );
        }
    }

    IEnumerator GameStartSequence() {
        yield return null; //  ボタンの色の変化を確認するため
        itsStartButton.SetInteractable( false );
        yield return new WaitForSeconds( 0.1f );
        itsGameScore.ShowHighScore( false );
        yield return new WaitForSeconds( 0.1f );
        // RUN is set before the round begins, so a Quit from this point on aborts the round.
        itsPhase = enumMasterPhase.RUN;
        itsGameField.StartGame();
    }

    /////////////////

    void GameEnded() {
        // Both a completed round and an aborted round arrive here.
        itsPhase = enumMasterPhase.STOP;
        StartCoroutine( GameEndSequence() );
    }

    IEnumerator GameEndSequence() {
        yield return null;  //  フレームを分けるため
        // Closes every cell, so clicks on the field stop counting.
        itsGameField.StopGame();
        yield return new WaitForSeconds( 0.1f );
        itsGameScore.ShowHighScore( true );
        yield return new WaitForSeconds( 0.1f );
        itsStartButton.SetInteractable( true );
        AudioClipPlayer.PlayEnd();
        // STANDBY comes last, so Start and Quit stay ignored until the high-score table is shown
        // and the button is back on.
        itsPhase = enumMasterPhase.STANDBY;
    }

    /////////////////

    public void CommandQuit() {
        if ( itsPhase == enumMasterPhase.STANDBY ) {
            itsPhase = enumMasterPhase.ENDING;
            StartCoroutine( QuitSequence1() );

        } else if ( itsPhase == enumMasterPhase.RUN ) {
            // During a round Quit only aborts; STOP ignores a second Quit, and the phase returns
            // to STANDBY through GameEnded.
            itsPhase = enumMasterPhase.STOP;
            itsGameField.GameAbort();
        }
    }

    IEnumerator QuitSequence1() {
        yield return null;
        // No command accepts QUIT, so all later Start and Quit requests are ignored.
        itsPhase = enumMasterPhase.QUIT;
        itsStartButton.SetInteractable( false );
        itsAudioButton.SetInteractable( false );
        itsWinSizeButton.SetInteractable( false );
        itsHelpButton.SetInteractable( false );
        itsQuitButton.SetInteractable( false );
        yield return new WaitForSeconds( 0.2f );
        // QuitSequence2 is started by name from the fader's completion callback.
        GlobalFader.FadeOut( 0.2f, itsFadeColor, () => { StartCoroutine( "QuitSequence2" ); } );
    }

    IEnumerator QuitSequence2() {
        yield return new WaitForSeconds( 0.1f );
        // Application.Quit is ignored in the editor, so a log line marks the point there instead.
        if ( Application.isEditor ) print( "QUIT" ); else Application.Quit();
    }

}
