/*
 * Applies the stored music volume to the mixer on start, converting the linear value to a
 * logarithmic scale.
 */
using UnityEngine;
using UnityEngine.Audio;

public class GetVolume : MonoBehaviour
{
    [SerializeField]
    private AudioMixer _mixer;

    void Start() {
        _mixer.SetFloat(Parameters.MUSIC_VOL, Mathf.Log10(Parameters.CURRENT_VOLUME) * Parameters.VOLUME_MULTIPLICATOR);
    }
}
