/*
 * Checks the tutorial pieces against a player: the paged message panel, the HUD message boxes and
 * the choice between the tutorial and the full game. Triggers are fired directly with the player's
 * hip or body collider, and scene loads are read back through SceneManager.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class TutorialTests : World
{
    Player player;

    public TutorialTests()
    {
        player = new Player();
        Frame();
    }

    [Fact]
    public void PanelPagesClosesAndKeepsItsPlace()
    {
        TutorialMessage tutorial = Add<TutorialMessage>("Tutorial");
        tutorial.messages = new[] { "Walk", "Jump" };
        PlayerScript p = player.script;
        Enter(tutorial, player.hip);
        Assert.True(p.tutorialContainer.activeSelf);
        Assert.Equal("Walk", p.tutorialText.text);
        // The continue text tells whether F pages on or closes, and it changes on the last
        // message.
        Assert.Equal("Press F for the next message", p.continueText.text);
        Press(KeyCode.F);
        Assert.Equal("Jump", p.tutorialText.text);
        Assert.Equal("Press F to close prompt", p.continueText.text);
        Exit(tutorial, player.hip);
        Assert.False(p.tutorialContainer.activeSelf);
        // Leaving and re-entering resumes at the page reached, and once F closes the last page the
        // panel stays shut on later entries.
        Enter(tutorial, player.hip);
        Assert.Equal("Jump", p.tutorialText.text);
        Press(KeyCode.F);
        Assert.False(p.tutorialContainer.activeSelf);
        Enter(tutorial, player.hip);
        Assert.False(p.tutorialContainer.activeSelf);
    }

    [Fact]
    public void MessageBoxesWriteOnTheHudOnce()
    {
        TutorialLevelHUD hud = Add<TutorialLevelHUD>("TutorialHUD");
        hud.hudTitle = Add<TextMeshProUGUI>("Title");
        TutorialMessageBox box = Add<TutorialMessageBox>("Box");
        box.message = "Hold Shift to sprint";
        box.manager = hud.gameObject;
        Frame();
        // After one frame the HUD shows its welcome title; a box's message then replaces it.
        Assert.StartsWith("Welcome to Training", hud.hudTitle.text);
        Enter(box, player.collider);
        Assert.Equal("Hold Shift to sprint", hud.hudTitle.text);
        Frame();
        // Unity's overloaded equality makes a destroyed object compare as false, so this checks
        // that the box removes itself the frame after it is used.
        Assert.False(box);
        Press(KeyCode.F);
        // F clears the title to an empty string.
        Assert.Equal("", hud.hudTitle.text);
    }

    [Fact]
    public void DeciderShowsTheChoiceAndLoadsIt()
    {
        TutorialDecider decider = Add<TutorialDecider>("Decider");
        decider.tutorialDeciderUI = Obj("Choice");
        Enter(decider, player.hip);
        Assert.True(decider.tutorialDeciderUI.activeSelf && Cursor.visible && Cursor.lockState == CursorLockMode.None);
        Exit(decider, player.hip);
        Assert.True(!decider.tutorialDeciderUI.activeSelf && !Cursor.visible && Cursor.lockState == CursorLockMode.Locked);
        decider.PlayTutorial();
        // The two choices end in the scenes named Level 2 and Level 4.
        Assert.Equal("Level 2", SceneManager.GetActiveScene().name);
        decider.PlayNormalGame();
        Assert.Equal("Level 4", SceneManager.GetActiveScene().name);
    }
}
