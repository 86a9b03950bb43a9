using UnityEngine;

/// <summary>
/// This class enables or disables the object.
/// </summary>
public class ShowInCameraModeEnabled : MonoBehaviour
{
    #region Attributes

    /// <summary>This variable holds the object that should be shown when the camera mode is enabled.</summary>
    [SerializeField] private GameObject _object;

    #endregion
    #region Methods

    /// <summary>
    /// Startup method. If camera mode is enabled the object gets shown.
    /// </summary>
    private void Start()
    {
        if (SettingsManager.GetInstance().Camera_mode_enabled)
        {
            // This only ever shows the object; its hidden state has to come from the scene.
            _object.SetActive(true);
        }
    }

    #endregion
}
