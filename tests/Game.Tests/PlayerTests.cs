/*
 * Drives the player through simulated key presses and engine time, then checks running, jumping,
 * gravity turns, the camera, free look, death by spikes and the enemy's attack cycle. Each test
 * builds or loads the level and steps the engine by frames or seconds. It then asserts on the
 * body's velocity, scale and rotation, the animator's booleans, Physics2D.gravity and the settings
 * fields. The FreeLook, GameOver and Enemy helpers build the objects the level wires to the player
 * inside Engine.Build, and return them so the tests can inspect them.
 */
using System;
using UnityEngine;
using static Program;
using UnityEngine.Rendering;
using Xunit;

/// <summary>Running, jumping, gravity, the camera and death, on the level's player.</summary>
public class PlayerTests : GameTest
{
    /// <summary>
    /// Rounds the z rotation to whole degrees and folds 360 back to 0, so a body turned to 359.7
    /// degrees reads 0 and the gravity tests can compare against 0, 90, 180 or 270.
    /// </summary>
    private static float Angle(Rigidbody2D body) => MathF.Round(body.transform.rotation.eulerAngles.z) % 360;

    [Fact]
    public void KeysRunTurnAndJumpAndALandingAfterStandingCallsOnLanding()
    {
        var body = Level();
        var animator = body.GetComponent<Animator>();
        Input.Press(KeyCode.D);
        Engine.Seconds(0.2f);
        Assert.True(body.velocity.x > 5);
        // localScale.x carries the facing: 1 after running right, -1 after running left.
        Assert.Equal(1, body.transform.localScale.x);
        Input.Release(KeyCode.D);
        Input.Press(KeyCode.A);
        Engine.Seconds(0.2f);
        Assert.True(body.velocity.x < -5);
        Assert.Equal(-1, body.transform.localScale.x);
        Input.Release(KeyCode.A);

        // Zeroing the velocity first means the vertical speed read after the jump comes only from
        // the jump.
        body.velocity = Vector2.zero;
        Input.Press(KeyCode.W);
        Engine.Seconds(0.04f);
        // One fixed step of JUMP_FORCE is expected, so the jump speed equals JUMP_FORCE times
        // fixedDeltaTime, compared to one decimal place.
        Assert.Equal(Parameters.JUMP_FORCE * Time.fixedDeltaTime, body.velocity.y, 1);
        // Once lifted, the animator reports jumping; lowering the player and running a single
        // frame clears it, which is the landing path.
        Lift(2);
        Engine.Seconds(0.1f);
        Assert.True(animator.GetBool(Parameters.IS_JUMPING));
        Lift(-2);
        Engine.Frame();
        Assert.False(animator.GetBool(Parameters.IS_JUMPING));

        // A second contact within 0.25 s does not fire the land event.
        Input.Release(KeyCode.W);
        Lift(2);
        Engine.Seconds(0.04f);
        Lift(-2);
        Engine.Frame();
        Assert.True(animator.GetBool(Parameters.IS_JUMPING));
    }

    [Fact]
    public void UnderEachGravityTheMoveAndJumpKeysActAlongThatFloor()
    {
        var body = Level();
        var gravity = body.GetComponent<GravitySwitch>();
        // Each row pairs a gravity direction with three things: the key that should run along that
        // floor, the direction the run should go, and the key that jumps away from the floor.
        // Under upward gravity the jump key is S, and under sideways gravity the move key is W.
        var cases = new (Vector2 down, KeyCode move, Vector2 forward, KeyCode jump)[]
        {
            (gravity._down, KeyCode.D, new Vector2(1, 0), KeyCode.W),
            (gravity._up, KeyCode.D, new Vector2(1, 0), KeyCode.S),
            (gravity._left, KeyCode.W, new Vector2(0, 1), KeyCode.D),
            (gravity._right, KeyCode.W, new Vector2(0, 1), KeyCode.A),
        };
        foreach (var (down, move, forward, jump) in cases)
        {
            gravity.ChangeGravity(true, down);
            // The 0.3 s wait lets the turn settle before the velocity is cleared and the run is
            // measured.
            Engine.Seconds(0.3f);
            body.velocity = Vector2.zero;
            Input.Press(move);
            Engine.Seconds(0.2f);
            Input.Release(move);
            Assert.True(Vector2.Dot(body.velocity, forward) > 5, $"{move} under {down}");
            // Running must stay along the floor, so the speed component along gravity stays under
            // 0.1.
            Assert.True(Math.Abs(Vector2.Dot(body.velocity, down.normalized)) < 0.1f, $"{move} under {down}");
            Engine.Seconds(0.3f);
            body.velocity = Vector2.zero;
            Input.Press(jump);
            Engine.Seconds(0.04f);
            Input.Release(jump);
            // A dot product with the gravity direction below -5 means the jump pushed against
            // gravity.
            Assert.True(Vector2.Dot(body.velocity, down.normalized) < -5, $"{jump} under {down}");
        }
    }

    [Fact]
    public void ArrowKeysTurnGravityAndThePlayerOncePerJump()
    {
        var body = Level();
        // Each arrow both sets the gravity vector and turns the body toward it: up gives (0, 9.81)
        // and 180 degrees, and left gives (-9.81, 0) and 270 degrees.
        Tap(KeyCode.UpArrow);
        Assert.Equal(new Vector2(0, 9.81f), Physics2D.gravity);
        Assert.Equal(180, Angle(body));
        Tap(KeyCode.DownArrow);
        Assert.Equal(0, Angle(body));
        Tap(KeyCode.LeftArrow);
        Assert.Equal(new Vector2(-9.81f, 0), Physics2D.gravity);
        Assert.Equal(270, Angle(body));
        // Gravity goes back to down before each sideways turn, so each case starts from the normal
        // floor; right ends at 90 degrees.
        Tap(KeyCode.DownArrow);
        Tap(KeyCode.RightArrow);
        Assert.Equal(90, Angle(body));
        Tap(KeyCode.DownArrow);

        // In the air one change per jump; the ground re-arms it.
        Lift(2);
        // Only the first arrow in the air counts: after UpArrow, LeftArrow leaves gravity pointing
        // up.
        Tap(KeyCode.UpArrow);
        Tap(KeyCode.LeftArrow);
        Assert.Equal(new Vector2(0, 9.81f), Physics2D.gravity);
        Lift(-2);
        // A frame back on the ground re-arms the turn, so the next LeftArrow takes effect.
        Engine.Frame();
        Tap(KeyCode.LeftArrow);
        Assert.Equal(new Vector2(-9.81f, 0), Physics2D.gravity);

        // With the limit lifted, both taps in the air apply and the last one, RightArrow, wins.
        SettingsManager.GetInstance().No_gravity_change_limit = true;
        Lift(2);
        Tap(KeyCode.UpArrow);
        Tap(KeyCode.RightArrow);
        Assert.Equal(new Vector2(9.81f, 0), Physics2D.gravity);
    }

    [Fact]
    public void SwappedControlsTurnGravityWithWasdAndNotTheArrows()
    {
        // The setting is set before the level is built; with it, the arrows leave gravity alone
        // and A turns it left.
        SettingsManager.GetInstance().Controls_swapped = true;
        Level();
        Tap(KeyCode.LeftArrow);
        Assert.Equal(new Vector2(0, -9.81f), Physics2D.gravity);
        Tap(KeyCode.A);
        Assert.Equal(new Vector2(-9.81f, 0), Physics2D.gravity);
    }

    [Fact]
    public void TheCameraStartsAtTheCheckpointAndFollowsThePlayer()
    {
        // The camera is expected at the stored checkpoint on load, then within 0.01 of the
        // player's start position after two seconds of following.
        SettingsManager.GetInstance().Current_checkpoint = new Vector2(3, 4);
        Engine.LoadScene(nameof(Program.Tutorial));
        var camera = Named("Camera").transform;
        Assert.Equal(new Vector2(3, 4), (Vector2)camera.position);
        Engine.Seconds(2);
        Assert.True(Vector2.Distance(camera.position, Parameters.PLAYER_START_POS) < 0.01f);
    }

    /// <summary>Adds free look to the level's camera and a hint shown when camera mode is enabled; returns the camera mode canvas.</summary>
    private static Canvas FreeLook(Rigidbody2D body, out GameObject hint)
    {
        // The locals are filled inside the build callback, and the out parameter is assigned
        // afterwards, because a lambda cannot use an out parameter.
        Canvas canvas = null;
        GameObject shown = null;
        Engine.Build(() =>
        {
            canvas = new GameObject("CameraModeCanvas").AddComponent<Canvas>();
            Named("Camera").AddComponent<CameraMode>().With("_controller", body.GetComponent<CharacterController2D>()).With("_canvas", canvas);
            shown = new GameObject("Hint");
            // The hint starts hidden, so finding it active later shows ShowInCameraModeEnabled
            // turned it on.
            shown.SetActive(false);
            new GameObject("ShowHint").AddComponent<ShowInCameraModeEnabled>().With("_object", shown);
        });
        Engine.Frame();
        hint = shown;
        return canvas;
    }

    [Fact]
    public void FreeLookPausesFollowingMovementAndGravityAndPansInsideTheBounds()
    {
        SettingsManager.GetInstance().Camera_mode_enabled = true;
        var body = Level();
        var canvas = FreeLook(body, out var hint);
        var camera = Named("Camera").transform;
        // With Camera_mode_enabled set before the level loads, the hint shows.
        Assert.True(hint.activeSelf);
        // LeftShift pressed in the air does not enter camera mode; pressed on the ground, it does.
        Lift(2);
        Tap(KeyCode.LeftShift);
        Assert.False(Parameters.CAMERA_MODE);
        Lift(-2);
        Engine.Frame();
        Tap(KeyCode.LeftShift);
        Assert.True(Parameters.CAMERA_MODE);

        // In camera mode the right arrow pans the camera CAMERA_MODE_SPEED units a second. The
        // same arrow no longer turns gravity, and D no longer moves the player.
        var x = camera.position.x;
        Input.Press(KeyCode.RightArrow);
        Input.Press(KeyCode.D);
        Engine.Seconds(1);
        Assert.True(canvas.gameObject.activeSelf);
        Assert.Equal(x + Parameters.CAMERA_MODE_SPEED, camera.position.x, 1);
        Assert.Equal(new Vector2(0, -9.81f), Physics2D.gravity);
        Assert.True(Math.Abs(body.velocity.x) < 0.01f);
        // A camera placed at x 80 stays there after a frame, so 80 lies inside the pan bounds.
        camera.position = new Vector3(80, 0, -10);
        Engine.Frame();
        Assert.Equal(80, camera.position.x);
        Input.Release(KeyCode.RightArrow);
        Input.Release(KeyCode.D);

        // Leaving camera mode hides its canvas, and the camera resumes following, dropping below x
        // 70 within a second.
        Tap(KeyCode.LeftShift);
        Engine.Seconds(1);
        Assert.False(canvas.gameObject.activeSelf);
        Assert.True(camera.position.x < 70);
    }

    [Fact]
    public void FreeLookStaysOffUnlessEnabledInTheSettings()
    {
        // Without the setting, LeftShift never starts camera mode and the hint stays hidden.
        var body = Level();
        var canvas = FreeLook(body, out var hint);
        Tap(KeyCode.LeftShift);
        Assert.False(Parameters.CAMERA_MODE);
        Assert.False(hint.activeSelf);
    }

    /// <summary>Gives the player the game-over canvas that the level wires to it; returns it.</summary>
    private static GameObject GameOver(CharacterController2D controller)
    {
        GameObject game_over = null;
        Engine.Build(() =>
        {
            // The screen starts inactive at alpha 0, so finding it active at alpha 1 later shows
            // the controller faded it in.
            game_over = new GameObject("GameOver");
            var group = game_over.AddComponent<CanvasGroup>();
            group.alpha = 0;
            controller.With("_game_over", game_over.AddComponent<Canvas>()).With("_canvas_group", group);
            game_over.SetActive(false);
        });
        return game_over;
    }

    [Fact]
    public void SpikesFreezeThePlayerThenStopTimeAndShowGameOver()
    {
        var body = Level();
        var controller = body.GetComponent<CharacterController2D>();
        var game_over = GameOver(controller);
        var gravity = body.GetComponent<GravitySwitch>();
        // Gravity is turned up first so the test can check that death puts it back to (0, -9.81).
        gravity.ChangeGravity(true, gravity._up);
        body.velocity = new Vector2(5, 5);
        // The collision is sent straight to the player with an object tagged SPIKES. Death freezes
        // the controller, sets IS_DEAD and clears the velocity at once.
        body.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("Spikes") { tag = Parameters.SPIKES }));
        Assert.True(controller.GetFreeze());
        Assert.True(body.GetComponent<Animator>().GetBool(Parameters.IS_DEAD));
        Assert.Equal(Vector2.zero, body.velocity);
        // The game-over screen appears between 0.9 and 1.1 s after death, and time stops.
        Engine.Seconds(0.9f);
        Assert.False(game_over.activeSelf);
        Engine.Seconds(0.2f);
        Assert.True(game_over.activeSelf);
        Assert.Equal(1, game_over.GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector2(0, -9.81f), Physics2D.gravity);
    }

    /// <summary>Builds an enemy three units below the player, as the level wires it.</summary>
    private static (Animator animator, GameObject attack, GameObject hitbox, Volume bloom) Enemy()
    {
        (Animator, GameObject, GameObject, Volume) parts = default;
        Engine.Build(() =>
        {
            // The enemy sits three units below the player's start, inside its attack distance of
            // 5, so it starts an attack right away.
            var position = (Vector3)Parameters.PLAYER_START_POS - new Vector3(0, 3, 0);
            var attack = new GameObject("Attack");
            attack.transform.position = position;
            var hitbox = new GameObject("Hitbox");
            hitbox.AddComponent<KillAoE>();
            var enemy = new GameObject("Enemy");
            enemy.transform.position = position;
            parts = (enemy.AddComponent<Animator>(), attack, hitbox, new GameObject("Bloom").AddComponent<Volume>());
            // The times are in seconds: 0.5 to charge, 1 for the animation, 0.6 for the damage
            // field, 0.2 of damage delay and a 1 s pause after the attack.
            enemy.AddComponent<EnemyAI>().With("_animator", parts.Item1).With("_attack_distance_threshold", 5).With("_attack_animation", attack)
                .With("_attack_collider", hitbox).With("_charge_up_animation_time", 0.5).With("_attack_animation_duration", 1)
                .With("_attack_damage_field_duration", 0.6).With("_attack_damage_delay", 0.2).With("_delay_after_attack", 1).With("_Volume", parts.Item4);
        });
        return parts;
    }

    [Fact]
    public void TheEnemyChargesAttacksTowardThePlayerAndItsHitboxKills()
    {
        var body = Level();
        var game_over = GameOver(body.GetComponent<CharacterController2D>());
        var (animator, attack, hitbox, bloom) = Enemy();
        Engine.Frame();
        // One frame in, ATTACK is set while the attack object is still hidden; the object appears
        // after the 0.5 s charge.
        Assert.True(animator.GetBool(Parameters.ATTACK));
        Assert.False(attack.activeSelf);
        Engine.Seconds(0.5f);
        Assert.True(attack.activeSelf);
        // The attack turns to 90 degrees, pointing up at the player above the enemy.
        Assert.Equal(90, MathF.Round(attack.transform.rotation.eulerAngles.z));
        Assert.False(hitbox.activeSelf);
        // By 0.8 s the hitbox is active and turned the same way, and the bloom volume has weight.
        Engine.Seconds(0.3f);
        Assert.True(hitbox.activeSelf);
        Assert.Equal(90, MathF.Round(hitbox.transform.rotation.eulerAngles.z));
        Assert.True(bloom.weight > 0);
        // Touching the hitbox kills the player, and the game-over screen is up 1.1 s later.
        Touch("Hitbox");
        Engine.Seconds(1.1f);
        Assert.True(game_over.activeSelf);
    }

    [Fact]
    public void TheEnemyWaitsOutItsCooldownBeforeTheNextAttack()
    {
        Level();
        var (animator, attack, hitbox, _) = Enemy();
        Engine.Seconds(0.6f);
        // ATTACK is cleared by hand, so finding it true later shows that a new attack set it.
        animator.SetBool(Parameters.ATTACK, false);
        Engine.Seconds(1f);
        // At 1.6 s the attack and the hitbox are hidden again and turned back to 0 degrees.
        Assert.False(attack.activeSelf);
        Assert.False(hitbox.activeSelf);
        Assert.Equal(0, MathF.Round(attack.transform.rotation.eulerAngles.z));
        Assert.Equal(0, MathF.Round(hitbox.transform.rotation.eulerAngles.z));
        // The next attack starts between 2.4 and 2.7 s. That window brackets 2.5 s, the sum of the
        // 0.5 s charge, the 1 s animation and the 1 s pause.
        Engine.Seconds(0.8f);
        Assert.False(animator.GetBool(Parameters.ATTACK));
        Engine.Seconds(0.3f);
        Assert.True(animator.GetBool(Parameters.ATTACK));
    }
}
