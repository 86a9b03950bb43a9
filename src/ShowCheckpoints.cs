using UnityEngine;

/// <summary>
/// This class enables or disables the checkpoint game object.
/// </summary>
public class ShowCheckpoints : MonoBehaviour
{
    #region Methods

    /// <summary>
    /// This method hides the checkpoint game object if checkpoint setting is not enabled.
    /// </summary>
    private void Start()
    {
        if (SettingsManager.GetInstance().Checkpoints_enabled == false)
        {
            // Deactivating in Start removes the checkpoints from the level for the whole run.
            gameObject.SetActive(false);
        }
    }
    
    #endregion
}
