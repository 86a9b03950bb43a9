using UnityEngine;

/// <summary>
/// Closes the pause menu when the player presses the <see cref="KeyCode.Return"/> key and if the pause is active. 
/// </summary>
public class ResumeEnter : MonoBehaviour
{
    #region Attributes
    /// <summary>Backup of the pause menu canvas.</summary>
    [SerializeField] private Canvas _pause_menu;
    /// <summary>Backup of the pause menu canvas group.</summary>
    [SerializeField] private CanvasGroup _canvas_group;
    #endregion
    #region Methods

    /// <summary>
    /// Checks every frame if the <see cref="KeyCode.Return"/> key is pressed and closes the pause menu in that case. 
    /// </summary>
    private void Update()
    {
        // The sorting order equals GAME_FRONT only while paused, so Return does nothing during
        // play.
        if (Input.GetKeyDown(KeyCode.Return) && _pause_menu.sortingOrder == Parameters.GAME_FRONT)
        {
            // Unlike EndPause, this leaves the canvas object active and only hides it through the
            // canvas group.
            Time.timeScale = 1;
            _pause_menu.sortingOrder = 0;

            _canvas_group.alpha = 0;
            _canvas_group.interactable = false;
        }
    }

    #endregion
}
