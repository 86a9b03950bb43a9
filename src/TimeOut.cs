using UnityEngine;

/// <summary>
/// This class checks if the game is in arcade mode and started or not.
/// </summary>
public class TimeOut : MonoBehaviour
{
    #region Attributes

    /// <summary>Backup for function to determine if arcade mode is enabled or not.</summary>
    [SerializeField] private bool _arcade = Parameters.ARCADE;
    /// <summary>Time in automod/idle which can be endured before the game quits the current runtime instance.</summary>
    private static float _time;

    #endregion
    #region Methods

    /// <summary>
    /// Use <see cref="Time.unscaledDeltaTime"/> because when we set <see cref="Time.timeScale"/> to <c>0</c> when pausing the game, idle detection won't work.
    /// Check for keypress or joystick movement to cancel timing. If the idle time reaches a timout value, quit the run time instance app.
    /// </summary>
    private void Update()
    {
        // Read once when the component is created, so toggling arcade mode later has no effect on
        // this object.
        if(_arcade)
        {
            // Unscaled time keeps counting while paused; the static field keeps the count across
            // scene loads.
            _time += Time.unscaledDeltaTime; // Count seconds

            // Only full axis deflection counts as activity; drift or a half tilt does not reset
            // the idle count.
            if (Input.anyKey || Input.GetAxis(Parameters.HORIZONTAL) == 1
                || Input.GetAxis(Parameters.HORIZONTAL) == -1 || Input.GetAxis(Parameters.VERTICAL) == 1 
                || Input.GetAxis(Parameters.VERTICAL) == -1)
            {
                _time = 0f;
            }
            // After 300 s with no input the application quits.
            if (_time >= Parameters.TIMEOUT)
            {
                Debug.Log("TIMEOUT");
                Application.Quit();
            }
        }
    }
    #endregion
}
