using UnityEngine;

/// <summary>
/// This class holds the game settings in memory for the whole run.
/// </summary>
public class SettingsManager
{
    #region Attributes

    /// <summary>The instance of <see cref="SettingsManager"/>.</summary>
    private static SettingsManager _instance;

    /// <summary>Shows if the arrow keys and WASD have swapped roles.</summary>
    public bool Controls_swapped { get; set; }
    /// <summary>Shows if checkpoints are shown and used.</summary>
    public bool Checkpoints_enabled { get; set; }
    /// <summary>Shows if the free look camera can be toggled.</summary>
    public bool Camera_mode_enabled { get; set; }
    /// <summary>Shows if the gravitation is halved.</summary>
    public bool Fall_speed_reduced { get; set; }
    /// <summary>Shows if gravity may change more than once per jump.</summary>
    public bool No_gravity_change_limit { get; set; }
    /// <summary>Shows if the settings have just been reset, so each toggle is forced off.</summary>
    public bool Default_restored { get; set; }
    /// <summary>Position of the last activated checkpoint, the level start by default.</summary>
    public Vector2 Current_checkpoint { get; set; } = Parameters.PLAYER_START_POS;

    #endregion
    #region Methods

    /// <summary>
    /// Private constructor, use <see cref="GetInstance"/> instead.
    /// </summary>
    private SettingsManager()
    {
    }

    /// <summary>
    /// Getter of instance.
    /// </summary>
    /// <returns>Returns the current instance.</returns>
    public static SettingsManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SettingsManager();
        }
        return _instance;
    }

    /// <summary>
    /// Sets the gravitation to the normal value, or to half of it while the fall speed is reduced.
    /// </summary>
    public void ChangeGravitation()
    {
        Parameters.GRAVITATION = Fall_speed_reduced ? Parameters.REDUCED_GRAVITATION : Parameters.NORMAL_GRAVITATION;
    }

    /// <summary>
    /// Clears the changed mark when none of the settings that mark it is on.
    /// </summary>
    public void CheckForChangedSettings()
    {
        if (!Checkpoints_enabled && !Camera_mode_enabled && !Fall_speed_reduced && !No_gravity_change_limit)
        {
            Parameters.SETTINGS_CHANGED = false;
        }
    }

    /// <summary>
    /// Turns every setting off, puts the checkpoint back at the start and the gravitation back to normal.
    /// </summary>
    public void ResetSettingsToDefault()
    {
        Controls_swapped = false;
        Checkpoints_enabled = false;
        Camera_mode_enabled = false;
        Fall_speed_reduced = false;
        No_gravity_change_limit = false;
        Current_checkpoint = Parameters.PLAYER_START_POS;
        ChangeGravitation();
        Parameters.SETTINGS_CHANGED = false;
        Default_restored = true;
    }

    #endregion
}
