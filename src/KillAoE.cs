/*
 * Kills the player when it enters this trigger. Start replaces the Inspector reference with the
 * controller on the object tagged as player.
 */
using UnityEngine;

public class KillAoE : MonoBehaviour
{
    [SerializeField]
    private CharacterController2D _controller;

    private void Start() {
        _controller = GameObject.FindWithTag(Parameters.PLAYER).GetComponent<CharacterController2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.gameObject.CompareTag(Parameters.PLAYER)) {
            _controller.PlayerDeath();
        }
    }
}
