using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays Unity's part for the game's scenes. Each scene method builds the scene's objects
/// from the game's classes and wires them as the scene would; Main plays one short scripted run and
/// prints what a player would see.
/// </summary>
public static class Program
{
    /// <summary>The layer of the level's ground.</summary>
    public const int GROUND_LAYER = 8;
    /// <summary>The music mixer, an asset that every scene shares.</summary>
    public static readonly AudioMixer MIXER = new AudioMixer();

    /// <summary>Registers the scenes with the engine under their names.</summary>
    public static void RegisterScenes()
    {
        Engine.RegisterScene(nameof(ChooseHardware), ChooseHardware);
        Engine.RegisterScene(nameof(Splash), Splash);
        Engine.RegisterScene(nameof(MainMenu), MainMenu);
        Engine.RegisterScene(nameof(Tutorial), Tutorial);
    }

    /// <summary>The first screen: the first input picks the control scheme.</summary>
    public static void ChooseHardware()
    {
        new GameObject(nameof(ChooseHardware)).AddComponent<ChooseHardware>().With("_scene_name", nameof(Splash));
    }

    /// <summary>The splash screen, which gives way to the main menu.</summary>
    public static void Splash()
    {
        new GameObject(nameof(Splash)).AddComponent<Splash>();
    }

    /// <summary>The main menu: the highscore list, the music volume and the start button with the music fade.</summary>
    public static void MainMenu()
    {
        var list = new GameObject("HighscoreList").AddComponent<TextMeshProUGUI>();
        new GameObject("Highscores").AddComponent<LoadHighscores>().With("_highscore_list_text_mesh_pro", list);
        new GameObject("Music").AddComponent<GetVolume>().With("_mixer", MIXER);
        var menu = new GameObject("MainMenuCanvas");
        menu.AddComponent<Canvas>().sortingOrder = Parameters.MAIN_MENU_FRONT;
        var start = new GameObject("StartButton").AddComponent<SwitchScene>()
            .With("_scene_name", nameof(Tutorial)).With("_canvas_group", menu.AddComponent<CanvasGroup>());
        start._animator = new GameObject("MusicFade").AddComponent<Animator>();
        start._waitTime = 1f;
    }

    /// <summary>The level: the player on the ground, the camera, the timer with its start and finish lines, and the end screen.</summary>
    public static void Tutorial()
    {
        var ground = new GameObject("Ground") { layer = GROUND_LAYER };
        ground.transform.position = new Vector3(0, Parameters.PLAYER_START_POS.y, 0);
        ground.AddComponent<Collider2D>().size = new Vector2(200, 1);

        var player = new GameObject(Parameters.PLAYER) { tag = Parameters.PLAYER };
        player.transform.position = Parameters.PLAYER_START_POS;
        player.AddComponent<Collider2D>();
        player.AddComponent<Rigidbody2D>();
        var animator = player.AddComponent<Animator>();
        var gravity_switch = player.AddComponent<GravitySwitch>();
        var controller = player.AddComponent<CharacterController2D>();
        var movement = player.AddComponent<PlayerMovement>();
        gravity_switch.With("_controller", controller).With("_animator", animator);
        controller.With("_what_is_ground", (LayerMask)(1 << GROUND_LAYER)).With("_ground_check", player.transform)
            .With("_gravity_switch", gravity_switch).With("_animator", animator);
        controller._on_land_event = new UnityEvent();
        controller._on_land_event.AddListener(movement.OnLanding);
        movement.With("_animator", animator).With("_controller", controller).With("_gravity_switch", gravity_switch);

        new GameObject("Camera").AddComponent<CameraFollow>().With("_target", player.transform);

        var clock = new GameObject("Timer");
        clock.AddComponent<TextMeshProUGUI>().text = Parameters.TIME;
        var timer = clock.AddComponent<Timer>().With("_button_text_mesh_pro", clock.GetComponent<TextMeshProUGUI>()).With("_controller", controller);

        var the_end = new GameObject("EndScreen");
        var result = new GameObject("Result").AddComponent<TextMeshProUGUI>();
        result.text = "Your time: " + Parameters.TIME;
        var new_highscore = new GameObject("NewHighscore");
        var no_highscore = new GameObject("NoHighscore");
        new_highscore.SetActive(false);
        no_highscore.SetActive(false);
        the_end.AddComponent<TimeEndScreen>().With("_button_text_mesh_pro", result).With("_new_highscore", new_highscore).With("_no_highscore", no_highscore);
        var end_group = the_end.AddComponent<CanvasGroup>();
        end_group.alpha = 0;
        end_group.interactable = false;
        the_end.SetActive(false);

        var win = new GameObject("Finish").AddComponent<WinCondition>().With("_the_end", the_end.AddComponent<Canvas>()).With("_canvas_group", end_group);
        new GameObject("Start").AddComponent<StartTimer>().With("_timer", timer).With("_win_condition", win).With("_controller", controller);
    }

    /// <summary>Plays the scripted run from the first screen to the saved highscore.</summary>
    public static void Main()
    {
        // As a built player does, the game keeps its files beside the program.
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        RegisterScenes();
        Engine.LoadScene(nameof(ChooseHardware));
        Engine.Frame();
        Tap(KeyCode.Space);
        Console.WriteLine($"ChooseHardware: Space picks the keyboard (arcade: {Parameters.ARCADE}), {Engine.ActiveScene} shows");
        while (Engine.ActiveScene == nameof(Splash))
        {
            Engine.Frame();
        }
        Console.WriteLine($"Splash: after {Parameters.WAIT_SPLASH} s {Engine.ActiveScene} shows");
        Engine.Frame();
        Console.WriteLine("MainMenu: highscores\n" + Engine.Find<TextMeshProUGUI>("HighscoreList").text.TrimEnd());
        MIXER.GetFloat(Parameters.MUSIC_VOL, out var decibels);
        Console.WriteLine($"MainMenu: music volume {Parameters.CURRENT_VOLUME} applied, {decibels:0.00} dB");

        var start = Engine.Find<SwitchScene>();
        start.LoadScene();
        Console.WriteLine($"MainMenu: start pressed, music fade out: {start._animator.GetBool(Parameters.FADE_OUT)}");
        Engine.Seconds(start._waitTime);
        Engine.Frame();
        var player = Engine.Find<Rigidbody2D>(Parameters.PLAYER);
        var camera = Engine.Find<Transform>("Camera");
        Console.WriteLine($"{Engine.ActiveScene}: player at {player.transform.position}, camera at {camera.position}");

        Input.Press(KeyCode.D);
        Run(1f, player);
        Console.WriteLine($"Tutorial: D held for 1 s, the player runs at {player.velocity.x:0.00} to {player.transform.position}, the camera follows to {camera.position}");
        Input.Release(KeyCode.D);
        Run(0.5f, player);
        Tap(KeyCode.W);
        Engine.Frame();
        Console.WriteLine($"Tutorial: W on the ground jumps at {player.velocity.y:0.00} against gravity");
        player.velocity = Vector2.zero;
        Run(0.5f, player);
        Tap(KeyCode.UpArrow);
        Console.WriteLine($"Tutorial: the up arrow turns gravity to {Physics2D.gravity}, the player turns to {player.transform.rotation.eulerAngles.z:0} degrees");
        Tap(KeyCode.DownArrow);
        Console.WriteLine($"Tutorial: the down arrow turns gravity back to {Physics2D.gravity}");

        Touch("Start");
        Input.Press(KeyCode.D);
        Run(12.3f, player);
        Console.WriteLine($"Tutorial: start line crossed, after 12.3 s the timer shows {Engine.Find<TextMeshProUGUI>("Timer").text}");
        Touch("Finish");
        Run(Parameters.WAIT_TIME_WIN, player);
        Engine.Frame();
        Input.Release(KeyCode.D);
        Console.WriteLine($"Tutorial: finish line crossed, the player is frozen: {player.GetComponent<CharacterController2D>().GetFreeze()}");
        Console.WriteLine($"Tutorial: end screen \"{Engine.Find<TextMeshProUGUI>("Result").text}\", new highscore banner: {Engine.Find<Transform>("NewHighscore").gameObject.activeSelf}");
        var saved = XMLManager.GetInstance().LoadScores();
        Console.WriteLine($"Tutorial: highscores.xml holds {saved.Count} entries, the best {saved[0].time:0.000} seconds");
    }

    /// <summary>Presses a key for one frame.</summary>
    public static void Tap(KeyCode key)
    {
        Input.Press(key);
        Engine.Frame();
        Input.Release(key);
    }

    /// <summary>As the physics would: the player touches the object of that name.</summary>
    public static void Touch(string name) =>
        Engine.Find<Transform>(name).gameObject.SendMessage("OnTriggerEnter2D", Engine.Find<Collider2D>(Parameters.PLAYER));

    /// <summary>Runs frames and, as Unity's physics would, moves the player along the ground at its speed.</summary>
    private static void Run(float seconds, Rigidbody2D player)
    {
        for (var frames = Math.Round(seconds / Engine.FRAME_STEP); frames > 0; frames--)
        {
            Engine.Frame();
            player.transform.position += new Vector3(player.velocity.x * Time.deltaTime, 0, 0);
        }
    }
}
