using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>
/// This class contains all functions needed to switch betweeen the screens.
/// </summary>
public class SwitchScreen : MonoBehaviour
{
    #region Attributes

    /// <summary>The screen which should be hidden.</summary>
    [SerializeField] private Canvas _from;
    /// <summary>The screen which should be shown.</summary>
    [SerializeField] private Canvas _to;
    /// <summary>The event system of the scene.</summary>
    [SerializeField] private EventSystem _event_system;
    /// <summary>The first button in the screen which should be selected.</summary>
    [SerializeField] private GameObject _initial_button;

    #endregion
    #region Methods

    /// <summary>
    /// Called from an action component when an event (like enter or clicking) happens.
    /// Hides one screen and shows another one.
    /// </summary>
    public void OnSwitch()
    {
        _from.sortingOrder = Parameters.MAIN_MENU_BACK;
        // Clearing the selection first stops a button on the hidden screen staying selected.
        _event_system.SetSelectedGameObject(null);
        _from.gameObject.SetActive(false);
        _to.sortingOrder = Parameters.MAIN_MENU_FRONT;
        _to.gameObject.SetActive(true);

        // A preselected button only matters for joystick navigation, so it is set on arcade only.
        if (_initial_button && Parameters.ARCADE)
        {
            _event_system.SetSelectedGameObject(_initial_button);
        }
    }

    #endregion
}
