using UnityEngine;

/// <summary>
/// This class opens the pause menu when the player presses <see cref="KeyCode.Escape"/> key or joystick's <c>start</c> button.
/// </summary>
public class Pause : MonoBehaviour
{
    #region Attributes

    /// <summary>This variable holds the pause canvas.</summary>
    [SerializeField] private Canvas _pause_menu;

    #endregion
    #region Methods

    /// <summary>
    /// Checks if game is running and if <see cref="KeyCode.Escape"/> key or joystick's <c>start</c> button has been pressed.
    /// If time is not equal 0 then pause menu will open and the timescale will be 0.
    /// </summary>
    private void Update()
    {
        // GetKeyDown fires once per press, but GetKey stays true while start is held, so
        // holding start re-enters this branch every frame; the timeScale check below keeps that
        // from re-running the setup.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKey(Parameters.ARCADE_START))
        {
            // A timeScale of 0 means the game is already paused or the end screen froze it, so the
            // pause menu never opens over the end screen.
            if (Time.timeScale != 0)
            {
                _pause_menu.gameObject.SetActive(true);
                Time.timeScale = 0;
                // ResumeEnter and RetryEnter only react while the pause canvas has this sorting
                // order, so it doubles as the "paused" flag.
                _pause_menu.sortingOrder = Parameters.GAME_FRONT;

                // Make the pause menu visible and interactable
                gameObject.GetComponent<CanvasGroup>().alpha = 1;
                gameObject.GetComponent<CanvasGroup>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Used from an action component to end the pause, which means pause menu will be closed and the timescale will be 1.
    /// </summary>
    public void EndPause()
    {
        _pause_menu.gameObject.SetActive(false);
        Time.timeScale = 1;
        // Resetting the order to 0 stops ResumeEnter and RetryEnter from acting on Return after
        // the pause has ended.
        _pause_menu.sortingOrder = 0;

        gameObject.GetComponent<CanvasGroup>().alpha = 0;
        gameObject.GetComponent<CanvasGroup>().interactable = false;
    }

    #endregion
}
