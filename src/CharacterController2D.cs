/*
 * Moves the player's rigidbody in whichever of four gravity directions the GravitySwitch reports,
 * mapping horizontal input and jump force into that frame. FixedUpdate refreshes the grounded flag
 * with an overlap circle and updates the jumping animation and the landing event. Move uses that
 * flag to apply smoothed velocity and jumps. Spike contact or a call to PlayerDeath freezes the
 * player and plays the death animation, then pauses the game and shows the game-over screen.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;

public class CharacterController2D : MonoBehaviour
{
	[SerializeField] private float _jump_force = Parameters.JUMP_FORCE;
    [Range(0, .3f)] [SerializeField] private float _movement_smoothing = Parameters.MOVEMENT_SMOOTHING;
    [SerializeField] private bool _air_control										        = false;							// Whether or not a player can steer while jumping;
	[SerializeField] private LayerMask _what_is_ground;							            // A mask determining what is ground to the character
	[SerializeField] private Transform _ground_check;							            // A position marking where to check if the player is grounded.
	[SerializeField] private GravitySwitch _gravity_switch;
	[SerializeField] private Animator _animator;
	[SerializeField] private Canvas _game_over;
	[SerializeField] private CanvasGroup _canvas_group;

	private bool _facing_right = true;
	private bool _checked_grounded = false;
	const float _GROUNDED_RADIUS = Parameters.GROUNDED_RADIUS;
	private bool _grounded;
	private Vector3 _velocity = Vector3.zero;
	private Rigidbody2D _rigidbody2D;
	private bool _freeze = false;
	private bool _is_dead = false;

	[Header("Events")]
	[Space]
	public UnityEvent _on_land_event;

	[System.Serializable]
	public class BoolEvent : UnityEvent<bool> { }

	private void Awake()
	{
		_rigidbody2D = GetComponent<Rigidbody2D>();
		if (_on_land_event == null) {
			_on_land_event = new UnityEvent();
		}
		if (SettingsManager.GetInstance().Checkpoints_enabled) {
			transform.position = SettingsManager.GetInstance().Current_checkpoint;
		}
  	}

 	private void FixedUpdate()
	{
		if (!_grounded) {
			_animator.SetBool(Parameters.IS_JUMPING, true);
		}
		if (_grounded) {
			var anim_state = _animator.GetCurrentAnimatorStateInfo(0);
			if (anim_state.IsName(Parameters.PLAYER_JUMP)) {
				_animator.SetBool(Parameters.IS_JUMPING, false);
			}
		}

		var was_grounded = _grounded;
		_grounded = false;

		var colliders = Physics2D.OverlapCircleAll(_ground_check.position, _GROUNDED_RADIUS, _what_is_ground);
		for (int i = 0; i < colliders.Length; i++)
		{
			var collider = colliders[i];
			// The circle can hit the player's own collider, so that hit does not count as ground.
			if (collider.gameObject != gameObject) {
				_grounded = true;
				// When the player touches ground after being airborne, a timer starts that re-arms
				// the landing event after about 0.25 s of game time. The event fires only if the
				// previous landing's timer has already finished, so landings closer together than
				// that fire no event.
				if (!was_grounded)
				{	
					AsyncTimerJumpAnim(.25f);
					if (_checked_grounded) {
						_on_land_event.Invoke();
					}
					_checked_grounded = false;
				}
			}
		}
	}

	/// <summary>
	/// move is the signed horizontal input in the player's own frame. Steering applies only when
	/// grounded or when air control is on.
	/// </summary>
	public void Move(float move, bool jump) {
    	if (_grounded || _air_control) {
			Vector2 target_velocity = MoveWithGravity(move * Parameters.TARGET_VEL_MULTIPLICATOR);
			_rigidbody2D.velocity = Vector3.SmoothDamp(_rigidbody2D.velocity, target_velocity, ref _velocity, _movement_smoothing);
			if (move > 0 && !_facing_right)
			{
				Flip();
			}
			else if (move < 0 && _facing_right)
			{
				Flip();
			}
		}
		if (_grounded && jump) {
			// Clearing the flag at once stops a second Move call before the next FixedUpdate from
			// adding the jump force again.
			_grounded = false;
			_rigidbody2D.AddForce(JumpWithGravity());	
		}
	}

	private void Flip()
	{
		_facing_right = !_facing_right;
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}

	/// <summary>
	/// Maps input into world axes for the current gravity and keeps the velocity along the gravity
	/// axis. That velocity is scaled by the jump multiplicator only while it points away from
	/// gravity: with gravity down, a y velocity of 3 is scaled and -3 is kept. Under up gravity the
	/// input is negated because the player is rotated upside down.
	/// </summary>
	private Vector2 MoveWithGravity(float move) {
		var jump_multiplicator = PlayerMovement.GetJumpMultiplicator();
		var rigid_body_velocity = _rigidbody2D.velocity;
		if (_gravity_switch.GetGravity() == _gravity_switch._up) {
			if (rigid_body_velocity.y <= 0) {
				rigid_body_velocity.y *= jump_multiplicator;
			}
			return new Vector2(-move, rigid_body_velocity.y);
		}
		else if (_gravity_switch.GetGravity() == _gravity_switch._left) {
			if (rigid_body_velocity.x >= 0) {
				rigid_body_velocity.x *= jump_multiplicator;
			}
			return new Vector2(rigid_body_velocity.x, -move);
		}
		else if (_gravity_switch.GetGravity() == _gravity_switch._right) {
			if (rigid_body_velocity.x <= 0) {
				rigid_body_velocity.x *= jump_multiplicator;
			}
			return new Vector2(rigid_body_velocity.x, move);
		}
		else {
			if (rigid_body_velocity.y >= 0) {
				rigid_body_velocity.y *= jump_multiplicator;
			}
			return new Vector2(move, rigid_body_velocity.y);
		}
	}

	/// <summary>
	/// The jump pushes opposite to the current gravity, for example toward +x when gravity points
	/// left.
	/// </summary>
	private Vector2 JumpWithGravity() {
		if (_gravity_switch.GetGravity() == _gravity_switch._up) {
			return new Vector2(0, -_jump_force);
		}
		else if (_gravity_switch.GetGravity() == _gravity_switch._left) {
			return new Vector2(_jump_force, 0);
		}
		else if (_gravity_switch.GetGravity() == _gravity_switch._right) {
			return new Vector2(-_jump_force, 0);
		}
		else {
			return new Vector2(0, _jump_force);
		}
	}

	public bool IsGrounded() {
		return _grounded;
	}

	public async void AsyncTimerJumpAnim(float delay) {
		float timer = 0;
		while (timer < delay) {
				timer += Time.deltaTime;
				await Task.Yield();
		}
		_checked_grounded = true;
	}

	private void OnCollisionEnter2D(Collision2D collision) {
		if (collision.gameObject.CompareTag(Parameters.SPIKES)) {
			PlayerDeath();
		}
	}

	public void PlayerDeath() {
		if (!_is_dead) {
			_freeze = true;	
			_animator.SetTrigger(Parameters.IS_DEAD);
			_rigidbody2D.velocity = Vector2.zero;
			// Waits for the length of the animator state that is current at the moment of death,
			// plus one second.
			StartCoroutine(DeathAnimation(_animator.GetCurrentAnimatorStateInfo(0).length + 1));
		}
		_is_dead = true;
	}

	IEnumerator DeathAnimation(float wait_time) {
		yield return new WaitForSeconds(wait_time);
		// Gravity is reset to down, which also turns the player upright, before the game is paused
		// with a time scale of zero.
		_gravity_switch.ChangeGravity(true, _gravity_switch._down);
		Time.timeScale = 0;
		_canvas_group.alpha = 1;
		_canvas_group.interactable = true;
		_game_over.gameObject.SetActive(true);
	}

	public bool GetFreeze() {
		return _freeze;
	}

	public void Freeze() {
		_freeze = true;
	}
}
