using UnityEngine;
/// <summary>
/// This class is used to set a trigger to start the timer 
/// </summary>
public class StartTimer : MonoBehaviour {

    /// <summary>
    /// Field initialisers on a MonoBehaviour run during deserialisation, so the settings singleton
    /// must already be able to build safely then.
    /// </summary>
    private SettingsManager _settings_manager = SettingsManager.GetInstance();
    /// <summary>Backup for timer. </summary>
    [SerializeField] private Timer _timer;
    /// <summary>Backup for WinCondition.</summary>
    [SerializeField] private WinCondition _win_condition;
    /// <summary>Backup for controller2D.</summary>
    [SerializeField] private CharacterController2D _controller;
    private bool _started;
    /// <summary> This checks if the player started at a checkpoint and starts the timer accordingly</summary>
    private void Awake()
    {
        // Starting from a checkpoint means the run is already under way, so the timer is not
        // restarted and the trigger is ignored.
        if(_settings_manager.Checkpoints_enabled && _settings_manager.Current_checkpoint != Parameters.PLAYER_START_POS)
        {
            _started = true;
        }
    }
    /// <summary> This gets the collider2d and invokes the start of the timer if it hasn't already been started</summary>
    private void OnTriggerEnter2D (Collider2D collision)
    {
        if (!_started)
        {
            if (collision.gameObject.CompareTag(Parameters.PLAYER))
            {
                // StartTime always returns true, so the trigger fires the start once.
                _started = _timer.StartTime();
            }
        }
    }
    private void Update()
    {
        // Polled every frame after the win, so the timer stop and freeze repeat harmlessly.
        if (_win_condition.IsWin())
        {
            _timer.StopTime();
            _controller.Freeze();
        }
    }
}
