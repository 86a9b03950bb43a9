/*
 * Binds one settings toggle, identified by its GameObject name, to the matching flag in
 * SettingsManager. Awake copies the stored value into the toggle, and EnableDisableSetting or
 * SwapControls writes it back and updates the changed-settings bookkeeping. Update forces the
 * toggle off while the defaults-restored flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnableSetting : MonoBehaviour
{
    [SerializeField]
    private Toggle _toggle;
    private void Awake() {
        // The GameObject name selects the setting, so an object whose name matches no case only
        // logs "Invalid Toggle name".
        switch (name) {
            case "SwitchControlsToggle" : 
                _toggle.isOn = SettingsManager.GetInstance().Controls_swapped;
                break;
            case "CheckpointsToggle" :
                _toggle.isOn = SettingsManager.GetInstance().Checkpoints_enabled;
                break;
            case "CameraModeToggle" :
                _toggle.isOn = SettingsManager.GetInstance().Camera_mode_enabled;
                break;
            case "FallSpeedToggle" :
                _toggle.isOn = SettingsManager.GetInstance().Fall_speed_reduced;
                break;
            case "NoGravityChangeLimitToggle" :
                _toggle.isOn = SettingsManager.GetInstance().No_gravity_change_limit;
                break;
            default:
                print("Invalid Toggle name");
                break;
        }
    }

    /// <summary>
    /// This runs every frame, so for as long as Default_restored stays set, every such toggle is
    /// held off.
    /// </summary>
    void Update() {
        if (SettingsManager.GetInstance().Default_restored) {
            _toggle.isOn = false;
        }
    }

    public void EnableDisableSetting() {
        switch (name) {
            case "CheckpointsToggle" :
                SettingsManager.GetInstance().Checkpoints_enabled = _toggle.isOn;
                // Switching checkpoints either on or off resets the current checkpoint to the
                // player start position.
                SettingsManager.GetInstance().Current_checkpoint = Parameters.PLAYER_START_POS;
                break;
            case "CameraModeToggle" :
                SettingsManager.GetInstance().Camera_mode_enabled = _toggle.isOn;
                break;
            case "FallSpeedToggle" :
                SettingsManager.GetInstance().Fall_speed_reduced = _toggle.isOn;
                SettingsManager.GetInstance().ChangeGravitation();
                break;
            case "NoGravityChangeLimitToggle" :
                SettingsManager.GetInstance().No_gravity_change_limit = _toggle.isOn;
                break;
            default:
                print("Invalid Toggle name");
                break;
        }
        // Turning any toggle on marks settings as changed and clears Default_restored. Turning one
        // off defers to SettingsManager.CheckForChangedSettings instead.
        if (_toggle.isOn) {
            Parameters.SETTINGS_CHANGED = true;
            SettingsManager.GetInstance().Default_restored = false;
        }
        else {
            SettingsManager.GetInstance().CheckForChangedSettings();
        }
    }

    /// <summary>
    /// EnableDisableSetting has no case for SwitchControlsToggle, so this handler sets its flag and
    /// the jump key: UpArrow when on, W when off. It clears Default_restored when on but leaves
    /// Parameters.SETTINGS_CHANGED alone.
    /// </summary>
    public void SwapControls() {
        SettingsManager.GetInstance().Controls_swapped = _toggle.isOn;
        Parameters.JUMP_KEY = _toggle.isOn ? KeyCode.UpArrow : KeyCode.W;
        if (_toggle.isOn) {
            SettingsManager.GetInstance().Default_restored = false;
        }
    }
}
