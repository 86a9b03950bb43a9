using UnityEngine;

/// <summary>
/// This class contains all parameters needed in this game.
/// </summary>
public static class Parameters
{
    /// <summary> Sorting order of the in-game screens like the pause or end screen.</summary>
    public const int GAME_FRONT = 600;
    /// <summary> Sorting order of main menu screen and all child screens.</summary>
    public const int MAIN_MENU_FRONT = 500;
    /// <summary> Sorting order of the main menu screen in case that a child screen has been opened.</summary>
    public const int MAIN_MENU_BACK = 400;
    /// <summary> Wait time between startup splash screen and main menu screen.</summary>
    public const int WAIT_SPLASH = 1;
    /// <summary> Maximum count of entries in the highscores</summary>
    public const int MAX_HIGHSCORES = 10;
    /// <summary> Maximum count of seconds to enter a new highscore.</summary>
    public const int MAX_HIGHSCORE_TIME = 100;
    /// <summary> Red of a hovered or selected button label.</summary>
    public static readonly Color CALTEVIO_RED = new Color32(215, 2, 35, 255);
    /// <summary> Offset of the camera to the player.</summary>
    public static readonly Vector3 CAMERA_OFFSET = new Vector3(0f, 0f, -10f);
    /// <summary> Smooth time of the camera to calculate velocity.</summary>
    public const float CAMERA_SMOOTH_TIME = 0.25f;
    /// <summary> Speed of the player on the track.</summary>
    public static float RUN_SPEED = 40f;
    /// <summary> Y velocity impulse of the player to get a Y velocity.</summary>
    public static float JUMP_FORCE = 500f;
    /// <summary> Gravitation of the game. </summary>
    public static float GRAVITATION = NORMAL_GRAVITATION;
    /// <summary> Normal gravitation of the game. </summary>
    public const float NORMAL_GRAVITATION = 9.81f;
    /// <summary> Gravitation of the game while the fall speed is reduced. </summary>
    public const float REDUCED_GRAVITATION = NORMAL_GRAVITATION / 2;
    /// <summary> Smoothing of the player movement.</summary>
    public static float MOVEMENT_SMOOTHING = 0.05f;
    /// <summary> The radius of the ring which determines if the character can jump or not.</summary>
    public const float GROUNDED_RADIUS = 0.000001f;
    /// <summary> Multiplicator for Y velocity calculation</summary>
    public const float TARGET_VEL_MULTIPLICATOR = 10f;
    /// <summary> IsJumping time of the player after pressing jump key. </summary>
    public static float MAX_JUMP_TIME = 1f;
    /// <summary> Degree of half a circle 180 </summary>
    public const float HALF_CIRCLE_DEG = 180f;
    /// <summary> Initial volume of the game</summary>
    public const float INIT_VOLUME = 0.75f;
    /// <summary> Current volume of the game</summary>
    public static float CURRENT_VOLUME = 0.75f;
    /// <summary> Multiplicator for volume calculation  function min/max output (-20db/20db)</summary>
    public const float VOLUME_MULTIPLICATOR = 20f;
    /// <summary> Used to calculate the exact time on stopwatch</summary>
    public const float SECONDS_MINUTE = 60f;
    /// <summary> WaitTime until xml will be created and the string printed </summary>
    public const float WAIT_TIME_WIN = 2f;
    /// <summary> Timeout for the timescale</summary>
    public const float TIMEOUT = 300f;
    /// <summary> Speed of camera mode </summary>
    public const float CAMERA_MODE_SPEED = 8f;
    /// <summary>First key which can be pressed to jump.</summary>
    public static KeyCode JUMP_KEY = KeyCode.W;
    /// <summary>Shows if the game is arcade or not.</summary> 
    public static bool ARCADE = false;
    /// <summary>Shows if settings have been changed or not.</summary>
    public static bool SETTINGS_CHANGED = false;
    /// <summary>Shows if camera mode is enabled or not.</summary>
    public static bool CAMERA_MODE = false;
    /// <summary>Stating position of the player in Tutorial.</summary>
    public static Vector2 PLAYER_START_POS = new Vector2(-9.85f, -0.38f);
    /// <summary> Needed to compare the string which contains the activated game object. </summary>
    public const string PLAYER = "Player";
    /// <summary> Needed to compare the string which contains animator variable. </summary>
    public const string ATTACK = "Attack";
    /// <summary> Needed to compare the string which contains animator variable. </summary>
    public const string PLAYER_JUMP = "Player_Jump";
    /// <summary> Needed to compare the string which contains animator variable. </summary>
    public const string IS_JUMPING = "is_jumping";
    /// <summary> Needed to compare the string which contains animator variable. </summary>
    public const string IS_DEAD = "is_dead";
    /// <summary> Needed to compare the string which contains the activated game object. </summary>
    public const string SPIKES = "Spikes";
    /// <summary> Needed to compare the string which contains animator variable. </summary>
    public const string SPEED = "speed";
    /// <summary> Needed to compare the string which contains animator variable. </summary>
    public const string HORIZONTAL = "Horizontal";
    /// <summary> Needed to compare the string which contains animator variable. </summary>
    public const string VERTICAL = "Vertical";
    /// <summary> Needed to compare the string and to save it in player prefabs. </summary>
    public const string MUSIC_VOLUME = "MusicVolume";
    /// <summary> Needed to compare the string which contains audiomixer's variable name. </summary>
    public const string MUSIC_VOL = "MusicVol";
    /// <summary> Needed to compare the string which contains animator variable. </summary>
    public const string FADE_OUT = "fade_out";
    /// <summary> Needed to compare the string which time format. </summary>
    public const string TIME = "0:00";
    /// <summary> Needed to compare the string which contains time format. </summary>
    public const string FORMAT = "00";
    /// <summary> Needed to compare the string which contains exact time format. </summary>
    public const string EXACT_FORMAT = "00.000";
    /// <summary> Needed to compare the string which contains minutes to seconds format. </summary>
    public const string MINUTE = "60";
    /// <summary> Needed to compare the string which contains scene name. </summary>
    public const string MAIN_MENU = "MainMenu";
    /// <summary> Needed to compare the string which contains arcade button name. </summary>
    public const string ARCADE_A = "joystick button 0";
    /// <summary> Needed to compare the string which contains arcade button name. </summary>
    public const string ARCADE_B = "joystick button 1";
    /// <summary> Needed to compare the string which contains arcade button name. </summary>
    public const string ARCADE_X = "joystick button 2";
    /// <summary> Needed to compare the string which contains arcade button name. </summary>
    public const string ARCADE_Y = "joystick button 3";
    /// <summary> Needed to compare the string which contains arcade button name. </summary>
    public const string ARCADE_SELECT = "joystick button 6";
    /// <summary> Needed to compare the string which contains arcade button name. </summary>
    public const string ARCADE_START = "joystick button 7";
    /// <summary> Needed to compare the string which contains the path to Highscores folder. </summary>
    public const string PATH_HIGHSCORES = "\\Assets\\Highscores\\";
    /// <summary> Needed to compare the string which contains the xml file name. </summary>
    public const string HIGHSCORES_XML = "highscores.xml";
    /// <summary> Needed to compare the string which contains a seconds entry. </summary>
    public const string SECONDS = "seconds";
    /// <summary> Needed to compare the string which contains preferences which will be loaded by default. </summary>
    public const string DEFAULT_SECONDS = "99,999 seconds";
}
