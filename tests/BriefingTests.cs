/*
 * Exercises the pre-level briefing and the cut scene by building the objects each script reads,
 * wiring them into its public fields, then advancing frames, clicking buttons and pressing keys.
 * Assertions then check texts, enabled flags, cursor state and audio. The briefing's behaviour
 * depends on the scene loaded before it starts. In Level1 control passes to the player at once. In
 * the other levels shown, F is accepted only after all six scan buttons have been clicked. The cut
 * scene steps through numbered stages on F presses and door use.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BriefingTests : World
{
    Player player;

    /// <summary>
    /// xUnit builds a new instance for each fact, so every test starts with its own Player.
    /// </summary>
    public BriefingTests() { player = new Player(); }

    // A level's briefing screen.
    static PreLevelInfoScript Briefing(string scene)
    {
        // The scene is loaded before the script is added because the level name decides the
        // behaviour these tests check, from the opening message to whether control is handed over
        // at once.
        SceneManager.LoadScene(scene);
        PreLevelInfoScript info = Add<PreLevelInfoScript>("Briefing");
        info.messageBlock = Add<TextMeshProUGUI>("Message");
        info.continuePrompt = Add<TextMeshProUGUI>("Continue");
        info.tutorialToggle = Add<Toggle>("TutorialToggle");
        info.tutorial = Obj("Tutorial");
        info.screenNoise = Add<AudioSource>("ScreenNoise");
        info.haunted = new AudioClip();
        // Six scan buttons, parented to the briefing and each given a hudbutton; the tests show F
        // is refused until every one has been clicked.
        for (int i = 0; i < 6; i++)
        {
            info.randomButtons[i] = Add<Button>("Scan" + i, info.transform);
            info.randomButtons[i].gameObject.AddComponent<hudbutton>();
        }
        // One frame lets the briefing start and write its first texts, which the tests assert on
        // straight after this call.
        Frame();
        return info;
    }

    /// <summary>
    /// Clicks buttons 0 to buttons-1 through their onClick, then runs one frame so the script can
    /// react; Scan(info, 5) leaves the sixth unclicked.
    /// </summary>
    static void Scan(PreLevelInfoScript info, int buttons)
    {
        for (int i = 0; i < buttons; i++)
        {
            info.randomButtons[i].onClick.Invoke();
        }
        Frame();
    }

    [Fact]
    public void ScanningAllButtonsThenFStartsTheVideoFeed()
    {
        PreLevelInfoScript info = Briefing("Level 3");
        // Player control stays off while the briefing is up.
        Assert.False(player.script.enabled);
        Assert.StartsWith("Stay on high alert.", info.messageBlock.text);
        Scan(info, 6);
        Assert.Equal("Scan complete. Press F to start video feed.", info.continuePrompt.text);
        Press(KeyCode.F);
        Assert.True(player.script.enabled);
        Assert.False(info.gameObject.activeSelf);
        // After handing over, the cursor is hidden and locked for play.
        Assert.True(!Cursor.visible && Cursor.lockState == CursorLockMode.Locked);
        Assert.True(info.screenNoise.clip == info.haunted && info.screenNoise.isPlaying);
    }

    [Fact]
    public void FDoesNothingBeforeAllSixButtonsAreOff()
    {
        PreLevelInfoScript info = Briefing("Level 5");
        Scan(info, 5);
        // With one button still unscanned, F neither enables the player nor hides the briefing.
        Press(KeyCode.F);
        Assert.False(player.script.enabled);
        Assert.True(info.gameObject.activeSelf);
    }

    [Fact]
    public void LevelOneHandsOverControlAtOnce()
    {
        PreLevelInfoScript info = Briefing("Level1");
        Assert.True(player.script.enabled);
        Assert.False(info.gameObject.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void TutorialToggleChoosesTheDoorsScene()
    {
        // The door is in the scene before the briefing is built, and the briefing keeps rewriting
        // its desiredScene from the toggle: on gives Level 2, off gives Level 4.
        SceneProgresser door = Add<SceneProgresser>("DoorButton");
        PreLevelInfoScript info = Briefing("AllCutScenes");
        // In AllCutScenes the tutorial option is shown.
        Assert.True(info.tutorial.activeSelf);
        Scan(info, 6);
        info.tutorialToggle.isOn = true;
        Frame();
        Assert.Equal("Level 2", door.desiredScene);
        info.tutorialToggle.isOn = false;
        Frame();
        Assert.Equal("Level 4", door.desiredScene);
    }
}

public class CutSceneTests : World
{
    Player player;
    GameObject hud;
    CutSceneScript cut;

    public CutSceneTests()
    {
        player = new Player();
        hud = Obj("HUD");
        cut = Add<CutSceneScript>("CutScene");
        cut.interactPrompt = Add<TextMeshProUGUI>("Prompt");
        cut.kyleDisplay = Obj("Display");
        cut.emailCanvas = Add<Canvas>("EmailCanvas");
        cut.emailText = Add<TextMeshProUGUI>("Email");
        cut.suitText = Add<TextMeshProUGUI>("Suit");
        // The name is stored before the first frame so the email greeting can include it, as "Dear
        // Ada. " shows.
        PlayerPrefs.SetString("playerName", "Ada");
        // A non-zero velocity, which the cut scene is expected to zero while it runs.
        player.body.velocity = new Vector3(3, 3, 3);
        Frame();
    }

    [Fact]
    public void EmailThenSuitTextThenTheHudReturns()
    {
        // The HUD stays hidden until the last F of the opening sequence.
        Assert.False(hud.activeSelf);
        Assert.StartsWith("Dear Ada. ", cut.emailText.text);
        Assert.True(cut.emailCanvas.enabled && !cut.kyleDisplay.activeSelf);
        Near(Vector3.zero, player.body.velocity);
        // Each F advances one step: email, then suit text with the display shown, then the HUD
        // returns and the email canvas closes.
        Press(KeyCode.F);
        Assert.StartsWith("After performing a boot-up sequence", cut.suitText.text);
        Assert.True(cut.kyleDisplay.activeSelf);
        Press(KeyCode.F);
        Assert.True(hud.activeSelf);
        Assert.False(cut.emailCanvas.enabled);
    }

    [Fact]
    public void DoorMovesTheCutSceneOn()
    {
        doorScript door = Add<doorScript>("Door");
        door.manager = cut.gameObject;
        door.interactPrompt = cut.interactPrompt;
        // Jumps straight to stage 2, where the door takes part.
        cut.stage = 2;
        Frame();
        Enter(door, player.collider);
        Assert.Equal("Press F to open door", door.interactPrompt.text);
        // Leaving the trigger clears the prompt, and F pressed outside leaves the stage at 2.
        Exit(door, player.collider);
        Assert.Equal("", door.interactPrompt.text);
        Press(KeyCode.F);
        Assert.Equal(2, cut.stage);

        Enter(door, player.collider);
        // F inside the trigger plus one frame moves the stage from 2 to 4 and places the player at
        // (21.5, 6, 20).
        Press(KeyCode.F);
        Frame();
        Assert.Equal(4, cut.stage);
        Near(new Vector3(21.5f, 6, 20), player.root.transform.position);
        Press(KeyCode.F);
        Frame();
        Assert.Equal(5, cut.stage);
        // Stage 5 shows a second email, which starts with the name alone.
        Assert.StartsWith("Ada. ", cut.emailText.text);
        Assert.True(cut.emailCanvas.enabled);
    }
}
