/*
 * Marks a checkpoint when the player enters its trigger. It stores the checkpoint's position in
 * the settings as the spawn point for the next load and swaps in the activated sprite.
 */
using UnityEngine;

public class Checkpoint : MonoBehaviour {
    [SerializeField]
    private Sprite _activated_sprite;
    private SpriteRenderer _sprite_renderer;

    private void Start() {
        _sprite_renderer = gameObject.GetComponent<SpriteRenderer>();
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if (collision.CompareTag(Parameters.PLAYER)) {
            SettingsManager.GetInstance().Current_checkpoint = transform.position;
            _sprite_renderer.sprite = _activated_sprite;
        }
    }
}
