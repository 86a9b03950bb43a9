using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// This class sets the volume of an Audio Mixer Group in the scene and in the settings depending on a slider value.
/// </summary>
public class SetVolume : MonoBehaviour
{
    #region Attributes

    /// <summary>To change audiomixer output volume </summary>
    [SerializeField] private AudioMixer _mixer;
    /// <summary>To change and get slot bar value </summary>
    [SerializeField] private Slider _slider;

    #endregion
    #region Methods

    /// <summary>
    /// Starts the audio in the settings and volume in the slider returned from player prefabs.
    /// </summary>
    private void Start()
    {
        // Setting the value raises the slider's change event, which is how the saved volume
        // reaches the mixer at start.
        _slider.value = PlayerPrefs.GetFloat(Parameters.MUSIC_VOLUME, Parameters.INIT_VOLUME); //Sets data from function getter as slider value
    }

    /// <summary>
    /// Checks if the joystick has some events or if the button was pressed and changes the slider value depending on that.
    /// </summary>
    private void Update()
    {
        if (Input.GetKey(Parameters.ARCADE_B))
        {
            // Changes 0.005 per frame, so the speed depends on frame rate; the slider clamps to
            // its own range.
            _slider.value += 0.005f;
        }else if (Input.GetKey(Parameters.ARCADE_X))
        {
            _slider.value -= 0.005f;
        }
    }

    /// <summary>
    /// Sets volume of audio mixer group, player prefabs float value and current volume value from the settings.
    /// </summary>
    /// <param name="slider_value">Value from slot bar</param>
    public void SetLevel(float slider_value)
    {
        //sliderValue[0.00]...[1] to [-80]...[0]
        _mixer.SetFloat(Parameters.MUSIC_VOL, Mathf.Log10(slider_value) * Parameters.VOLUME_MULTIPLICATOR);
        // Stored under the same key Start reads back, so the volume survives restarts.
        PlayerPrefs.SetFloat(Parameters.MUSIC_VOLUME, slider_value);

        Parameters.CURRENT_VOLUME = slider_value; //To set current volume in the settings
    }

    #endregion
}
