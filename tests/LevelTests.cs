using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : SceneTest
{
    // The allocation scene: the player with its setup, health bar and stats object, after its first frame.
    static PlayerSetup Setup()
    {
        // The camera is tagged MainCamera, as in the other tests that build a health bar or a rock
        // bar and compare it with Camera.main.
        MainCamera();
        // Body gives the player a 1 x 1 box collider at the origin. Fill then gives every empty
        // public GameObject and UI field its own object, which supplies the buttons, texts and
        // background image the tests click and read.
        PlayerSetup setup = Body("Player", 0, tag: "Player", script: typeof(PlayerSetup));
        setup.gameObject.AddComponent<Animator>();
        Fill(setup);
        // Fill sets only GameObject and UnityEngine.UI fields, so the health bar is created,
        // filled and pointed at the player's transform by hand.
        setup.healthBarUI = Add<HealthBarUI>("HealthBar");
        Fill(setup.healthBarUI);
        setup.healthBarUI.playerTransform = setup.transform;
        Add<PlayerStats>("PlayerStats");
        Engine.RunFrame(0.1f);
        return setup;
    }

    /// <summary>
    /// The stub's UnityEvent calls its listeners at once, so each effect of a click can be checked
    /// as soon as Click returns.
    /// </summary>
    static void Click(UnityEngine.UI.Button button, int times)
    {
        for (int i = 0; i < times; i++)
        {
            button.onClick.Invoke();
        }
    }

    [Fact]
    public void RaceStart()
    {
        // The line at x = 2 covers 1.5 to 2.5 and the player at the origin covers -0.5 to 0.5, so
        // they do not touch and the countdown text must stay hidden.
        StartLine line = Body("StartLine", 2, script: typeof(StartLine));
        Fill(line);
        GameObject player = Body("Player", 0, tag: "Player");
        Engine.RunFrame(0.1f);
        Assert.False(line.timerText.gameObject.activeSelf);

        // At x = 1.5 the player's box spans 1 to 2 and overlaps the line. The text must then read
        // 3 and drop by one after each ten-frame second.
        player.transform.position = new Vector3(1.5f, 0, 0);
        Engine.RunFrame(0.1f);
        Assert.True(line.timerText.gameObject.activeSelf);
        Assert.Equal("3", line.timerText.text);
        Run(1);
        Assert.Equal("2", line.timerText.text);
        Run(1);
        Assert.Equal("1", line.timerText.text);
        // Unity's overloaded == makes a destroyed object equal null. That is how the test checks
        // that balok exists during the count and is gone after the third second.
        Assert.True(line.balok != null);
        Run(1);
        Assert.True(line.balok == null);
        Assert.False(line.timerText.gameObject.activeSelf);
    }

    [Fact]
    public void EnemyRunner()
    {
        // Run(2) is twenty 0.1 s frames. The expected x of 14, to three decimal places, is 7 units
        // a second from the origin, with no input or other object.
        EnemyMovement enemy = Add<EnemyMovement>("Enemy");
        Run(2);
        Assert.Equal(14, enemy.transform.position.x, 3);
    }

    /// <summary>
    /// Each row pairs a finish-line script with the PlayerPrefs key it must set to 1 when the
    /// player wins.
    /// </summary>
    [Theory]
    [InlineData(typeof(FinishLine), "Scene1Completed")]
    [InlineData(typeof(FinishLine2), "Scene2Completed")]
    [InlineData(typeof(FinishLine3), "Scene3Completed")]
    [InlineData(typeof(FinishLine4), "Scene4Completed")]
    [InlineData(typeof(FinishLine5), "Scene5Completed")]
    public void RaceFinish(Type finishType, string completed)
    {
        // dynamic lets one body read the player, winPanel and losePanel fields by the same names
        // on each of the five types.
        dynamic finish = Body("FinishLine", 10, script: finishType);
        Fill(finish);
        GameObject enemy = Body("Enemy", 0, tag: "enemy");
        // The player is placed at y = 3, spanning 2.5 to 3.5, so it touches neither the enemy at
        // the origin nor the line until it is moved.
        finish.player = Body("Player", 0, 3, "Player");
        Engine.RunFrame(0.1f);
        Assert.False(finish.winPanel.activeSelf || finish.losePanel.activeSelf);

        // The enemy reaches the line first, which must show the lose panel and set timeScale to 0.
        enemy.transform.position = new Vector3(10, 0, 0);
        Engine.RunFrame(0.1f);
        Assert.True(finish.losePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);

        // timeScale is put back to 1 before the player reaches the line, so the win case is
        // checked with time running again.
        Time.timeScale = 1;
        finish.player.transform.position = new Vector3(10, 0, 0);
        Engine.RunFrame(0.1f);
        Assert.True(finish.winPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt(completed, 0));
    }

    [Fact]
    public void LevelTimer()
    {
        // startTime is set before any frame. After a full second the start panel is still up and
        // the fail panel down, so the count must not begin until StartTimer.
        CountDownTimer timer = Add<CountDownTimer>("Timer");
        Fill(timer);
        timer.startTime = 2;
        Run(1);
        Assert.False(timer.failPanel.activeSelf);
        Assert.True(timer.startPanel.activeSelf);

        timer.StartTimer();
        Assert.False(timer.startPanel.activeSelf);
        // The expected texts fit the seconds left rounded up. At 0.5 s elapsed, 1.5 s are left and
        // show 2; at 1.5 s, 0.5 s show 1; and at 2.5 s the text shows 0.
        Run(0.5f);
        Assert.Equal("Time: 2", timer.timerText.text);
        Run(1);
        Assert.Equal("Time: 1", timer.timerText.text);
        Assert.False(timer.failPanel.activeSelf);
        // When time runs out, the fail panel must appear and timeScale must drop to 0.
        Run(1);
        Assert.Equal("Time: 0", timer.timerText.text);
        Assert.True(timer.failPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void LevelMovement()
    {
        // Holding D for ten frames is expected to move the player 2 units, the Speed stored just
        // above. It must also set IsRunningRight and keep localScale.x at 1.
        PlayerPrefs.SetInt("Speed", 2);
        PlayerMovement movement = Add<PlayerMovement>("Player");
        Animator animator = movement.gameObject.AddComponent<Animator>();
        Input.SetKey(KeyCode.D, true);
        Run(1);
        Assert.Equal(2, movement.transform.position.x, 3);
        Assert.True(animator.GetBool("IsRunningRight"));
        Assert.Equal(1, movement.transform.localScale.x);

        // After one idle second, MoveLeft for half a second brings x from 2 back to 1, again 2
        // units a second. The player must then run left only and flip to localScale.x = -1.
        Input.SetKey(KeyCode.D, false);
        Run(1);
        movement.MoveLeft();
        Run(0.5f);
        Assert.Equal(1, movement.transform.position.x, 3);
        Assert.True(animator.GetBool("IsRunningLeft") && !animator.GetBool("IsRunningRight"));
        Assert.Equal(-1, movement.transform.localScale.x);
    }

    [Fact]
    public void PlayerMovementRules()
    {
        PlayerMovement movement = Add<PlayerMovement>("Player");
        movement.gameObject.AddComponent<Animator>();
        // With all four keys held, the expected result is (-0.7071, 0.7071) after one second. So
        // only up and left take effect, and the move has length 1: each axis gets 1/√2 ≈ 0.7071.
        KeyCode[] keys = { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D };
        Array.ForEach(keys, key => Input.SetKey(key, true));
        Run(1);
        Assert.Equal(-0.7071f, movement.transform.position.x, 3);
        Assert.Equal(0.7071f, movement.transform.position.y, 3);

        // With the keys released, x must not change. One MoveRight call then keeps moving the
        // player for the whole next second: -0.7071 + 1 = 0.2929.
        Array.ForEach(keys, key => Input.SetKey(key, false));
        Run(1);
        Assert.Equal(-0.7071f, movement.transform.position.x, 3);
        movement.MoveRight();
        Run(1);
        Assert.Equal(0.2929f, movement.transform.position.x, 3);

        // W and D are held for one frame, then W alone is released. y must not change over the
        // next second while D is still held.
        Input.SetKey(KeyCode.W, true);
        Input.SetKey(KeyCode.D, true);
        Engine.RunFrame(0.1f);
        Input.SetKey(KeyCode.W, false);
        float y = movement.transform.position.y;
        Run(1);
        Assert.Equal(y, movement.transform.position.y);
    }

    [Fact]
    public void FacingAndPunch()
    {
        // The player stands at x = 5 with attackDistance 2. One frame with the left arrow held
        // must turn it left, so the hitbox appears at 5 - 2 = 3.
        PlayerController controller = Add<PlayerController>("Player", 5);
        controller.attackDistance = 2;
        controller.meleeAttackPrefab = new GameObject("Hitbox") { tag = "Hitbox" };
        Input.SetKey(KeyCode.LeftArrow, true);
        Engine.RunFrame(0.1f);
        controller.Punch();
        // Unity's FindGameObjectWithTag returns only active objects. Turning off the tagged
        // template after Punch leaves the hitbox that Punch placed as the one found.
        controller.meleeAttackPrefab.SetActive(false);

        Assert.Equal(new Vector3(3, 0, 0), GameObject.FindGameObjectWithTag("Hitbox").transform.position);
    }

    [Fact]
    public void StatAllocation()
    {
        // Clicks spend 2 + 3 + 1 = 6 points and leave 4, so the scene must start with 10 points,
        // as PlayerSetupRules also shows.
        PlayerSetup setup = Setup();
        Click(setup.powerButton, 2);
        Click(setup.speedButton, 3);
        Click(setup.healthButton, 1);
        Assert.Equal("Points: 4", setup.pointsText.text);
        Assert.Equal("Speed: 3", setup.speedText.text);

        // Save must copy the three allocations into PlayerStats.Instance and hide the background
        // image and the save button.
        setup.saveButton.onClick.Invoke();
        Assert.Equal(new[] { 2, 3, 1 }, new[] { PlayerStats.Instance.power, PlayerStats.Instance.speed, PlayerStats.Instance.health });
        Assert.False(setup.backgroundImage.activeSelf || setup.saveButton.gameObject.activeSelf);
        // With 3 speed points the player covers 8 units in a second. In PlayerSetupRules, with
        // none, it covers 5, which fits 5 plus 1 per speed point.
        setup.MoveRight();
        Run(1);
        Assert.Equal(8, setup.transform.position.x, 3);
    }

    [Fact]
    public void PlayerSetupRules()
    {
        PlayerSetup setup = Setup();
        // Minus on a stat at 0 leaves the points at 10. Power stops at 10 once the points are
        // spent, so the eleventh power click and the speed click change nothing.
        Click(setup.powerMinusButton, 1);
        Assert.Equal("Points: 10", setup.pointsText.text);
        Click(setup.powerButton, 11);
        Click(setup.speedButton, 1);
        Assert.Equal("Power: 10", setup.powerText.text);
        Assert.Equal("Speed: 0", setup.speedText.text);
        Assert.Equal("Points: 0", setup.pointsText.text);

        // Before saving, MoveUp must leave the player in place with the background still shown.
        // After save, the same move, never called again, must carry it 5 units in a second.
        setup.MoveUp();
        Run(1);
        Assert.Equal(0, setup.transform.position.y);
        Assert.True(setup.backgroundImage.activeSelf);
        setup.saveButton.onClick.Invoke();
        Run(1);
        Assert.Equal(5, setup.transform.position.y, 3);

        // No FinishLine is in this scene, and TakeDamage(1) is expected to leave timeScale at 1.
        setup.TakeDamage(1);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AttackAndDamageInSetup()
    {
        PlayerSetup setup = Setup();
        // Three power points and two health points are saved before the attack.
        Click(setup.powerButton, 3);
        Click(setup.healthButton, 2);
        setup.saveButton.onClick.Invoke();
        // The hitbox template is placed at y = -50, far from the player and the rock, and its
        // collider is shrunk to 0.5 x 0.5.
        setup.meleeAttackPrefab = Body("Hitbox", 0, -50, script: typeof(MeleeAttack)).gameObject;
        setup.meleeAttackPrefab.GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        // The rock starts at 10 health, as BreakingRocks shows, so the expected 7 means the attack
        // dealt 3, the saved power. The single MoveLeft frame followed by StopMovement turns the
        // player toward the rock before Attack.
        Rock rock = Body("Rock", -1.6f, script: typeof(Rock));
        // With the player's collider at its feet, the ray meets the rock before the hitbox does.
        setup.GetComponent<BoxCollider2D>().offset = new Vector2(0, -1);
        setup.MoveLeft();
        Engine.RunFrame(0.1f);
        setup.StopMovement();
        setup.Attack();
        Engine.RunFrame(0.1f);
        Assert.Equal(7, rock.health);

        // The FinishLine supplies the lose panel. With 2 health points, the first damage leaves
        // the bar at 1 and the panel hidden; the second must show it and stop time.
        FinishLine finish = Add<FinishLine>("FinishLine", 40);
        Fill(finish);
        Engine.RunFrame(0.1f);
        setup.TakeDamage(1);
        Assert.Equal(1, setup.healthBarUI.healthBarSlider.value);
        Assert.False(finish.losePanel.activeSelf);
        setup.TakeDamage(1);
        Assert.True(finish.losePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void BreakingRocks()
    {
        MainCamera();
        // The rock's bar uses offset (0, 1). After one frame its slider must be at the main
        // camera's screen point for (3, 1, 0), with the rock's 10 health as its maximum.
        Rock rock = Body("Rock", 3, script: typeof(Rock));
        RockHealthUI bar = Add<RockHealthUI>("RockHealth");
        Fill(bar);
        bar.rock = rock;
        bar.offset = new Vector3(0, 1, 0);
        rock.healthUI = bar;
        Engine.RunFrame(0.1f);
        Assert.Equal(10, bar.healthSlider.maxValue);
        Assert.Equal(Camera.main.WorldToScreenPoint(new Vector3(3, 1, 0)), bar.healthSlider.transform.position);

        // The hitbox at 3.5 spans 3 to 4 and overlaps the rock's 2.5 to 3.5. Dealing 4 leaves 6,
        // and the hitbox must be destroyed by the hit.
        MeleeAttack hit = Body("Hitbox", 3.5f, script: typeof(MeleeAttack));
        hit.damage = 4;
        Engine.RunFrame(0.1f);
        Assert.Equal(6, bar.healthSlider.value);
        Assert.True(hit == null);

        // A second hit of 6 takes the remaining 6 health to 0, and both the rock and its slider
        // must be destroyed.
        Body("Hitbox", 2.5f, script: typeof(MeleeAttack)).damage = 6;
        Engine.RunFrame(0.1f);
        Assert.True(rock == null);
        Assert.True(bar.healthSlider == null);
    }

    [Fact]
    public void HazardAndMeleeRules()
    {
        // Health is stored as 3 before the enemy's SceneHealthManager is added.
        PlayerPrefs.SetInt("Health", 3);
        // The enemy stands on the hazard at the origin, yet its scene health must stay 3, so a
        // hazard is expected not to hurt an object tagged enemy.
        SceneHealthManager enemy = Body("Enemy", 0, tag: "enemy", script: typeof(SceneHealthManager));
        Body("Hazard", 0, script: typeof(Hazard));
        // This hitbox overlaps only a plain wall and must still be destroyed. The second hitbox,
        // dealing 2 to a rock with 1 health, must destroy the rock.
        MeleeAttack hit = Body("Hitbox", 5, script: typeof(MeleeAttack));
        Body("Wall", 5);
        Rock rock = Body("Rock", 10, script: typeof(Rock));
        rock.health = 1;
        Body("Hitbox", 10, script: typeof(MeleeAttack)).damage = 2;
        Engine.RunFrame(0.1f);

        Assert.Equal(3, enemy.healthScene);
        Assert.True(hit == null);
        Assert.True(rock == null);
    }

    [Fact]
    public void HazardsAndSceneHealth()
    {
        MainCamera();
        PlayerPrefs.SetInt("Health", 2);
        // With 2 stored health, the player at the origin does not yet touch the hazard at x = 3.
        SceneHealthManager health = Body("Player", 0, tag: "Player", script: typeof(SceneHealthManager));
        Fill(health);
        health.healthBarUI = Add<HealthBarUI>("HealthBar");
        Fill(health.healthBarUI);
        health.healthBarUI.playerTransform = health.transform;
        Body("Hazard", 3, script: typeof(Hazard));
        Engine.RunFrame(0.1f);
        Assert.Equal("Scene Health: 2", health.healthSceneText.text);

        // Stepping onto the hazard, off and onto it again makes two separate contacts. Together
        // they must take health from 2 to 0, empty the bar, show the lose panel and stop time.
        foreach (float x in new[] { 3f, 0f, 3f })
        {
            health.transform.position = new Vector3(x, 0, 0);
            Engine.RunFrame(0.1f);
        }
        Assert.Equal("Scene Health: 0", health.healthSceneText.text);
        Assert.Equal(0, health.healthBarUI.healthBarSlider.value);
        Assert.True(health.losePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void HealthBar()
    {
        MainCamera();
        PlayerPrefs.SetInt("Health", 4);
        // The player here has no collider. After the first frame the bar's maximum must equal the
        // 4 stored health.
        SceneHealthManager health = Add<SceneHealthManager>("Player", 2, 1);
        HealthBarUI bar = Add<HealthBarUI>("HealthBar");
        Fill(bar);
        bar.playerTransform = health.transform;
        bar.offset = new Vector3(0, 1, 0);
        health.healthBarUI = bar;
        Engine.RunFrame(0.1f);
        Assert.Equal(4, bar.healthBarSlider.maxValue);

        // healthScene is set directly and the player is moved. The next frame must show 3 on the
        // bar and place it at the screen point of (4, 1) plus the (0, 1) offset.
        health.healthScene = 3;
        health.transform.position = new Vector3(4, 1, 0);
        Engine.RunFrame(0.1f);
        Assert.Equal(3, bar.healthBarSlider.value);
        Assert.Equal(Camera.main.WorldToScreenPoint(new Vector3(4, 2, 0)), bar.healthBarSlider.transform.position);
    }

    [Fact]
    public void CameraFollowsPlayer()
    {
        // Nothing assigns the follower's target, so it must find this Player-tagged object, at (4,
        // 2), itself.
        Add<Camera>("Player", 4, 2, "Player");
        CameraFollow follow = Add<CameraFollow>("Main Camera");
        follow.cameraSpeed = 5;
        Engine.RunFrame(0.1f);
        // After one frame at speed 5 the camera is only partway to x = 4. After five more seconds
        // it must sit exactly at the player, keeping z = -10.
        Assert.InRange(follow.transform.position.x, 0.5f, 3.5f);
        Run(5);
        Assert.Equal(new Vector3(4, 2, -10), follow.transform.position);
    }

    [Fact]
    public void Doors()
    {
        // The door at x = 3 and the player at the origin do not touch, so the interact button
        // stays hidden until the player steps onto the door.
        DoorInteraction door = Body("Door", 3, script: typeof(DoorInteraction));
        Fill(door);
        door.sceneToLoad = "2";
        GameObject player = Body("Player", 0, tag: "Player");
        Engine.RunFrame(0.1f);
        Assert.False(door.interactButton.activeSelf);

        player.transform.position = new Vector3(3, 0, 0);
        Engine.RunFrame(0.1f);
        Assert.True(door.interactButton.activeSelf);
        player.transform.position = new Vector3(0, 0, 0);
        Engine.RunFrame(0.1f);
        Assert.False(door.interactButton.activeSelf);

        // Interact is called after the player has walked away and must still load sceneToLoad.
        door.Interact();
        Assert.Equal("2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OnScreenJoystick()
    {
        Canvas canvas = Add<Canvas>("Canvas");
        bl_Joystick stick = Add<bl_Joystick>("Joystick", 100, 100);
        // Fill reads only public fields, so the private serialized m_Canvas and Joystick fields
        // are set by reflection instead.
        Set(stick, "m_Canvas", canvas);
        bl_ControllerExample cube = Add<bl_ControllerExample>("Cube");
        Set(cube, "Joystick", stick);

        // A press 50 px right of the stick at (100, 100) reads 0.5, so full deflection here is 100
        // px.
        Input.mousePosition = new Vector3(150, 100, 0);
        Input.SetMouseButton(0, true);
        Engine.RunFrame(0.1f);
        Assert.Equal(0.5f, stick.Horizontal);
        // 300 px up is beyond the stick's reach, so the reading is clamped to (0, 1). The cube's
        // (0.25, 0, 0.5) fits 5 units a second for one frame per reading: 0.5 × 5 × 0.1 on x and 1
        // × 5 × 0.1 on z.
        Input.mousePosition = new Vector3(100, 400, 0);
        Engine.RunFrame(0.1f);
        Assert.Equal(new[] { 0f, 1f }, new[] { stick.Horizontal, stick.Vertical });
        Assert.Equal(new Vector3(0.25f, 0, 0.5f), cube.transform.position);

        // Releasing the button must return both axes to 0.
        Input.SetMouseButton(0, false);
        Engine.RunFrame(0.1f);
        Assert.Equal(new[] { 0f, 0f }, new[] { stick.Horizontal, stick.Vertical });

        // Two fingers down: the stick reads the first, not the mouse position.
        Input.SetTouches(new Vector2(100, 150), new Vector2(500, 500));
        // The first touch is 50 px above the stick, which gives the expected 0.5.
        Input.SetMouseButton(0, true);
        Engine.RunFrame(0.1f);
        Assert.Equal(0.5f, stick.Vertical);
    }

    [Fact]
    public void JoystickRules()
    {
        // The canvas draws through the main camera at z = -10. The stick sits at world x = 1 with
        // a Radius of 2, and the mouse positions are given in pixels.
        MainCamera().transform.position = new Vector3(0, 0, -10);
        Canvas canvas = Add<Canvas>("Canvas");
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        canvas.worldCamera = Camera.main;
        bl_Joystick stick = Add<bl_Joystick>("Joystick", 1, 0);
        Set(stick, "m_Canvas", canvas);
        Set(stick, "Radius", 2f);

        Input.mousePosition = new Vector3(960 + 216, 540, 0);
        Input.SetMouseButton(0, true);
        Engine.RunFrame(0.1f);
        Assert.Equal(0.5f, stick.Horizontal, 3);

        // A frame runs with the button up between the two presses, so the second one begins a new
        // press. That press starts at 960 + 432 px and drags to 960, and Horizontal must end at 0.
        Input.SetMouseButton(0, false);
        Engine.RunFrame(0.1f);
        Input.mousePosition = new Vector3(960 + 432, 540, 0);
        Input.SetMouseButton(0, true);
        Engine.RunFrame(0.1f);
        Input.mousePosition = new Vector3(960, 540, 0);
        Engine.RunFrame(0.1f);
        Assert.Equal(0, stick.Horizontal);
    }
}
