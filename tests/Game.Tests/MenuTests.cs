/*
 * Tests the menu flow: the control scheme picked by the first input, the splash timing, switching
 * menu screens, hover and selection marks on labels, the start button's fade before the level
 * loads, quitting, the arcade idle timeout, and the pause, resume and retry keys. Each test either
 * loads a registered scene or builds one by hand in Engine.Build, passing wired objects to game
 * components by name through With. It then drives frames, seconds and keys and checks scene names,
 * sorting orders, active flags, time scale and label text. Parameters.ARCADE is set before a scene
 * is built, so the built components see it from their first frame.
 */
using TMPro;
using UnityEngine;
using static Program;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Control scheme, splash, menu screens, buttons, scene change, quit and pause.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void TheFirstInputPicksTheControlScheme()
    {
        // Arcade button A held for one frame must switch to the arcade scheme and move on to the
        // splash. It is released before the checks so it is not still held when the second half
        // starts.
        Engine.LoadScene(nameof(Program.ChooseHardware));
        Input.Press(Parameters.ARCADE_A);
        Engine.Frame();
        Input.Release(Parameters.ARCADE_A);
        Assert.True(Parameters.ARCADE);
        Assert.Equal(nameof(Program.Splash), Engine.ActiveScene);

        // The second half reloads the scene with ARCADE still true from the first, so the false
        // asserted after a keyboard tap proves the scheme is set by the input each time.
        Engine.LoadScene(nameof(Program.ChooseHardware));
        Tap(KeyCode.Space);
        Assert.False(Parameters.ARCADE);
        Assert.Equal(nameof(Program.Splash), Engine.ActiveScene);
    }

    [Fact]
    public void TheSplashGivesWayToTheMainMenu()
    {
        Engine.LoadScene(nameof(Program.Splash));
        // At exactly WAIT_SPLASH seconds the splash is still active. The main menu appears only
        // after one more frame, which pins down when the change becomes visible.
        Engine.Seconds(Parameters.WAIT_SPLASH);
        Assert.Equal(nameof(Program.Splash), Engine.ActiveScene);
        Engine.Frame();
        Assert.Equal(Parameters.MAIN_MENU, Engine.ActiveScene);
    }

    [Fact]
    public void SwitchingScreensMovesTheMenuBehindAndTheSceneryWithIt()
    {
        // Arcade mode makes the how-to-play screen show its arcade text and the volume hint, as
        // the checks after the second frame expect.
        Parameters.ARCADE = true;
        Canvas menu = null, how_to_play = null;
        EventSystem events = null;
        GameObject back = null, text = null, text_arcade = null, volume_text = null;
        SpriteRenderer character = null;
        Transform particles = null;
        SwitchScreen open = null, close = null;
        // How to play starts as an inactive canvas carrying its arcade helpers. The character and
        // the particles watch the main menu canvas. open switches from menu to how_to_play and
        // selects back; close switches the other way with no button to select.
        Engine.Build(() =>
        {
            events = new GameObject("EventSystem").AddComponent<EventSystem>();
            menu = new GameObject("MainMenu").AddComponent<Canvas>();
            menu.sortingOrder = Parameters.MAIN_MENU_FRONT;
            how_to_play = new GameObject("HowToPlay").AddComponent<Canvas>();
            back = new GameObject("Back");
            text = new GameObject("Text");
            text_arcade = new GameObject("TextArcade");
            volume_text = new GameObject("VolumeText");
            volume_text.SetActive(false);
            how_to_play.gameObject.AddComponent<DefaultButtonsArcade>().With("_initial_button", back).With("_event_system", events);
            how_to_play.gameObject.AddComponent<HowToPlay>().With("_text", text).With("_text_arcade", text_arcade);
            how_to_play.gameObject.AddComponent<ShowOnArcade>().With("_volume_text", volume_text);
            how_to_play.gameObject.SetActive(false);
            character = new GameObject("Character").AddComponent<SpriteRenderer>();
            character.sortingOrder = Parameters.MAIN_MENU_FRONT;
            character.gameObject.AddComponent<HideCharacter>().With("_main_menu", menu);
            particles = new GameObject("Particles").transform;
            particles.position = new Vector3(0, 0, 500);
            particles.gameObject.AddComponent<HideParticles>().With("_main_menu", menu);
            open = new GameObject("HowToPlayButton").AddComponent<SwitchScreen>().With("_from", menu).With("_to", how_to_play).With("_event_system", events).With("_initial_button", back);
            close = back.AddComponent<SwitchScreen>().With("_from", how_to_play).With("_to", menu).With("_event_system", events);
        });
        // The first frame wakes everything. The open button is then selected by hand, as if the
        // player had moved to it before pressing.
        Engine.Frame();
        events.SetSelectedGameObject(open.gameObject);
        open.OnSwitch();
        // Right after OnSwitch the sorting orders have swapped, the menu canvas is inactive, and
        // the back button holds the selection.
        Assert.Equal(Parameters.MAIN_MENU_BACK, menu.sortingOrder);
        Assert.False(menu.gameObject.activeSelf);
        Assert.Equal(Parameters.MAIN_MENU_FRONT, how_to_play.sortingOrder);
        Assert.True(how_to_play.gameObject.activeSelf);
        Assert.Same(back, events.currentSelectedGameObject);
        // The helpers that follow the menu canvas are checked only after a further frame. By then
        // the particles have moved from z 500 to −100 and the arcade texts are shown.
        Engine.Frame();
        Assert.Equal(Parameters.MAIN_MENU_BACK, character.sortingOrder);
        Assert.Equal(-100, particles.position.z);
        Assert.True(text_arcade.activeSelf);
        Assert.False(text.activeSelf);
        Assert.True(volume_text.activeSelf);

        // Closing has no initial button, so the selection ends empty. After a frame the character
        // is in front again and the particles are back at z 500.
        close.OnSwitch();
        Engine.Frame();
        Assert.Null(events.currentSelectedGameObject);
        Assert.Equal(Parameters.MAIN_MENU_FRONT, character.sortingOrder);
        Assert.Equal(500, particles.position.z);
    }

    /// <summary>Builds hover and selection buttons as the menus wire them; returns their labels.</summary>
    private static (EventSystem, TextMeshProUGUI hover, TextMeshProUGUI hover_back, TextMeshProUGUI start, TextMeshProUGUI volume) Buttons()
    {
        (EventSystem, TextMeshProUGUI, TextMeshProUGUI, TextMeshProUGUI, TextMeshProUGUI) parts = default;
        // Each label sits on its own game object and has its name as its text. Start is a
        // main-menu button flagged as selected, and Volume is a plain selectable button. The
        // closing frame wakes them, so callers get their starting state.
        Engine.Build(() =>
        {
            var events = new GameObject("EventSystem").AddComponent<EventSystem>();
            TextMeshProUGUI Label(string text)
            {
                var label = new GameObject(text).AddComponent<TextMeshProUGUI>();
                label.text = text;
                return label;
            }
            parts = (events, Label("Play"), Label("Back"), Label("Start"), Label("Volume"));
            parts.Item2.gameObject.AddComponent<ButtonHover>().With("_button_text_mesh_pro", parts.Item2);
            parts.Item3.gameObject.AddComponent<ButtonHoverBack>().With("_button_text_mesh_pro", parts.Item3);
            parts.Item4.gameObject.AddComponent<ButtonSelect>().With("_event_system", events).With("_button_text_mesh_pro", parts.Item4)
                .With("_main_menu_button", true).With("_selected", true);
            parts.Item5.gameObject.AddComponent<ButtonSelect>().With("_event_system", events).With("_button_text_mesh_pro", parts.Item5);
        });
        Engine.Frame();
        return parts;
    }

    [Fact]
    public void ButtonsMarkTheHoveredAndTheSelectedLabel()
    {
        var (events, hover, hover_back, start, volume) = Buttons();
        // Hovering marks ButtonHover by prefixing > and ButtonHoverBack by colouring it
        // CALTEVIO_RED. Pointer exit restores the plain text or white.
        hover.GetComponent<ButtonHover>().OnPointerEnter(new PointerEventData());
        Assert.Equal(">Play", hover.text);
        hover.GetComponent<ButtonHover>().OnPointerExit(new PointerEventData());
        Assert.Equal("Play", hover.text);
        hover_back.GetComponent<ButtonHoverBack>().OnPointerEnter(new PointerEventData());
        Assert.Equal(Parameters.CALTEVIO_RED, hover_back.color);
        hover_back.GetComponent<ButtonHoverBack>().OnPointerExit(new PointerEventData());
        Assert.Equal(Color.white, hover_back.color);

        // Off arcade nothing starts selected, even though Start is flagged as selected; the next
        // test covers arcade.
        Assert.Null(events.currentSelectedGameObject);
        // Selecting Start marks it with > and selecting another object removes the mark. Volume,
        // not a main-menu button, turns red instead and goes back to white when the selection is
        // cleared with null.
        events.SetSelectedGameObject(start.gameObject);
        Assert.Equal(">Start", start.text);
        events.SetSelectedGameObject(volume.gameObject);
        Assert.Equal("Start", start.text);
        Assert.Equal(Parameters.CALTEVIO_RED, volume.color);
        events.SetSelectedGameObject(null);
        Assert.Equal(Color.white, volume.color);
    }

    [Fact]
    public void OnArcadeTheMarkedButtonStartsSelected()
    {
        Parameters.ARCADE = true;
        var (events, _, _, start, _) = Buttons();
        // With ARCADE on before the build, the flagged Start button is already selected and marked
        // after the first frame.
        Assert.Same(start.gameObject, events.currentSelectedGameObject);
        Assert.Equal(">Start", start.text);
    }

    [Fact]
    public void TheStartButtonFadesTheMusicOutBeforeTheLevelLoads()
    {
        Engine.LoadScene(nameof(Program.MainMenu));
        Engine.Frame();
        // Time is frozen first, so the assert after LoadScene shows that starting the level sets
        // timeScale back to 1.
        Time.timeScale = 0;
        var start = Engine.Find<SwitchScene>();
        start.LoadScene();
        Assert.Equal(1, Time.timeScale);
        // The menu canvas is hidden and the fade-out flag set at once, but the scene waits for
        // _waitTime. At 0.1 s short it is still the menu, and 0.1 s later it is the tutorial.
        Assert.Equal(0, Engine.Find<CanvasGroup>("MainMenuCanvas").alpha);
        Assert.True(start._animator.GetBool(Parameters.FADE_OUT));
        Engine.Seconds(start._waitTime - 0.1f);
        Assert.Equal(Parameters.MAIN_MENU, Engine.ActiveScene);
        Engine.Seconds(0.2f);
        Assert.Equal(nameof(Program.Tutorial), Engine.ActiveScene);

        SwitchScene menu_button = null;
        // A hand-built SwitchScene that names the main menu loads it after a single frame, without
        // waiting _waitTime.
        Engine.Build(() => menu_button = new GameObject("MenuButton").AddComponent<SwitchScene>().With("_scene_name", Parameters.MAIN_MENU));
        menu_button.LoadScene();
        Engine.Frame();
        Assert.Equal(Parameters.MAIN_MENU, Engine.ActiveScene);
    }

    [Fact]
    public void QuitAndTheArcadeIdleTimeoutEndTheGame()
    {
        Engine.Build(() => new GameObject("Quit").AddComponent<QuitGame>());
        // Quitting is observed through Application.quitRequested.
        Engine.Find<QuitGame>().QuitTheGame();
        Assert.True(Application.quitRequested);

        // The first assert below needs Reset to clear the quit request from the first half.
        Engine.Reset();
        Parameters.ARCADE = true;
        Engine.Build(() => new GameObject("TimeOut").AddComponent<TimeOut>());
        // With timeScale at 0, as while paused, the idle timeout must still run out.
        Time.timeScale = 0;
        Tap(KeyCode.Space);
        // The axis input at TIMEOUT − 10 s restarts the count. Another TIMEOUT − 10 s leaves 10 s
        // to go, so there is no quit yet, and 11 s more passes the limit.
        Engine.Seconds(Parameters.TIMEOUT - 10);
        Input.SetAxis(Parameters.HORIZONTAL, -1);
        Engine.Frame();
        Input.SetAxis(Parameters.HORIZONTAL, 0);
        Engine.Seconds(Parameters.TIMEOUT - 10);
        Assert.False(Application.quitRequested);
        Engine.Seconds(11);
        Assert.True(Application.quitRequested);
    }

    /// <summary>Builds the pause menu as the level wires it, with the resume or the retry key; returns its canvas.</summary>
    private static Canvas PauseMenu(bool retry)
    {
        // The pause canvas starts inactive and the Pause object's CanvasGroup starts at alpha 0.
        // The retry flag picks RetryEnter, which reloads the tutorial, or ResumeEnter as the
        // Return handler.
        Canvas canvas = null;
        Engine.Build(() =>
        {
            canvas = new GameObject("PauseMenu").AddComponent<Canvas>();
            canvas.gameObject.SetActive(false);
            var pause = new GameObject("Pause");
            var group = pause.AddComponent<CanvasGroup>();
            group.alpha = 0;
            pause.AddComponent<Pause>().With("_pause_menu", canvas);
            if (retry)
            {
                pause.AddComponent<RetryEnter>().With("_scene_name", nameof(Program.Tutorial)).With("_canvas", canvas).With("_canvas_group", group);
            }
            else
            {
                pause.AddComponent<ResumeEnter>().With("_pause_menu", canvas).With("_canvas_group", group);
            }
        });
        return canvas;
    }

    [Fact]
    public void EscapePausesAndReturnOrTheResumeButtonGoesOn()
    {
        Parameters.ARCADE = true;
        var pause = PauseMenu(false);
        var group = Engine.Find<CanvasGroup>("Pause");
        var hints = new[] { new GameObject("PauseEnter"), new GameObject("WinEnter"), new GameObject("EndEnter") };
        Engine.Build(() => new GameObject("Hints").AddComponent<HideOnArcade>()
            .With("_enter_text_pause", hints[0]).With("_enter_text_win", hints[1]).With("_enter_text_end", hints[2]));
        // Return before any pause changes nothing: the canvas keeps order 0. In arcade mode,
        // HideOnArcade has deactivated all three Enter hints.
        Tap(KeyCode.Return);
        Assert.Equal(0, pause.sortingOrder);
        Assert.All(hints, hint => Assert.False(hint.activeSelf));

        // Escape opens the pause: the canvas is active and in front at GAME_FRONT, time is frozen
        // and the group is shown. Return then resumes: time runs, the order drops back to 0 and
        // the group is hidden.
        Tap(KeyCode.Escape);
        Assert.True(pause.gameObject.activeSelf);
        Assert.Equal(Parameters.GAME_FRONT, pause.sortingOrder);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, group.alpha);
        Tap(KeyCode.Return);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, pause.sortingOrder);
        Assert.Equal(0, group.alpha);

        // Ending the pause through EndPause also deactivates the canvas and leaves the group
        // non-interactive.
        Tap(KeyCode.Escape);
        Engine.Find<Pause>().EndPause();
        Assert.False(pause.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(group.interactable);
    }

    [Fact]
    public void ThePauseDoesNotOpenOverTheFrozenEndScreen()
    {
        var pause = PauseMenu(false);
        // A timeScale of 0 with no pause open stands for the frozen end screen, over which Escape
        // must not open the pause.
        Time.timeScale = 0;
        Tap(KeyCode.Escape);
        Assert.False(pause.gameObject.activeSelf);
    }

    [Fact]
    public void ReturnRetriesTheLevelOnlyWhilePaused()
    {
        Level();
        // The run is started with Touch("Start") before the pause menu is built. Return outside a
        // pause must leave the retry handler in place, which its true value shows.
        Touch("Start");
        PauseMenu(true);
        var retry = Engine.Find<RetryEnter>();
        Tap(KeyCode.Return);
        Assert.True(retry);
        Tap(KeyCode.Escape);
        // Escape then Return reloads the tutorial, which destroys the handler, so it converts to
        // false. Time runs again.
        Tap(KeyCode.Return);
        Assert.False(retry);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(nameof(Program.Tutorial), Engine.ActiveScene);
        // A second after the reload the timer is still 0 and shows Parameters.TIME, so the
        // reloaded level does not start timing by itself.
        Engine.Seconds(1);
        Assert.Equal(0, Timer.GetTimeSeconds());
        Assert.Equal(Parameters.TIME, Engine.Find<TextMeshProUGUI>("Timer").text);
    }
}
