/*
 * Runs a timed ranged attack. When the player comes within range, the enemy plays a charge-up
 * animation, aims an effect and a damage collider at the player, and pulses a post-processing
 * Volume's weight. A chain of coroutines switches the hitbox and effect on and off at set offsets,
 * then re-arms the attack after a cool-down. Update alone fades the Volume in and out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class EnemyAI : MonoBehaviour
{
    [SerializeField]
    private Animator _animator;

    [SerializeField]
    private float _attack_distance_threshold;

    [SerializeField]
    private GameObject _attack_animation;

    [SerializeField]
    private GameObject _attack_collider;

    [SerializeField]
    private float _charge_up_animation_time;

    [SerializeField]
    private float _attack_animation_duration;

    [SerializeField]
    private float _attack_damage_field_duration;

    [SerializeField]
    private float _attack_damage_delay;

    [SerializeField]
    private float _volume_fade_in_time = 0.2f;

    [SerializeField]
    private float _volume_fade_out_time = 2.0f;

    [SerializeField]
    private float _attack_volume_delay = 0.2f;

    [SerializeField]
    private float _delay_after_attack;

    [SerializeField]
    private Volume _Volume;

    private GameObject _player;

    /// <summary>
    /// Cleared when an attack is triggered and set again only after the animation and cool-down, so
    /// Update cannot start overlapping attacks.
    /// </summary>
    private bool _can_attack = true;

    private Quaternion _animation_base_rotation;

    private Quaternion _collider_base_rotation;

    private bool _charge_up_bloom;

    // Start is called before the first frame update
    void Start()
    {
        _player = GameObject.FindWithTag(Parameters.PLAYER);
        _animation_base_rotation = _attack_animation.transform.rotation;
        _collider_base_rotation = _attack_collider.transform.rotation;
        _attack_animation.SetActive(false);
        _attack_collider.SetActive(false);
        _Volume.weight = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (_can_attack && Vector2.Distance(transform.position, _player.transform.position) < _attack_distance_threshold) {
            _animator.SetTrigger(Parameters.ATTACK);
            StartCoroutine(InitiateAttackAfterTime(_charge_up_animation_time));
            _can_attack = false;
        }
        if (_charge_up_bloom) {
            // Both fades move at 1 divided by the fade time per second. A fade-in time of 0.2
            // reaches full weight in 0.2 s, and a fade-out time of 2.0 takes 2 s to go from 1 back
            // to 0.
            _Volume.weight += Time.deltaTime * (1 / _volume_fade_in_time);
            if (_Volume.weight >= 1.0f) {
                _charge_up_bloom = false;
            }
        } else if (_Volume.weight > 0.0f) {
            _Volume.weight -= Time.deltaTime * (1 / _volume_fade_out_time);
        }

    }

    private IEnumerator InitiateAttackAfterTime(float time_before_attack) {
        yield return new WaitForSeconds(time_before_attack);

        // calculate angle to player
        Vector3 direction = _player.transform.position - _attack_animation.transform.position;
        // Atan2 gives the angle to the player in degrees; a player straight above gives 90. Rotate
        // adds this to the base rotation saved in Start, which the reset coroutines restore.
        float rotation_z = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        _attack_animation.transform.Rotate(new Vector3(0f, 0f, 1), rotation_z);
        _attack_collider.transform.Rotate(new Vector3(0f, 0f, 1), rotation_z);

        // start attack animation and set damage hitbox
        _attack_animation.SetActive(true);
        // All four delays below count from this moment, not from each other. With a damage delay
        // of 0.3 and a damage field duration of 0.8, the hitbox is on from 0.3 s to 0.8 s, so the
        // field duration has to exceed the damage delay.
        StartCoroutine(EnableVolumeAfterDelay(_attack_volume_delay));
        StartCoroutine(EnableHitboxWithDelay(_attack_damage_delay));
        StartCoroutine(ResetAfterAttackAnimation(_attack_animation_duration));
        StartCoroutine(ResetDamageCollider(_attack_damage_field_duration));

        
        
    }

    private IEnumerator EnableVolumeAfterDelay(float delay) {
        yield return new WaitForSeconds(delay);
        _charge_up_bloom = true;
        print("starting volume fade now");
    }

    private IEnumerator ResetDamageCollider(float delay) {
        yield return new WaitForSeconds(delay);

        _attack_collider.SetActive(false);
        _attack_collider.transform.rotation = _collider_base_rotation;
    }

    private IEnumerator ResetAfterAttackAnimation(float animation_time) {
        yield return new WaitForSeconds(animation_time);

        // reset animation
        _attack_animation.SetActive(false);
        _attack_animation.transform.rotation = _animation_base_rotation;

        // The cool-down starts only when the animation ends. With a charge-up of 1, an animation
        // of 1.5 and a delay after attack of 2, the next attack becomes possible 4.5 s after this
        // one was triggered.
        StartCoroutine(AllowNextAttackAfterSeconds(_delay_after_attack));

    }

    private IEnumerator AllowNextAttackAfterSeconds(float delay) {
        yield return new WaitForSeconds(delay);
        _can_attack = true;
    }

    private IEnumerator EnableHitboxWithDelay(float delay) {
        yield return new WaitForSeconds(delay);
        _attack_collider.SetActive(true);
    }
}
