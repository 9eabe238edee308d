/*
 * Covers the level objects the player interacts with: door buttons, scene exits, the end-game
 * button, music rotation, moving platforms, lasers and spinners. Each test places objects and
 * brings the player's hip into or out of contact with them. It then presses keys or runs simulated
 * time and checks prompts, animation and audio playback, the active scene name and positions.
 * Platforms carry the player by becoming its parent while touched, and the tests check that parent
 * directly.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : World
{
    Player player;

    public LevelTests()
    {
        player = new Player();
        Frame();
    }

    /// <summary>
    /// Builds a button and enters it with the player's hip so its prompt appears; withDoor false
    /// leaves doorOpen null, and pressing F there must still leave the prompt empty.
    /// </summary>
    DoorButton Button(string name, bool withDoor)
    {
        DoorButton button = Add<DoorButton>(name);
        button.message = "Press F to open";
        button.buttonSound = button.gameObject.AddComponent<AudioSource>();
        button.buttonPush = button.gameObject.AddComponent<Animation>();
        button.doorOpen = withDoor ? Add<Animation>("Door") : null;
        Enter(button, player.hip);
        return button;
    }

    [Fact]
    public void DoorButtonOpensOnceAndClearsThePrompt()
    {
        TextMeshProUGUI text = player.script.interactText;
        DoorButton button = Button("Button", true);
        Assert.Equal("Press F to open", text.text);
        Exit(button, player.hip);
        Assert.Equal("", text.text);
        // After a press the prompt is cleared and re-entering shows nothing, since the button
        // works only once.
        Enter(button, player.hip);
        Press(KeyCode.F);
        Assert.True(button.buttonSound.isPlaying && button.buttonPush.isPlaying && button.doorOpen.isPlaying);
        Assert.Equal("", text.text);
        Enter(button, player.hip);
        Assert.Equal("", text.text);

        Button("Broken", false);
        Press(KeyCode.F);
        Assert.Equal("", text.text);
    }

    [Fact]
    public void SceneProgresserLoadsOnlyWhileThePlayerIsInside()
    {
        SceneProgresser door = Add<SceneProgresser>("Exit");
        door.desiredScene = "Level 3";
        Enter(door, player.hip);
        Exit(door, player.hip);
        Press(KeyCode.F);
        // Before any load the active scene has no name here, so this shows F outside the exit
        // loaded nothing.
        Assert.Null(SceneManager.GetActiveScene().name);
        Enter(door, player.hip);
        Press(KeyCode.F);
        Assert.Equal("Level 3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EndGameFadesTheMusicThenExplodesAndLoads()
    {
        EndGameButton end = Add<EndGameButton>("SelfDestruct");
        end.desiredScene = "Credits";
        end.explodeSound = end.gameObject.AddComponent<AudioSource>();
        end.fadeAnim = end.gameObject.AddComponent<Animation>();
        end.volDecreaseSpeed = 0.1f;
        // The music object under the player root is found by this exact name, spelled as it is.
        MusicManager music = player.root.transform.Find("BackroundMusic").GetComponent<MusicManager>();
        Enter(end, player.hip);
        Press(KeyCode.F);
        Assert.True(end.fadeAnim.isPlaying);
        Assert.False(player.script.enabled);
        // Song 0 is stopped by hand, and songs[1] staying silent at 1.4 s shows the manager does
        // not move to the next song during the end game.
        music.songs[0].Stop();
        Run(1.4f);
        Assert.InRange(music.songs[0].volume, 0, 0.01f);
        Assert.False(music.songs[1].isPlaying || end.explodeSound.isPlaying);
        // The explosion starts between 1.4 s and 1.6 s, and the scene loads between 9.4 s and 9.6
        // s after F.
        Run(0.2f);
        Assert.True(end.explodeSound.isPlaying);
        Run(7.8f);
        Assert.Null(SceneManager.GetActiveScene().name);
        Run(0.2f);
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MusicPlaysEverySongOnceARound()
    {
        MusicManager music = Add<MusicManager>("Music");
        music.songs = new[] { Add<AudioSource>("A"), Add<AudioSource>("B"), Add<AudioSource>("C") };
        music.startingSong = 1;
        MusicManager solo = Add<MusicManager>("Solo");
        solo.songs = new[] { Add<AudioSource>("D") };
        Frame();
        Assert.True(music.songs[1].isPlaying);
        solo.songs[0].Stop();
        // Starts with song 1; each round stops the current song, waits 1.02 s and records which
        // one plays next. Three distinct values among the first three show every song played once
        // before any repeat.
        int[] order = { 1, 0, 0, 0 };
        for (int i = 1; i < 4; i++)
        {
            music.songs[music.curSong].Stop();
            Run(1.02f);
            order[i] = music.curSong;
            Assert.Single(music.songs, s => s.isPlaying);
        }
        Assert.Equal(3, order.Take(3).Distinct().Count());
        // A manager with a single song starts it again after it stops.
        Assert.True(solo.songs[0].isPlaying);
    }

    [Fact]
    public void MoversSpawnFollowTheSplineAndCarryThePlayer()
    {
        MoverManager manager = Add<MoverManager>("Manager");
        manager.spawnCooldown = 5;
        manager.mover = Prefab("Mover");
        PlatformMover prefab = manager.mover.AddComponent<PlatformMover>();
        prefab.moveSpeed = 5;
        prefab.distRemainingAmount = 0.1f;
        manager.spline = Obj("Spline");
        Obj("P1", new Vector3(0, 0, 0), manager.spline.transform);
        Obj("P2", new Vector3(0, 0, 3), manager.spline.transform);
        Frame();
        GameObject mover = GameObject.Find("Mover(Clone)");
        // Touching the platform makes it the player root's parent, which is how the player is
        // carried.
        Touch(mover.GetComponent<PlatformMover>(), player.hip, true);
        Assert.Same(mover.transform, player.root.transform.parent);
        Run(0.2f);
        // After 0.2 s the mover has gone 0.9 units from P1 toward P2 and the player sits at the
        // same point.
        Near(new Vector3(0, 0, 0.9f), mover.transform.position);
        Near(mover.transform.position, player.root.transform.position);
        Touch(mover.GetComponent<PlatformMover>(), player.hip, false);
        Assert.Null(player.root.transform.parent);
        Touch(mover.GetComponent<PlatformMover>(), player.hip, true);
        // The mover is destroyed after reaching the end of its three-unit path, yet the player it
        // carried still exists.
        Run(0.5f);
        Assert.True(!mover && player.root);
        // A new mover appears before the 5 s spawnCooldown runs out again.
        Run(4.4f);
        Assert.True(GameObject.Find("Mover(Clone)"));
    }

    [Fact]
    public void RackSwingsAboutItsStartAndCarriesThePlayer()
    {
        PlatformRack rack = Add<PlatformRack>("Rack");
        rack.transform.position = new Vector3(0, 0, 5);
        rack.moveSpeed = 1;
        rack.maxDist = 2;
        rack.axisOfMovement = new Vector3(1, 0, 0);
        Touch(rack, player.hip, true);
        // The rack reaches maxDist 2 along x in 0.5 s and carries the player, who starts at the
        // origin, by the same two units.
        Run(0.5f);
        Near(new Vector3(2, 0, 5), rack.transform.position);
        Near(new Vector3(2, 0, 0), player.root.transform.position);
        // Once released, the rack swings back to its start while the player stays where it was
        // left.
        Touch(rack, player.hip, false);
        Run(0.48f);
        Near(new Vector3(0, 0, 5), rack.transform.position);
        Near(new Vector3(2, 0, 0), player.root.transform.position);
    }

    [Fact]
    public void LasersAndSpinnersSwingAndTurn()
    {
        LaserMover laser = Add<LaserMover>("Laser");
        laser.transform.position = new Vector3(0, 3, 0);
        laser.moveSpeed = 1;
        laser.maxDist = 2;
        laser.axisOfMovement = new Vector3(0, 1, 0);
        LaserSpinner spinner = Add<LaserSpinner>("Spinner");
        spinner.turnSpeed = 1;
        spinner.maxDist = 30;
        spinner.axisOfMovement = new Vector3(0, 1, 0);
        JustRotate wheel = Add<JustRotate>("Wheel");
        wheel.speed = 90;
        spin top = Add<spin>("Top");
        Run(0.5f);
        // The laser sits at its start plus maxDist on y, 3 + 2 = 5, and the spinner at its maxDist
        // of 30 degrees.
        Near(new Vector3(0, 5, 0), laser.transform.position);
        Near(30, spinner.transform.localEulerAngles.y, 0.1f);
        // At 90 degrees a second, 0.5 s turns the wheel 45 degrees about z; spin, left at its
        // defaults, turns 12.5 degrees in the same time.
        Near(45, wheel.transform.localEulerAngles.z, 0.1f);
        Near(12.5f, top.transform.localEulerAngles.y, 0.1f);
        // With canRotate false the wheel holds its angle.
        wheel.canRotate = false;
        Run(0.5f);
        Near(45, wheel.transform.localEulerAngles.z, 0.1f);
    }
}
