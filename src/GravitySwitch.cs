/*
 * Switches global 2D gravity to one of four axis directions from key or axis input, and rotates
 * this object by the angle between the old and new direction. After a change, further changes wait
 * until the controller reports ground again, unless the no-limit setting is on. No change happens
 * in camera mode or while the player is frozen. CharacterController2D reads the stored direction
 * to orient movement and jumps.
 */
using UnityEngine;

public class GravitySwitch : MonoBehaviour
{
    [SerializeField]
    private CharacterController2D _controller;

    [SerializeField]
    private Animator _animator;
    private bool _controlsSwapped = SettingsManager.GetInstance().Controls_swapped;

    public readonly Vector2 _up = new Vector2(0, Parameters.GRAVITATION);
    public readonly Vector2 _down = new Vector2(0, -Parameters.GRAVITATION);
    public readonly Vector2 _left = new Vector2(-Parameters.GRAVITATION, 0);
    public readonly Vector2 _right = new Vector2(Parameters.GRAVITATION, 0);
    public readonly Vector3 _zaxis = new Vector3(0, 0, 1f);

    private Vector2 _gravity;
    private bool _gravity_changed;

    private float _horizontal;
    private float _vertical;

    // Start is called before the first frame update
    void Start()
    {
        Physics2D.gravity = _down;
        _gravity = Physics2D.gravity;
    }

    void FixedUpdate() {
        if (!Parameters.CAMERA_MODE) {
            if (_controller.IsGrounded()) {
                _gravity_changed = false;
            }
            if (!_gravity_changed && !_controller.GetFreeze()) {
                _horizontal = Input.GetAxis(Parameters.HORIZONTAL);
                _vertical = Input.GetAxis(Parameters.VERTICAL);
                if (!_controlsSwapped) {
                    // The four calls run in this order and each applies on its own, so with down
                    // and right held in one step, gravity ends up right. Axis values count only
                    // when they equal exactly -1 or 1.
                    ChangeGravity(Input.GetKey(KeyCode.DownArrow) || _vertical == -1, _down);
                    ChangeGravity(Input.GetKey(KeyCode.UpArrow) || _vertical == 1, _up);
                    ChangeGravity(Input.GetKey(KeyCode.LeftArrow) || _horizontal == -1, _left);
                    ChangeGravity(Input.GetKey(KeyCode.RightArrow) || _horizontal == 1, _right);
                }
                else {
                    ChangeGravity(Input.GetKey(KeyCode.S) || _vertical == -1, _down);
                    ChangeGravity(Input.GetKey(KeyCode.W) || _vertical == 1, _up);
                    ChangeGravity(Input.GetKey(KeyCode.A) || _horizontal == -1, _left);
                    ChangeGravity(Input.GetKey(KeyCode.D) || _horizontal == 1, _right);
                }
            }
        }
    }

    public void ChangeGravity(bool key_pressed, Vector2 direction) {
        if (key_pressed && _gravity != direction) {
            _animator.SetBool(Parameters.IS_JUMPING, true);
            Physics2D.gravity = direction;
            float angle = GetAngle2D(_gravity, direction);
            gameObject.transform.Rotate(_zaxis, angle);
            _gravity = Physics2D.gravity;
            if (!SettingsManager.GetInstance().No_gravity_change_limit) {
                _gravity_changed = true;
            }
        }
    }

    /// <summary>
    /// Returns the signed angle between two directions: the dot product gives its size and the sign
    /// of the 2D cross product gives its turn. From down (0,-g) to left (-g,0), the dot is 0,
    /// giving 90 degrees, and the cross is -g², giving -90. Opposite directions give a cross of 0,
    /// so a half-circle result is left unsigned rather than zeroed.
    /// </summary>
    public float GetAngle2D(Vector2 from, Vector2 to) {
        var dot = Vector2.Dot(from.normalized, to.normalized);
        var cross = from.x * to.y - to.x * from.y;
        if (cross != 0) {
            cross /= Mathf.Abs(cross);
        }
        var angle = Mathf.Acos(dot) * Mathf.Rad2Deg;
        if (angle != Parameters.HALF_CIRCLE_DEG) {
            angle *= cross;
        }
        return angle;
    }

    public Vector2 GetGravity() {
        return _gravity;
    }
}
