using UnityEngine;
using System.Collections;

/// <summary>
/// This class contains all needed functions for calling an end screen on win.
/// </summary>
public class WinCondition : MonoBehaviour
{
    #region Attributes

    /// <summary>The wait time (in seconds) before the end screen should be shown.</summary>
    [SerializeField] private float _wait_time = Parameters.WAIT_TIME_WIN;
    /// <summary>Backup for the end screen canvas.</summary>
    [SerializeField] private Canvas _the_end;
    /// <summary>Backup for the end screen canvas group.</summary>
    [SerializeField] private CanvasGroup _canvas_group;
    /// <summary>Flag which will be true when win was triggered and false by default.</summary>
    private bool _win; 

    #endregion
    #region Methods

    /// <summary>
    /// Triggers the end of the game. Stars the end dialog after reaching the trigger after a wait time.
    /// </summary>
    /// <param name="collision">The object which will collide.</param>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The flag makes the end sequence start only once, even if the player re-enters the
        // trigger.
        if (!_win)
        {
            if (collision.gameObject.CompareTag(Parameters.PLAYER))
            {
                // Set before the wait, so StartTimer stops the timer and freezes the player at
                // once, not after the delay.
                _win = true;
                StartCoroutine(EndOfGame(_wait_time));
            }
        }
    }

    /// <summary>
    /// Calls the coroutine after a wait which shows the end screen.
    /// </summary>
    /// <param name="wait_time">The wait time in seconds</param>
    /// <returns>The time after the waiting coroutine has been executed.</returns>
    private IEnumerator EndOfGame(float wait_time)
    {
        // Runs in scaled time, which must still be above 0 here; timeScale is set to 0 only
        // afterwards.
        yield return new WaitForSeconds(wait_time);
        Time.timeScale = 0;
        _canvas_group.alpha = 1;
        _canvas_group.interactable = true;
        _the_end.gameObject.SetActive(true);
    }
    /// <summary>Returns the attribute of the win condition.</summary>
    /// <returns>Returns if the win condition is true or not.</returns>
    public bool IsWin() 
    {
        return _win;
    }

    #endregion
}
