/*
 * Checks checkpoints, the run timer, the end screen and the saved highscores. Each test builds the
 * level, touches its Start, Checkpoint and Finish objects and steps engine time. Race plays a
 * whole run from the main menu and reports which end-screen banner shows. Saved reads the stored
 * times back so tests can check what was kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using static Program;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Checkpoints, the timed run to the end screen, and the highscores.</summary>
public class RunTests : GameTest
{
    /// <summary>Adds a checkpoint to the level at (20, 1); returns it and its activated sprite.</summary>
    private static (GameObject, Sprite) Checkpoint()
    {
        // The sprite is returned so the test can check, by reference, that it became the
        // checkpoint's sprite.
        var activated = new Sprite();
        GameObject checkpoint = null;
        Engine.Build(() =>
        {
            checkpoint = new GameObject("Checkpoint");
            checkpoint.transform.position = new Vector3(20, 1, 0);
            checkpoint.AddComponent<SpriteRenderer>();
            checkpoint.AddComponent<Checkpoint>().With("_activated_sprite", activated);
            checkpoint.AddComponent<ShowCheckpoints>();
        });
        Engine.Frame();
        return (checkpoint, activated);
    }

    [Fact]
    public void ACheckpointIsWhereThePlayerRespawnsAndTheTimerGoesOn()
    {
        Level();
        // Without Checkpoints_enabled, the checkpoint is hidden.
        Assert.False(Checkpoint().Item1.activeSelf);

        SettingsManager.GetInstance().Checkpoints_enabled = true;
        Level();
        var (checkpoint, activated) = Checkpoint();
        Assert.True(checkpoint.activeSelf);
        Touch("Start");
        Engine.Seconds(1);
        // Touching the checkpoint swaps in the activated sprite and stores its position, (20, 1),
        // as the respawn point.
        Touch("Checkpoint");
        Assert.Same(activated, checkpoint.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(new Vector2(20, 1), SettingsManager.GetInstance().Current_checkpoint);

        // Reloading the level puts the player at the checkpoint, and the timer keeps counting: one
        // more second adds between 0.9 and 1.1.
        SceneManager.LoadScene(nameof(Program.Tutorial));
        Engine.Frame();
        Assert.Equal(new Vector2(20, 1), (Vector2)Named(Parameters.PLAYER).transform.position);
        var time = Timer.GetTimeSeconds();
        Engine.Seconds(1);
        Assert.InRange(Timer.GetTimeSeconds() - time, 0.9f, 1.1f);

        // The start line of the reloaded level does not outlive it.
        SceneManager.LoadScene(nameof(Program.MainMenu));
        Engine.Frame();
        // Find throws when no StartTimer exists, which is how the test sees that none is left.
        Assert.Throws<InvalidOperationException>(() => Engine.Find<StartTimer>());
    }

    [Fact]
    public void TheTimerRunsFromTheStartLineAndTheEndScreenShowsTheExactTime()
    {
        var body = Level();
        var clock = Engine.Find<TextMeshProUGUI>("Timer");
        Engine.Seconds(1);
        // Before the start line is touched, the clock still shows Parameters.TIME.
        Assert.Equal(Parameters.TIME, clock.text);
        Touch("Start");
        // The clock drops fractions: 59.6 s shows 0:59, and 61.1 s shows 1:01.
        Engine.Seconds(59.6f);
        Assert.Equal("0:59", clock.text);
        Engine.Seconds(1.5f);
        Assert.Equal("1:01", clock.text);

        Touch("Finish");
        Engine.Frame();
        // After Finish the controller freezes and the exact time stays fixed through the
        // WAIT_TIME_WIN pause; then the end screen shows that time and time stops.
        var time = Timer.GetExactTime();
        Assert.True(body.GetComponent<CharacterController2D>().GetFreeze());
        Engine.Seconds(Parameters.WAIT_TIME_WIN - 0.1f);
        Assert.Equal(time, Timer.GetExactTime());
        Assert.False(Named("EndScreen").activeSelf);
        Engine.Seconds(0.2f);
        Assert.True(Named("EndScreen").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Your time: " + time, Engine.Find<TextMeshProUGUI>("Result").text);
    }

    /// <summary>A run as the game plays it: the main menu lists the highscores, then the level is run in that many seconds.</summary>
    private static (bool banner, bool notice) Race(float seconds)
    {
        // As the end screen's menu button does before it loads a scene.
        Time.timeScale = 1;
        Engine.LoadScene(Parameters.MAIN_MENU);
        Engine.Frame();
        Level();
        Touch("Start");
        Engine.Seconds(seconds);
        Touch("Finish");
        // Waits just past WAIT_TIME_WIN so the end screen and its banners are up.
        Engine.Seconds(Parameters.WAIT_TIME_WIN + 0.1f);
        return (Named("NewHighscore").activeSelf, Named("NoHighscore").activeSelf);
    }

    /// <summary>
    /// Returns the times in stored order, which the tests expect fastest first.
    /// </summary>
    private static List<float> Saved() => XMLManager.GetInstance().LoadScores().Select(entry => entry.time).ToList();

    [Fact]
    public void ARunIsSavedAndTheMenuListsItWithPlaceholders()
    {
        Assert.True(Race(12).banner);
        Engine.LoadScene(Parameters.MAIN_MENU);
        Engine.Frame();
        // The list has MAX_HIGHSCORES rows: the run first, in EXACT_FORMAT seconds, and the rest
        // filled with DEFAULT_SECONDS.
        var rows = Engine.Find<TextMeshProUGUI>("HighscoreList").text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(Parameters.MAX_HIGHSCORES, rows.Length);
        Assert.Equal("01.\t" + Timer.GetTimeSeconds().ToString(Parameters.EXACT_FORMAT) + " seconds", rows[0]);
        Assert.Equal("02.\t" + Parameters.DEFAULT_SECONDS, rows[1]);
    }

    [Fact]
    public void TheListKeepsTheTenFastestAndTheBannerMarksOnlyANewBest()
    {
        // Seeds ten times, 10 to 19. A 15.5 s run is no new best, so there is no banner, but it
        // pushes out 19, leaving 18 last and ten entries.
        XMLManager.GetInstance().SaveScores(Enumerable.Range(10, 10).Select(time => new HighscoreEntry { time = time }).ToList());
        Assert.False(Race(15.5f).banner);
        Assert.Equal(10, Saved().Count);
        Assert.Equal(18, Saved().Last());
        Assert.Contains(Saved(), time => time > 15.5f && time < 16);

        // A 25 s run is too slow to enter; a 5 s run is the new best, shows the banner and goes
        // first.
        Race(25);
        Assert.Equal(18, Saved().Last());
        Assert.True(Race(5).banner);
        Assert.Equal(Timer.GetTimeSeconds(), Saved()[0]);
        Assert.Equal(10, Saved().Count);
    }

    [Fact]
    public void ChangedSettingsOrARunOverTheLimitSaveNothing()
    {
        // With SETTINGS_CHANGED set, the no-highscore notice shows and nothing is saved. A run of
        // MAX_HIGHSCORE_TIME shows neither banner and also saves nothing.
        Parameters.SETTINGS_CHANGED = true;
        Assert.Equal((false, true), Race(5));
        Assert.Empty(Saved());
        Parameters.SETTINGS_CHANGED = false;
        Assert.Equal((false, false), Race(Parameters.MAX_HIGHSCORE_TIME));
        Assert.Empty(Saved());
    }
}
