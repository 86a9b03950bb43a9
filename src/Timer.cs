using UnityEngine;
using TMPro;
/// <summary>
/// This class calculates and displays the time played in the given environment.
/// </summary>
public class Timer : MonoBehaviour
{
    private SettingsManager _settings_manager = SettingsManager.GetInstance();
    /// <summary>Backup of count TMP text for the result button.</summary>
    [SerializeField] private TextMeshProUGUI _button_text_mesh_pro;
    /// <summary>Backup of the character controller.</summary>
    [SerializeField] private CharacterController2D _controller;
    /// <summary>Time count after start game.</summary>
    private static float _time;
    /// <summary>Minute count after start game.</summary>
    private static int _minutes;
    /// <summary>Flag which will be true when game started.</summary>
    private bool _start_time;

    /// <summary> This checks if we have used checkpoints and if so sets the time to 0 or if this is the first time we 
    /// have loaded the level it also sets the time to 0
    /// </summary>
    private void Awake()
    {
        // Time resets only on a fresh run; resuming at a checkpoint keeps the static time and
        // restarts counting at once.
        if(!_settings_manager.Checkpoints_enabled || _settings_manager.Current_checkpoint == Parameters.PLAYER_START_POS)
        {
            _time = 0f;
            _minutes = 0;
        }
        else if (_settings_manager.Current_checkpoint != Parameters.PLAYER_START_POS)
        {
            _start_time = true;
        }
    }
    /// <summary>
    /// This checks every frame if the time should be running and adds deltaTime to the time when it is running.
    /// It also checks if the time hits a minute and adjusts the fields accordingly if so.
    /// </summary>
    private void Update()
    {
        // A frozen controller (win or death) stops the clock.
        if (!_controller.GetFreeze() && _start_time)
        {
            _time += Time.deltaTime;

            if(_time >= Parameters.SECONDS_MINUTE)
            {
                // Subtracting keeps the fraction; 60.03 s becomes 1 minute and 0.03 s. At most one
                // minute carries per frame.
                _time = _time - Parameters.SECONDS_MINUTE;
                _minutes += 1;
            }

            _button_text_mesh_pro.text = GetTime();
        }        
    }

    /// <summary>
    /// This starts the timer
    /// </summary>
    /// <returns>Returns true if start has been called at the start</returns>
    public bool StartTime()
    {
        _start_time = true;
        return _start_time;
    }
    /// <summary>
    /// This stops the timer from counting at the end of the level in order to avoid confusion if one were to leave 
    /// the program running while staring at the result
    /// </summary>
    public void StopTime()
    {
        _start_time = false;
    }
    /// <summary>
    /// To get final time as string
    /// </summary>
    /// <returns>Returns current time value as string</returns>
    private static string GetTime()
    {
        return string.Format("{0}:{1}", _minutes, ((int)_time).ToString(Parameters.FORMAT));
    }
    /// <summary>
    /// To get exact time for the highscore leaderboard
    /// </summary>
    /// <returns>Returns exact time as string</returns>
    public static string GetExactTime()
    {
        // Replaces a comma decimal separator from the current culture, so 1:05,123 becomes
        // 1:05:123.
        return string.Format("{0}:{1}", _minutes, _time.ToString(Parameters.EXACT_FORMAT)).Replace(",",":");
    }
    /// <summary>Convert the whole time into seconds</summary>
    /// <returns>Returns the time in seconds.</returns>
    public static float GetTimeSeconds()
    {
        // Highscores compare this total; 2 minutes and 3.5 s give 123.5.
        return _time + _minutes * Parameters.SECONDS_MINUTE;
    }
}
