using System;
using UnityEngine;

/// <summary>
/// This class enables the player to use the game instance on the current device.
/// It checks the gravity every frame, reads the correct control inputs depending on
/// the current gravity and refreshes the player position in the game.
/// </summary>
public class PlayerMovement : MonoBehaviour
{
    #region Attributes

    // Max time has to be declared here, because parameters is static
    /// <summary>Maximum isJumping time of a player.</summary>
    [SerializeField] private float _max_jump_time = Parameters.MAX_JUMP_TIME;
    /// <summary>Speed of the player in the game</summary>
    [SerializeField] private float _run_speed = Parameters.RUN_SPEED;
    /// <summary>Animator of the player.</summary>
    [SerializeField] private Animator _animator;
    /// <summary>Needed to change character controller's jump, hoizontal movement and velocity.</summary>
    [SerializeField] private CharacterController2D _controller;
    /// <summary>Reference to the gravity switch class to get information about current gravity behaviour.</summary>
    [SerializeField] private GravitySwitch _gravity_switch;
    /// <summary>Backup for the joystick button for jump</summary>
    private string _jump_joystick = Parameters.ARCADE_Y;
    /// <summary>Horizontal movement of the player, the horizontal axis multiplied by the run speed.</summary>
    private float _horizontalMove = 0f;
    /// <summary>The jump key which is pressed, set to <see cref="KeyCode.W"/> at startup.</summary>
    private KeyCode _jump_key = Parameters.JUMP_KEY;
    /// <summary>Value of the horizontal axis, may be -1, 0 or 1.</summary>
    private float _horizontal_axis;
    /// <summary>Value of the vertical axis, may be -1, 0 or 1.</summary>
    private float _vertical_axis;
    /// <summary>Shows if the player should jump in the next physics frame.</summary>
    private bool _jump = false;
    /// <summary>Shows if the player is jumping or not </summary>
    private bool _is_jumping = false;
    /// <summary> Time of the current jump</summary>
    private float _jump_time = 0;
    /// <summary> Current jump's multiplier </summary>
    private static float _jump_multiplicator = 0;
    /// <summary> Bool to determine if we have to lock the jump until the jump key was pressed</summary>
    private bool _jump_lock = false;
    /// <summary> Determines if controls are swapped or not</summary>
    private bool _controlsSwapped = SettingsManager.GetInstance().Controls_swapped;

    #endregion
    #region Methods

    /// <summary>
    /// Checks if the game is not in camera mode and not freezed
    /// Checks the input of x and y axis
    /// Checks the input for button/key for jump
    /// </summary>
    private void Update()
    {
        if (Parameters.CAMERA_MODE == false)
        {
            MovementInput();

            if (_controller.GetFreeze() == false)
            {
                if (_controlsSwapped == false)
                {
                    // Each call only acts when its direction matches the current gravity, so
                    // exactly one of the four sets the movement per frame; the axes are rotated or
                    // negated so that "forward" and "jump" stay relative to the floor.
                    Move(_gravity_switch._down, _horizontal_axis, _vertical_axis, KeyCode.W, Parameters.ARCADE_Y);
                    Move(_gravity_switch._up, -_horizontal_axis, -_vertical_axis, KeyCode.S, Parameters.ARCADE_A);
                    Move(_gravity_switch._left, -_vertical_axis, _horizontal_axis, KeyCode.D, Parameters.ARCADE_B);
                    Move(_gravity_switch._right, _vertical_axis, -_horizontal_axis, KeyCode.A, Parameters.ARCADE_X);
                }
                else
                {
                    Move(_gravity_switch._down, _horizontal_axis, _vertical_axis, KeyCode.UpArrow, Parameters.ARCADE_Y);
                    Move(_gravity_switch._up, -_horizontal_axis, -_vertical_axis, KeyCode.DownArrow, Parameters.ARCADE_A);
                    Move(_gravity_switch._left, -_vertical_axis, _horizontal_axis, KeyCode.RightArrow, Parameters.ARCADE_B);
                    Move(_gravity_switch._right, _vertical_axis, -_horizontal_axis, KeyCode.LeftArrow, Parameters.ARCADE_X);
                }
            }

            // The run animation uses the magnitude only, so moving left and moving right play the
            // same speed.
            _animator.SetFloat(Parameters.SPEED, Math.Abs(_horizontalMove));
        }
    }

    /// <summary>
    /// Called from character controller 2D when player collides with environment bottom
    /// </summary>
    public void OnLanding()
    {
        // A jump input still held on landing locks jumping until it is released, so holding the
        // key does not bounce the player repeatedly.
        if (Input.GetKey(_jump_joystick) || Input.GetKey(_jump_key))
        {
            _jump_lock = true;
        }

        _animator.SetBool(Parameters.IS_JUMPING, false);
    }

    /// <summary>
    /// Called every physic frame
    /// Checks if the game is not freezed
    /// Calls character controller's move method with horizontal movement and jump bool
    /// </summary>
    private void FixedUpdate()
    {
        if (_controller.GetFreeze() == false)
        {
            // Scaled by fixedDeltaTime because the controller moves in physics steps; at 40 run
            // speed and 0.02 s steps that is 0.8 units per step.
            _controller.Move(_horizontalMove * Time.fixedDeltaTime, _jump);
        }

        // The jump request is consumed every physics step even when frozen, so a press made while
        // frozen is not replayed later.
        _jump = false;
    }

    /// <summary>
    /// Causes the jump of the player and activates the animation
    /// </summary>
    private void Jump()
    {
        _jump = true;
        _animator.SetBool(Parameters.IS_JUMPING, true);
    }

    /// <summary>
    /// Shows the direction and sets the input axis for jump detection -> A boolean shows to jump yes or no
    /// </summary>
    /// <param name="direction">Backup of the direction of gravity.</param>
    /// <param name="axis">Backup of the value of horizontal axis which may be -1, 0 or 1.</param>
    /// <param name="jump_axis">Backup of the value of vertical axis which may be -1 or 1.</param>
    /// <param name="jump_key">Backup of the keyboard input which causes the jump.</param>
    /// <param name="jump_joystick_button">Backup of 	the joystick button which causes the jump.</param>
    private void Move(Vector2 direction, float axis, float jump_axis, KeyCode jump_key, string jump_joystick_button)
    {
        // Vector2 equality here is Unity's approximate comparison, so the gravity vectors only
        // need to match closely.
        if (_gravity_switch.GetGravity() == direction)
        {
            float scale_down = 1;
            // Stored for OnLanding, which checks the jump input of the gravity that was active
            // last.
            _jump_joystick = jump_joystick_button;
            _jump_key = jump_key;
            _horizontalMove = axis * _run_speed;

            // The joystick button is read with GetKey, which stays true while held, unlike
            // GetKeyDown; the jump lock set on landing is what keeps a held button from jumping again.
            if (Input.GetKeyDown(jump_key) || Input.GetKey(jump_joystick_button))
            {
                if (!_jump_lock)
                {
                    Jump();
                }                
            }
            if (Input.GetKey(jump_joystick_button))
            {
                // Holding the joystick jump button halves the multiplier, so its held jump rises
                // less than the keyboard's.
                scale_down /= 2;
            }

            if (jump_axis == 1)
            {
                _is_jumping = true;

                if (_jump_time <= _max_jump_time)
                {
                    _jump_time += Time.deltaTime;
                    // The multiplier falls linearly from 1 to 0 over the max jump time; with a 1 s
                    // max, 0.25 s held gives 0.75, and Max keeps it from going negative.
                    _jump_multiplicator = (Mathf.Max(0f, _max_jump_time - _jump_time) / _max_jump_time) * scale_down;
                }
            }
            else
            {
                _is_jumping = false;
                // Releasing the up direction ends the boost at once, and the next hold starts
                // again from the full multiplier.
                _jump_time = 0;
                _jump_multiplicator = 0;
            }

            // The lock is lifted only once neither the up direction nor the jump input is held.
            if (_jump_lock && _is_jumping == false && !Input.GetKey(jump_joystick_button) && !Input.GetKey(jump_key))
            {
                _jump_lock = false;
            }
        }
    }

    /// <summary>Getter of jump multiplicator</summary>
    /// <returns> Returns jump multiplicator stored in static variable</returns>
    public static float GetJumpMultiplicator()
    {
        // Static so the controller can read it without a reference; with more than one
        // PlayerMovement in a scene they would share this value.
        return _jump_multiplicator;
    }
    
    /// <summary>
    /// Reads the input from the keyboard and the joystick depending on the controls swap bool
    /// to get axis needed to move the player.
    /// </summary>
    private void MovementInput()
    {
        if (_controlsSwapped == false)
        {
            // Opposite inputs held together cancel to 0 instead of one side winning.
            if ((Input.GetKey(KeyCode.A) && !Input.GetKey(KeyCode.D))
                || (Input.GetKey(Parameters.ARCADE_X) && !Input.GetKey(Parameters.ARCADE_B)))
            {
                _horizontal_axis = -1;
            }
            else if ((Input.GetKey(KeyCode.D) && !Input.GetKey(KeyCode.A))
                || (Input.GetKey(Parameters.ARCADE_B) && !Input.GetKey(Parameters.ARCADE_X)))
            {
                _horizontal_axis = 1;
            }
            else
            {
                _horizontal_axis = 0;
            }

            if ((Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.S))
                || (Input.GetKey(Parameters.ARCADE_Y) && !Input.GetKey(Parameters.ARCADE_A)))
            {
                _vertical_axis = 1;
            }
            else if ((Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.W))
                || (Input.GetKey(Parameters.ARCADE_A) && !Input.GetKey(Parameters.ARCADE_Y)))
            {
                _vertical_axis = -1;
            }
            else
            {
                _vertical_axis = 0;
            }
        }
        else
        {
            // The swapped layout reads arrow keys only; arcade buttons are ignored here.
            if (Input.GetKey(KeyCode.LeftArrow) && !Input.GetKey(KeyCode.RightArrow))
            {
                _horizontal_axis = -1;
            } 
            else if (Input.GetKey(KeyCode.RightArrow) && !Input.GetKey(KeyCode.LeftArrow))
            {
                _horizontal_axis = 1;
            } 
            else 
            {
                _horizontal_axis = 0;
            }

            if (Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.DownArrow))
            {
                _vertical_axis = 1;
            } 
            else if (Input.GetKey(KeyCode.DownArrow) && !Input.GetKey(KeyCode.UpArrow)) 
            {
                _vertical_axis = -1;
            } 
            else {
                _vertical_axis = 0;
            }
        }
    }

    #endregion
}
