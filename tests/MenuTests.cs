/*
 * Tests the title screen, credits camera, loading widgets, pressed-button icon and tooltip. Title
 * builds every object the TitleScreenScript reads and runs a frame so it starts. Click fires a
 * button's onClick and runs a frame, so each check sees the script after it has reacted. The other
 * tests add one component, drive input through Engine's held keys and mouse position, and run
 * simulated time.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    // The main menu scene.
    static TitleScreenScript Title()
    {
        TitleScreenScript title = Obj("TitleScreen").AddComponent<TitleScreenScript>();
        title.gameObject.AddComponent<AudioSource>();
        title.startButton = Add<Button>("Start").gameObject;
        title.helpButton = Add<Button>("Help").gameObject;
        title.backButton = Add<Button>("Back").gameObject;
        title.goButton = Add<Button>("Go").gameObject;
        title.helpScreen = Obj("HelpScreen");
        title.nameScreen = Obj("NameScreen");
        title.diffScreen = Obj("DiffScreen");
        title.nameInput = Add<TMP_InputField>("NameInput");
        Frame();
        return title;
    }

    static void Click(GameObject button)
    {
        button.GetComponent<Button>().onClick.Invoke();
        Frame();
    }

    [Fact]
    public void GoWithANameSavesTenCharactersSlowsTimeAndLoadsTheCutScenes()
    {
        TitleScreenScript title = Title();
        Click(title.startButton);
        Assert.True(title.nameScreen.activeSelf);
        // Go with an empty name leaves the name screen open.
        Click(title.goButton);
        Assert.True(title.nameScreen.activeSelf);

        // A 17-character name is saved cut to its first ten characters.
        title.nameInput.text = "Bartholomew Jones";
        Click(title.goButton);
        Assert.Equal("Bartholome", PlayerPrefs.GetString("playerName"));
        // Starting slows time and lowers the music pitch; the cut scenes load within 20 s.
        Assert.True(Time.timeScale < 1 && title.bgMusic.pitch < 1);
        Run(20);
        Assert.Equal("AllCutScenes", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HelpBackQuitAndCreditsButtons()
    {
        TitleScreenScript title = Title();
        Click(title.helpButton);
        Assert.True(title.helpScreen.activeSelf);
        // A second click on Help works like Back and returns to the start button.
        Click(title.helpButton);
        Assert.True(title.startButton.activeSelf && !title.helpScreen.activeSelf);
        Click(title.helpButton);
        Click(title.backButton);
        Assert.True(title.startButton.activeSelf && !title.helpScreen.activeSelf);
        Click(title.startButton);
        Click(title.backButton);
        Assert.True(title.startButton.activeSelf && !title.nameScreen.activeSelf);

        bool quit = false;
        // QuitGame is observed through the quitting event it raises.
        Application.quitting += () => quit = true;
        title.QuitGame();
        Assert.True(quit);
        title.CreditsScene();
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CreditsScrollWithinBoundsAndReturnToTheMenu()
    {
        MoveCamDown cam = Add<MoveCamDown>("Camera");
        cam.speed = 5;
        Frame();
        // The credits camera starts at y -0.1 with the cursor shown and free.
        Near(-0.1f, cam.transform.position.y);
        Assert.True(Cursor.visible && Cursor.lockState == CursorLockMode.None);
        // Holding W raises the camera up to a top of 2, and holding S lowers it to a bottom of
        // -19.
        Engine.Hold(KeyCode.W, true);
        Frame();
        Near(0.9f, cam.transform.position.y);
        Run(1);
        Near(2, cam.transform.position.y);
        Engine.Hold(KeyCode.W, false);
        Engine.Hold(KeyCode.S, true);
        Run(2);
        Near(-19, cam.transform.position.y);
        cam.GoToMainMenu();
        // The main menu is build index 0.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LoadingWidgetsFillAndShowPercent()
    {
        CircleSlider circle = Obj("Circle").AddComponent<CircleSlider>();
        circle.gameObject.AddComponent<Image>();
        circle.progress = Add<Text>("Label");
        Run(1);
        // The circle is half full after 1 s; after 2.2 s its fill is low again, so it starts over
        // once full.
        Near(0.5f, circle.image.fillAmount);
        Assert.Matches("^(49|50)%$", circle.progress.text);
        Run(1.2f);
        Assert.InRange(circle.image.fillAmount, 0, 0.2f);

        SliderRunTo1 run = Obj("Bar").AddComponent<SliderRunTo1>();
        Slider bar = run.gameObject.AddComponent<Slider>();
        // After 2.2 s the slider has reached 1, its b flag is false, and it stays at 1.
        Run(2.2f);
        Assert.False(run.b);
        float end = bar.value;
        Run(1);
        Assert.True(end == 1 && bar.value == 1);

        SliderValuePass pass = Obj("Percent").AddComponent<SliderValuePass>();
        Text label = pass.gameObject.AddComponent<Text>();
        Frame();
        // Progress 0.456 shows as "46%", rounded to a whole percent.
        pass.UpdateProgress(0.456f);
        Assert.Equal("46%", label.text);
    }

    [Fact]
    public void PressedButtonGrowsItsIconOnlyWhilePointedAt()
    {
        PressedBtn button = Add<PressedBtn>("Button");
        Transform icon = Obj("Icon", default, button.transform).transform;
        PressedBtn bare = Add<PressedBtn>("Bare");
        Frame();
        // The icon grows to 1.2 while pointed at or pressed and returns to 1 on exit.
        button.OnPointerEnter(null);
        Near(1.2f, icon.localScale.x);
        button.OnPointerExit(null);
        Near(1, icon.localScale.x);
        button.OnPointerDown(null);
        Near(1.2f, icon.localScale.x);
        // A PressedBtn with no child icon must handle enter and exit without throwing.
        bare.OnPointerEnter(null);
        bare.OnPointerExit(null);
    }

    [Fact]
    public void ToolTipFollowsTheMouse()
    {
        ToolTip tip = Add<ToolTip>("ToolTip");
        tip.toolTip = new GameObject("Tip", typeof(RectTransform)).GetComponent<RectTransform>();
        Engine.MousePosition = new Vector3(300, 200);
        Frame();
        // The tooltip's anchored position is the mouse position.
        Near(new Vector3(300, 200), tip.toolTip.anchoredPosition);
    }
}
