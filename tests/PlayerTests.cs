/*
 * Drives a fully built player through input and frames to check walking, sliding, wall running,
 * gravity flips, sword hits, pausing and looking against the tuning set in World.Player. Each test
 * starts with a ground box and a new player that has run one frame. Restart rebuilds the player so
 * that settings carried into a new start can be checked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerTests : World
{
    Player player;

    public PlayerTests()
    {
        // The ground box lies under the origin, so the player starts standing; tests that need it
        // airborne move it up with Lift.
        Ground();
        player = new Player();
        Frame();
    }

    void Lift(float y) => player.root.transform.position = new Vector3(0, y, 0);

    // The next start of the player, which reads back what was saved.
    void Restart()
    {
        Object.Destroy(player.root);
        // Unity destroys objects at the end of a frame, so this frame lets the old root go before
        // the new player starts.
        Frame();
        player = new Player();
        Frame();
    }

    [Fact]
    public void WalksJumpsSprintsAndDances()
    {
        Engine.SetAxis("Vertical", 1);
        Frame();
        // The forward axis alone gives walkSpeed 5 along z; sprint then doubles it to sprintSpeed
        // 10 and widens the view from normalFOV 60 to sprintFOV 80.
        Near(new Vector3(0, 0, 5), player.body.velocity);
        Press(KeyCode.Space);
        Near(6, player.body.velocity.y);
        Press(KeyCode.LeftShift);
        Frame();
        Near(10, player.body.velocity.z);
        Near(80, player.script.myCam.fieldOfView);
        Engine.SetAxis("Vertical", 0);
        Frame();
        Frame();
        // Two frames after the axis is released, the field of view is back at 60.
        Near(60, player.script.myCam.fieldOfView);
        Press(KeyCode.T);
        Assert.True(player.anim.GetBool("StartDance"));
    }

    [Fact]
    public void SlidesOnGroundOrOnLanding()
    {
        Engine.SetAxis("Vertical", 1);
        Press(KeyCode.LeftShift);
        Press(KeyCode.LeftControl);
        Frame();
        // Sprint speed 10 times slideSpeedBoost 1.5 would give 15, so the expected 12 is the
        // maxSpeed cap.
        Near(12, player.body.velocity.z);
        Lift(10);
        Press(KeyCode.Space);
        Near(6, player.body.velocity.y);

        // 1.2 seconds is 60 frames of 0.02 s in the air; the slide key pressed then, with the flag
        // cleared by hand, must set StartSlide only once the player is back on the ground.
        Run(1.2f);
        Press(KeyCode.LeftControl);
        player.anim.SetBool("StartSlide", false);
        Lift(0);
        Frame();
        Assert.True(player.anim.GetBool("StartSlide"));
    }

    [Fact]
    public void RunsOnWallsAndJumpsOff()
    {
        BoxCollider wall = Box("Wall", new Vector3(-0.7f, 10, 0), new Vector3(0.2f, 4, 4));
        // Layer 8 matches wallLayer 1 << 8, and the wall's inner face at x -0.6 lies between the
        // player and the LeftDetector at x -1.
        wall.gameObject.layer = 8;
        Lift(10);
        Frame();
        player.body.velocity = new Vector3(0, -5, 0);
        Enter(player.script, wall);
        Frame();
        // Touching the wall while falling at 5 stops the fall, applies an upward constant force of
        // 9 and tilts the camera 15 degrees; jumping off then gives 6 up and 6 forward.
        Near(0, player.body.velocity.y);
        Near(9, player.script.constForce.force.y);
        Near(15, player.look.zRot);
        Press(KeyCode.Space);
        Near(new Vector3(0, 6, 6), player.body.velocity);
    }

    [Fact]
    public void FlipsGravityAndEntersGravityWalls()
    {
        player.body.velocity = new Vector3(0, -4, 0);
        Press(KeyCode.E);
        Frame();
        Assert.True(player.script.flipped);
        // Flipping while falling at 4 halves the speed to 2, turns the body upside down, inverts
        // the camera's gravScale and starts the gravity cooldown.
        Near(-19.62f, player.script.constForce.relativeForce.y);
        Near(180, player.root.transform.rotation.eulerAngles.z);
        Assert.Equal(-1, player.look.gravScale);
        Near(-2, player.body.velocity.y);
        Run(1);
        // With flipCooldown 2, one second after the flip the slider reads about half; after 2.1
        // seconds in all, a second E press flips back.
        Assert.InRange(player.script.gravCD.value, 0.4f, 0.6f);
        Run(1.1f);
        Press(KeyCode.E);
        Assert.False(player.script.flipped);

        GravScaleingWall wall = Add<GravScaleingWall>("GravWall");
        wall.gravScale = 3;
        BoxCollider back = Box("Back", default, new Vector3(1, 1, 1), "Back", wall.transform);
        BoxCollider front = Box("Front", default, new Vector3(1, 1, 1), "Front", wall.transform);
        Frame();
        // Leaving the Back trigger keeps the flipped force, while leaving the Front trigger clears
        // it to zero.
        Exit(player.script, back);
        Frame();
        Near(-19.62f, player.script.constForce.relativeForce.y);
        Exit(player.script, front);
        Frame();
        Near(0, player.script.constForce.relativeForce.y);
    }

    [Fact]
    public void SwordHitsOneEnemyASwing()
    {
        EnemyHealth Enemy(float x)
        {
            EnemyHealth enemy = Add<EnemyHealth>("Enemy");
            enemy.maxHP = 100;
            Box("Body", new Vector3(x, 1.6f, 3), new Vector3(1, 2, 1), "Enemy", enemy.transform);
            return enemy;
        }
        // The enemies stand at x -1 and 1, three units ahead at camera height; with swordDamage 50
        // and maxHP 100, two landed hits kill one.
        EnemyHealth left = Enemy(-1), right = Enemy(1);
        Frame();
        Engine.Click(0);
        Frame();
        Engine.Click(0);
        Frame();
        // The second click comes one frame after the first, so the left enemy still lives; after 2
        // seconds a third swing kills it while the right one survives, so each swing hits only one
        // enemy.
        Assert.False(left.dead);
        Run(2);
        Engine.Click(0);
        Frame();
        Assert.True(left.dead && !right.dead);
    }

    [Fact]
    public void PausesAndKeepsTheVolume()
    {
        Near(5, player.script.volSlider.value);
        Press(KeyCode.Escape);
        Assert.True(player.script.pauseMenu.activeSelf && Cursor.visible && Cursor.lockState == CursorLockMode.None);
        Press(KeyCode.Escape);
        Assert.True(!player.script.pauseMenu.activeSelf && !Cursor.visible && Cursor.lockState == CursorLockMode.Locked);

        player.script.volSlider.value = 7;
        player.script.ChangeVolume();
        // volSlider runs up to maxValue 10, so 7 maps to a listener volume of 0.7.
        Near(0.7f, AudioListener.volume);
        // Resetting the volume to 1 before Restart makes the later 0.7 prove that the new player
        // reapplies the saved value.
        AudioListener.volume = 1;
        Restart();
        Near(7, player.script.volSlider.value);
        Near(0.7f, AudioListener.volume);

        player.script.GoToMainMenu();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        bool quit = false;
        // QuitGame is observed through the Application.quitting event.
        Application.quitting += () => quit = true;
        player.script.QuitGame();
        Assert.True(quit);
    }

    [Fact]
    public void LooksAroundAndKeepsTheSensitivity()
    {
        Engine.SetAxis("Mouse X", 1);
        Frame();
        // One frame of Mouse X at 1 turns the body 4 degrees about y.
        Near(4, player.root.transform.rotation.eulerAngles.y);
        Engine.SetAxis("Mouse X", 0);
        Engine.SetAxis("Mouse Y", 10);
        Run(0.4f);
        // Mouse Y at 10 for 20 frames stops at maxy 80, where the sword guide sits
        // swordHeightAddition 0.5 above its starting height of -0.3.
        Near(80, player.look.roty);
        Near(-0.3f + 0.5f, player.look.swordGuide.transform.localPosition.y);

        player.look.dead = true;
        Engine.SetAxis("Mouse X", 1);
        Frame();
        // While dead, mouse input leaves the yaw at 4 degrees.
        Near(4, player.root.transform.rotation.eulerAngles.y);
        player.look.dead = false;
        player.look.gravScale = -1;
        Frame();
        Near(0, player.root.transform.forward.x);

        player.look.camSensSlider.value = 0.5f;
        player.look.ChangeSens();
        // The sensitivity slider is a fraction of maxSens 10, so 0.5 gives 5 on both axes, and it
        // survives a restart.
        Assert.Equal(5, player.look.sensx);
        Restart();
        Near(0.5f, player.look.camSensSlider.value);
        Assert.Equal(5, player.look.sensy);
    }

    [Fact]
    public void NoJumpInMidAirNoSecondFlipInsideTheCooldownAndPitchIsClamped()
    {
        Lift(10);
        Frame();
        Press(KeyCode.Space);
        // Ten units up the player is airborne, so Space adds no vertical speed.
        Near(0, player.body.velocity.y);
        Press(KeyCode.E);
        Run(1);
        // Only one second into the 2-second cooldown, this second E is ignored.
        Press(KeyCode.E);
        Assert.True(player.script.flipped);
        Engine.SetAxis("Mouse Y", -1000);
        Frame();
        // A Mouse Y of -1000 is clamped to miny -80 within one frame.
        Assert.Equal(-80, player.look.roty);
    }
}
