using UnityEngine;

/// <summary>
/// This class allows the player to reset game settings.
/// </summary>
public class ResetSettings : MonoBehaviour
{
    #region Methods

    /// <summary>
    /// Called from an action component when an event (like enter or clicking) happens.
    /// Resets game settings.
    /// </summary>
    public void ResetSettingsToDefault()
    {
        // Delegates to the shared settings instance so every screen reads the same reset values.
        SettingsManager.GetInstance().ResetSettingsToDefault();
    }
    
    #endregion
}
