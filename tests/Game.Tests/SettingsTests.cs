/*
 * Builds the settings toggles, reset button and volume slider the way the settings screen wires
 * them, then checks what each control writes to SettingsManager and Parameters. Toggle changes go
 * through EnableSetting's handlers. The reset button restores the defaults and unticks the
 * toggles. The volume test drives a slider against an AudioMixer and checks the decibel value, the
 * arcade buttons that nudge it, and that the chosen volume survives an engine reset.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Xunit;

/// <summary>The settings screen and the music volume.</summary>
public class SettingsTests : GameTest
{
    /// <summary>Builds the settings screen: each toggle wired to its handler, and the reset button.</summary>
    private static (Toggle swap, Toggle checkpoints, Toggle camera, Toggle fall, Toggle limit) SettingsScreen()
    {
        (Toggle, Toggle, Toggle, Toggle, Toggle) toggles = default;
        Engine.Build(() =>
        {
            // Each toggle gets its own EnableSetting; the swap toggle calls SwapControls and every
            // other toggle calls EnableDisableSetting, chosen by the object's name.
            Toggle Setting(string name)
            {
                var game_object = new GameObject(name);
                var toggle = game_object.AddComponent<Toggle>();
                var setting = game_object.AddComponent<EnableSetting>().With("_toggle", toggle);
                toggle.onValueChanged.AddListener(_ =>
                {
                    if (name == "SwitchControlsToggle")
                    {
                        setting.SwapControls();
                    }
                    else
                    {
                        setting.EnableDisableSetting();
                    }
                });
                return toggle;
            }
            toggles = (Setting("SwitchControlsToggle"), Setting("CheckpointsToggle"), Setting("CameraModeToggle"),
                Setting("FallSpeedToggle"), Setting("NoGravityChangeLimitToggle"));
            new GameObject("ResetButton").AddComponent<ResetSettings>();
        });
        return toggles;
    }

    [Fact]
    public void TogglesShowAndStoreTheSettingsAndResetTurnsThemAllOff()
    {
        var settings = SettingsManager.GetInstance();
        settings.Camera_mode_enabled = true;
        settings.Current_checkpoint = new Vector2(20, 1);
        var (swap, checkpoints, camera, fall, limit) = SettingsScreen();
        // The built toggles reflect the stored settings: camera mode on, checkpoints off.
        Assert.True(camera.isOn);
        Assert.False(checkpoints.isOn);

        // Turning checkpoints on resets the respawn point to the start, and swapping makes UpArrow
        // the jump key. Reduced fall speed sets GRAVITATION, and any change marks
        // SETTINGS_CHANGED.
        checkpoints.isOn = true;
        swap.isOn = true;
        fall.isOn = true;
        limit.isOn = true;
        Assert.True(settings.Checkpoints_enabled);
        Assert.Equal(Parameters.PLAYER_START_POS, settings.Current_checkpoint);
        Assert.True(settings.Controls_swapped);
        Assert.Equal(KeyCode.UpArrow, Parameters.JUMP_KEY);
        Assert.Equal(Parameters.REDUCED_GRAVITATION, Parameters.GRAVITATION);
        Assert.True(settings.No_gravity_change_limit);
        Assert.True(Parameters.SETTINGS_CHANGED);

        // The checkpoint is moved away again, so the reset's return to the start position can be
        // seen.
        settings.Current_checkpoint = new Vector2(20, 1);
        Engine.Find<ResetSettings>().ResetSettingsToDefault();
        Engine.Frame();
        // Reset clears every flag, the gravitation, the jump key and the changed mark, and unticks
        // all five toggles after a frame.
        Assert.False(settings.Controls_swapped || settings.Checkpoints_enabled || settings.Camera_mode_enabled || settings.Fall_speed_reduced || settings.No_gravity_change_limit);
        Assert.Equal(Parameters.PLAYER_START_POS, settings.Current_checkpoint);
        Assert.Equal(Parameters.NORMAL_GRAVITATION, Parameters.GRAVITATION);
        Assert.Equal(KeyCode.W, Parameters.JUMP_KEY);
        Assert.False(Parameters.SETTINGS_CHANGED);
        Assert.False(swap.isOn || checkpoints.isOn || camera.isOn || fall.isOn || limit.isOn);
    }

    [Fact]
    public void SettingsStayMarkedChangedUntilTheLastIsOffAndFallSpeedHalvesANewGravity()
    {
        var (_, checkpoints, camera, fall, _) = SettingsScreen();
        // SETTINGS_CHANGED holds while any setting stays on: turning camera mode on and off leaves
        // it set because checkpoints is still on.
        checkpoints.isOn = true;
        camera.isOn = true;
        camera.isOn = false;
        Assert.True(Parameters.SETTINGS_CHANGED);
        checkpoints.isOn = false;
        Assert.False(Parameters.SETTINGS_CHANGED);

        fall.isOn = true;
        // A GravitySwitch created afterwards takes its down vector from the current gravitation,
        // which is reduced while fall speed is on.
        Assert.Equal(new Vector2(0, -Parameters.REDUCED_GRAVITATION), new GameObject().AddComponent<GravitySwitch>()._down);
        fall.isOn = false;
        Assert.Equal(new Vector2(0, -Parameters.NORMAL_GRAVITATION), new GameObject().AddComponent<GravitySwitch>()._down);
    }

    /// <summary>Builds the volume slider wired to SetVolume, as the settings screen does.</summary>
    private static Slider VolumeSlider(AudioMixer mixer)
    {
        Slider slider = null;
        Engine.Build(() =>
        {
            slider = new GameObject("VolumeSlider").AddComponent<Slider>();
            // A minimum above 0 keeps the slider off 0, where Log10 would give negative infinity.
            slider.minValue = 0.0001f;
            slider.onValueChanged.AddListener(slider.gameObject.AddComponent<SetVolume>().With("_mixer", mixer).With("_slider", slider).SetLevel);
        });
        Engine.Frame();
        return slider;
    }

    /// <summary>
    /// Gives NaN if the mixer lacks the parameter, so any comparison against it fails.
    /// </summary>
    private static float Decibels(AudioMixer mixer) => mixer.GetFloat(Parameters.MUSIC_VOL, out var value) ? value : float.NaN;

    [Fact]
    public void TheSliderSetsTheMixerAndKeepsTheVolumeAcrossARestart()
    {
        var mixer = new AudioMixer();
        var slider = VolumeSlider(mixer);
        Assert.Equal(Parameters.INIT_VOLUME, slider.value);
        // The mixer gets 20 times log10 of the slider value, so 0.1 gives -20 dB.
        Assert.Equal(Mathf.Log10(Parameters.INIT_VOLUME) * 20, Decibels(mixer), 3);
        slider.value = 0.1f;
        Assert.Equal(-20, Decibels(mixer), 3);
        Assert.Equal(0.1f, Parameters.CURRENT_VOLUME);
        // One frame of ARCADE_B raises the slider by 0.005, to 0.105. Holding ARCADE_X for 0.04 s
        // lowers it to the 0.095 checked after the reset.
        Input.Press(Parameters.ARCADE_B);
        Engine.Frame();
        Input.Release(Parameters.ARCADE_B);
        Assert.Equal(0.105f, slider.value, 4);
        Input.Press(Parameters.ARCADE_X);
        Engine.Seconds(0.04f);
        Input.Release(Parameters.ARCADE_X);

        Engine.Reset();
        // CURRENT_VOLUME is put back to INIT_VOLUME, so the 0.095 the new slider shows comes from
        // a value kept across the reset, not from this field.
        Parameters.CURRENT_VOLUME = Parameters.INIT_VOLUME;
        slider = VolumeSlider(new AudioMixer());
        Assert.Equal(0.095f, slider.value, 4);
        Assert.Equal(0.095f, Parameters.CURRENT_VOLUME, 4);
        var music = new AudioMixer();
        // GetVolume applies that kept volume to a fresh mixer, giving 20 times log10(0.095).
        Engine.Build(() => new GameObject("Music").AddComponent<GetVolume>().With("_mixer", music));
        Engine.Frame();
        Assert.Equal(Mathf.Log10(0.095f) * 20, Decibels(music), 2);
    }
}
