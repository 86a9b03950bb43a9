/*
 * Places the camera at the stored checkpoint plus an offset when it loads. Each physics step it
 * then eases the camera toward the target, except in free camera mode.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    [SerializeField]
    private Transform _target;

    private Vector3 _offset = Parameters.CAMERA_OFFSET;
    /// <summary>
    /// SmoothDamp's running velocity, which has to persist between calls for the easing to stay
    /// continuous.
    /// </summary>
    private Vector3 _velocity = Vector3.zero;
    private float _smooth_time = Parameters.CAMERA_SMOOTH_TIME;
    private Vector3 _currentCheckpointPos;

    void Awake() {
        _currentCheckpointPos = new Vector3(SettingsManager.GetInstance().Current_checkpoint.x, SettingsManager.GetInstance().Current_checkpoint.y, -10);
        transform.position = _currentCheckpointPos + _offset;
    }

    void FixedUpdate()
    {
        if (!Parameters.CAMERA_MODE) {
            var target_position = _target.position + _offset;
            transform.position = Vector3.SmoothDamp(transform.position, target_position, ref _velocity, _smooth_time);
        }
    }
}
