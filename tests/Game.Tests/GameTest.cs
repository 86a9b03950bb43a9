using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts from a clean engine, settings and parameters with the game's
/// scenes registered, in a fresh temporary working directory, and plays Unity's part.
/// </summary>
public abstract class GameTest
{
    private static readonly string _folder = Directory.CreateDirectory(Path.Combine(Directory.CreateTempSubdirectory("game-tests").FullName, "run")).FullName;

    protected GameTest()
    {
        Directory.SetCurrentDirectory(_folder);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        File.Delete("playerprefs.txt");
        Engine.Reset();
        Program.RegisterScenes();
        SettingsManager.GetInstance().ResetSettingsToDefault();
        SettingsManager.GetInstance().Default_restored = false;
        Parameters.ARCADE = false;
        Parameters.CAMERA_MODE = false;
        Parameters.JUMP_KEY = KeyCode.W;
        Parameters.CURRENT_VOLUME = Parameters.INIT_VOLUME;
        XMLManager.GetInstance().SaveScores(new List<HighscoreEntry>());
    }

    /// <summary>The game object of that name.</summary>
    protected static GameObject Named(string name) => Engine.Find<Transform>(name).gameObject;

    /// <summary>Loads the level and lets the player settle on the ground; returns the player's body.</summary>
    protected static Rigidbody2D Level()
    {
        Engine.LoadScene(nameof(Program.Tutorial));
        Engine.Seconds(0.5f);
        return Engine.Find<Rigidbody2D>(Parameters.PLAYER);
    }

    /// <summary>Moves the player (and so its ground check) by dy, off the ground or back onto it.</summary>
    protected static void Lift(float dy) =>
        Named(Parameters.PLAYER).transform.position += new Vector3(0, dy, 0);
}
