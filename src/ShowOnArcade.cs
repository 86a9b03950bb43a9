using UnityEngine;

/// <summary>
/// This class enables or disables the object.
/// </summary>
public class ShowOnArcade : MonoBehaviour
{
    #region Attributes

    /// <summary>This variable holds the object that should be shown when the arcade mode is selected.</summary>
    [SerializeField] private GameObject _volume_text;

    #endregion
    #region Methods

    /// <summary>
    /// Startup method. If arcade is enabled the volume text gets shown.
    /// </summary>
    private void Start()
    {
        if (Parameters.ARCADE)
        {
            // Shows only; outside arcade mode it keeps whatever state the scene gives it.
            _volume_text.SetActive(true);
        }
    }

    #endregion
}
