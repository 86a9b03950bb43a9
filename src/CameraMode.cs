/*
 * Lets the player toggle a free camera with Left Shift while grounded, and pan it with the arrow
 * keys inside fixed bounds. It flips the static Parameters.CAMERA_MODE flag, which the camera
 * follow and gravity scripts also read; both stop acting while the flag is on.
 */
using UnityEngine;

public class CameraMode : MonoBehaviour
{
    [SerializeField]
    private CharacterController2D _controller;
    [SerializeField]
    private Canvas _canvas;

    /// <summary>
    /// World-space bounds are checked before each pan step, so the camera can pass a limit by at
    /// most one frame's movement.
    /// </summary>
    private float _upper_limit = 12;
    private float _lower_limit = -88.5f;
    private float _left_limit = -12.5f;
    private float _right_limit = 73.0f;


    void Start()
    {
        // The flag is static and so outlives a scene, which is why it is cleared at every start.
        // The component is disabled entirely when the setting is off.
        Parameters.CAMERA_MODE = false;
        if (!SettingsManager.GetInstance().Camera_mode_enabled) {
            enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.LeftShift) && _controller.IsGrounded()) {
            Parameters.CAMERA_MODE = !Parameters.CAMERA_MODE;
        }

        if (Parameters.CAMERA_MODE) {
            _canvas.gameObject.SetActive(true);
            if (Input.GetKey(KeyCode.RightArrow) && transform.position.x < _right_limit) {
                transform.Translate(new Vector3(Parameters.CAMERA_MODE_SPEED * Time.deltaTime, 0, 0));
            }

            if (Input.GetKey(KeyCode.LeftArrow) && transform.position.x > _left_limit) {
                transform.Translate(new Vector3(-Parameters.CAMERA_MODE_SPEED * Time.deltaTime, 0, 0));
            }

            if (Input.GetKey(KeyCode.DownArrow) && transform.position.y > _lower_limit) {
                transform.Translate(new Vector3(0, -Parameters.CAMERA_MODE_SPEED * Time.deltaTime, 0));
            }

            if (Input.GetKey(KeyCode.UpArrow) && transform.position.y < _upper_limit) {
                transform.Translate(new Vector3(0, Parameters.CAMERA_MODE_SPEED * Time.deltaTime, 0));
            }
        }
        else {
            _canvas.gameObject.SetActive(false);
        }
    }
}
