using UnityEngine;

/// <summary>
/// This class allows the player to close the game while an instance of the game is running.
/// </summary>
public class QuitGame : MonoBehaviour
{
    #region Methods

    /// <summary>
    /// Called from an action component when an event (like enter or clicking) happens.
    /// Quits the game application.
    /// </summary>
    public void QuitTheGame() // Name can't be [Quit] because of some strange C# behaviour
    {
        // Application.Quit does nothing in the editor, only in a built player.
        Application.Quit();
    }
    
    #endregion
}
