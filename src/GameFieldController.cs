/*
 * Runs one round of a 16×16 click game. The controller clones a base cell into 256 cells. Each
 * turn, all cells face one way except a single target cell that faces the other way. A hit or a
 * timeout moves the target until seven turns have passed. The elapsed time then goes to the score
 * manager, and the end signal fires. Cells share static sprites and a static hit callback set
 * through SetupCells, which must run before Setup. Clicks reach a cell through its
 * MouseClickReceiver.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class GameCellAction : MonoBehaviour {
    SpriteRenderer itsRenderer;
    MouseClickReceiver itsMouseReceiver;
    int itsId;
    bool itsActiveFlag = false;
    bool itsTargetFlag = false;
    bool itsHitFlag = false;

    static Sprite[] itsSprite;
    static Action<int> itsHitSignal;

    void Awake() {
        itsRenderer = GetComponent<SpriteRenderer>();
        itsMouseReceiver = GetComponent<MouseClickReceiver>();
        itsMouseReceiver.SetDelegate(MouseClicked);
    }

    public void OpenCell() {
        itsActiveFlag = true;
        itsRenderer.enabled = true;
        itsMouseReceiver.SetTargetType(MouseClickReceiver.enumTargetType.PLAY);
    }

    public void CloseCell() {
        itsActiveFlag = false;
        itsRenderer.enabled = false;
        itsMouseReceiver.SetTargetType(MouseClickReceiver.enumTargetType.OUT);
    }

    public void SetDirection( int theDirection, bool theTargetFlag ) {
        itsTargetFlag = theTargetFlag;
        // Turns a cell shown as hit back to the normal sprite when the next turn begins.
        if ( itsHitFlag ) {
            itsHitFlag = false;
            itsRenderer.sprite = itsSprite[0];
        }
        // Only the target faces opposite to the rest. With direction 1, the target gets 1 == 1
        // (flipped) and the others get 1 == 2 (not flipped). Direction 2 reverses both.
        itsRenderer.flipX = ( theDirection == ( theTargetFlag ? 1 : 2 ) );
    }

    public void TimeOut() {
        itsTargetFlag = false;
        itsHitFlag = true;
        itsRenderer.sprite = itsSprite[1];
    }

    void MouseClicked( int theButton ) {
        if ( itsActiveFlag && itsTargetFlag ) {
            // Clearing the target flag before signalling makes a second click on the same cell do
            // nothing.
            itsTargetFlag = false;
            itsHitFlag = true;
            itsRenderer.sprite = itsSprite[1];
            itsHitSignal.Invoke( itsId );
        }
    }

    ///////////////////////

    public void Setup( int theId ) {
        itsId = theId;
        // itsSprite comes from SetupCells, so Setup before SetupCells would index a null array.
        itsRenderer.sprite = itsSprite[0];
    }

    public static void SetupCells( Action<int> theHitSignal, Sprite[] theSprite ) {
        itsHitSignal = theHitSignal;
        itsSprite = theSprite;
    }

}

public class GameFieldController : MonoBehaviour {

    /// <summary>
    /// Cell index equals row * 16 + column, which matches the positions set in Start.
    /// </summary>
    GameCellAction[] itsGameCell = new GameCellAction[256];

    int itsDirection = 1;
    public GameObject itsBaseCell; 
    public UiImageBar itsCountBar;
    public GameScoreManager itsScoreManager;
    GameTimer itsGameTimer;
    int itsTarget;
    readonly int itsTryLimit = 7;
    int itsTryCount;

    Action itsGameEndSignal;

    ////////////////////////

    void Start() {
        string myCellTag = itsBaseCell.name + "_";

        itsGameTimer = GetComponent<GameTimer>();
        itsGameTimer.SetDelegate( TimeOut );

        GameCellAction.SetupCells( CellHit, GameSpriteProvider.GetCell() );

        // The base cell itself becomes cell 0. Its new name uses the tag taken before renaming, so
        // clones get names such as "_037" rather than a doubled prefix.
        itsBaseCell.name = myCellTag + "000";
        itsGameCell[0] = itsBaseCell.GetComponent<GameCellAction>();
        itsGameCell[0].Setup( 0 );

        Transform myParent = transform.Find( "GameCells" );
        for ( int i = 1; i < 256; i++ ) {
            int myX = i % 16;
            int myY = i / 16;
            GameObject myCell = Instantiate( itsBaseCell, myParent );
            myCell.name = myCellTag + i.ToString( "D3" );
            // Example: i = 37 gives column 5 and row 2, so the cell sits at local (5, -2).
            myCell.transform.localPosition = new Vector3( myX, -myY, 0 );
            itsGameCell[i] = myCell.GetComponent<GameCellAction>();
            itsGameCell[i].Setup( i );
        }
    }

    ///////////////////////

    public void StartGame() {
        itsTryCount = 1;
        // The count bar starts at the full limit of 7, with turn 1 already running.
        itsCountBar.SetValue( itsTryLimit );
        itsGameTimer.StartTimer();
        // The direction flips on each round and each turn, so the target's facing alternates.
        itsDirection = itsDirection == 1 ? 2 : 1;
        // The integer Range excludes its upper bound, giving a target in 0..255.
        itsTarget = UnityEngine.Random.Range( 0, 256 );

        for ( int i = 0; i < 256; i++ ) {
            itsGameCell[i].SetDirection( itsDirection, i == itsTarget );
            itsGameCell[i].OpenCell();
        }
    }

    public void StopGame() {
        for ( int i = 0; i < 256; i++ ) {
            itsGameCell[i].CloseCell();
        }
    }

    void CellHit( int theCellId ) {
        AudioClipPlayer.PlayHit();
        // The coroutine is started by name so that GameAbort can stop it by the same name.
        StartCoroutine( "CellHitSequence" );
    }

    IEnumerator CellHitSequence() {
        yield return new WaitForSeconds( 0.28571f );
        // Turns 1 to 6 start another turn, and the bar shows 7 − count (6 after the first hit).
        // When the seventh turn ends, count is 7 and the round finishes.
        if ( itsTryCount < itsTryLimit ) {
            itsGameTimer.StartTurn();
            itsCountBar.SetValue( itsTryLimit - itsTryCount );
            itsTryCount++;
            itsDirection = itsDirection == 1 ? 2 : 1;

            // Adding 1..255 modulo 256 never returns the same cell. For example, 250 + 10 gives
            // 260 % 256 = 4.
            itsTarget = ( itsTarget + UnityEngine.Random.Range( 1, 256 ) ) % 256;
            for ( int i = 0; i < 256; i++ ) {
                itsGameCell[i].SetDirection( itsDirection, i == itsTarget );
            }

        } else {
            // The score is the elapsed time in tenths of a second at the moment the last turn
            // ends.
            itsScoreManager.GameResult( itsGameTimer.StopTimer() );
            itsCountBar.SetValue( 0 );
            itsGameEndSignal.Invoke();
        }
    }

    void TimeOut() {
        AudioClipPlayer.PlayOut();
        // A timeout counts as a used turn: every cell shows the hit sprite and loses target
        // status, then the same next-turn sequence runs.
        for ( int i = 0; i < 256; i++ ) {
            itsGameCell[i].TimeOut();
        }
        StartCoroutine( "CellHitSequence" );
    }

    /// <summary>
    /// Ends the round with no score; the timer is reset instead of stopped, and a pending hit or
    /// timeout sequence is dropped.
    /// </summary>
    public void GameAbort() {
        StopCoroutine( "CellHitSequence" );
        AudioClipPlayer.PlayOut();
        for ( int i = 0; i < 256; i++ ) {
            itsGameCell[i].TimeOut();
        }
        StartCoroutine( "AbortSequence" );
    }

    IEnumerator AbortSequence() {
        yield return new WaitForSeconds( 0.28571f );
        // The timer keeps running during the delay, so a timeout in that window could start
        // CellHitSequence. This stop cancels it.
        StopCoroutine( "CellHitSequence" );
        itsGameTimer.AbortTimer();
        itsCountBar.SetValue( 0 );
        itsGameEndSignal();
    }

    public void SetDelegate( Action theGameEndSignal ) {
        itsGameEndSignal = theGameEndSignal;
    }
}
